/*
 * A WinForms panel for the PMPInterface host that turns picks made in the add-in's renderer into
 * 3D sketch geometry in the active SolidWorks document. SetAddin must be called before PMPOpen or
 * any control event, because nearly every method reads mAddin. The host then calls PMPOpen when
 * the panel opens, PMPOnNewSelection as the selection changes, and PMPCloseOk or PMPCloseCancel at
 * the end. The entity-type combo box sets the renderer's select mode and chooses which branch
 * Create3DEntity takes. The sketch radios set mFeatureSketch, which decides whether new geometry
 * goes into an existing 3D sketch or a new one.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace jallaRen
{
    public class PMPPoints : Form, PMPInterface
    {
        private SwAddin mAddin;
        /// <summary>
        /// Renderer's texture-color state as it was when PMPOpen ran; PMPClose writes it back only
        /// when it was false.
        /// </summary>
        private bool prevDisableTextureColor;
        /// <summary>
        /// Existing 3D sketch chosen through the Selected Sketch radio; null means Create3DEntity
        /// starts a new sketch.
        /// </summary>
        private Feature mFeatureSketch;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton rbActiveSketch;
        private System.Windows.Forms.RadioButton rbNewSketch;
        private System.Windows.Forms.ComboBox cbEntityType;
        private System.Windows.Forms.Button bClear;
        private System.Windows.Forms.Label lSketchName;
        private System.Windows.Forms.Button bCreate;
        private System.Windows.Forms.CheckBox cbCloseLoop;
        private System.Windows.Forms.Button bDeleteLast;
        private System.Windows.Forms.CheckBox checkBoxDisableTextureColor;

        public PMPPoints()
        {
            InitializeComponent();
        }

        public Form GetForm()
        {
            return this;
        }

        public void SetAddin(SwAddin aAddin)
        {
            mAddin = aAddin;
        }

        /// <summary>
        /// A new selection matters only in mode 3. The plane is read again from PlaneUtil so the
        /// preview follows the selection; when no plane comes back, the renderer keeps the one it
        /// had.
        /// </summary>
        public void PMPOnNewSelection()
        {
            if (cbEntityType.SelectedIndex == 3)
            {
                PL.GLPlane lPlane = PlaneUtil.GetGLPlane();
                if (lPlane != null)
                {
                    mAddin.Render.SetSelectPlane(lPlane);
                }
                ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            }
        }

        /// <summary>
        /// Calling with aCloseActive true exits any open sketch as a side effect. Changing a
        /// radio's Checked state raises its CheckedChanged event, so UpdateSketchTarget runs and
        /// looks for the sketch again.
        /// </summary>
        public void PMPOpen()
        {
            if (GetActiveOrSelectedSketch(true) == null)
            {
                rbNewSketch.Checked = true;
            }
            else
            {
                rbActiveSketch.Checked = true;
            }
            // When the index actually changes, cbEntityType_SelectedIndexChanged runs and puts the
            // renderer into point picking.
            cbEntityType.SelectedIndex = 0;
            prevDisableTextureColor = mAddin.Render.IsDisableTextureColor();
            // Setting Checked fires checkBoxDisableTextureColor_CheckedChanged, which applies the
            // same state again.
            if (mAddin.Render.IsDisableTextureColor())
            {
                checkBoxDisableTextureColor.Checked = true;
            }
            else
            {
                checkBoxDisableTextureColor.Checked = false;
            }
            mAddin.Render.SelectPlanePreview(false);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        
        /// <summary>
        /// OK builds an entity from the current picks, then does the same cleanup as Cancel.
        /// </summary>
        public void PMPCloseOk()
        {
            Create3DEntity();
            PMPClose();
        }

        public void PMPCloseCancel()
        {
            PMPClose();
        }

        /// <summary>
        /// Drops the sketch target and resets the renderer's picks, mode and preview, so a later
        /// PMPOpen starts clean.
        /// </summary>
        public void PMPClose()
        {
            mFeatureSketch = null;
            mAddin.Render.ClearSelect();
            mAddin.Render.SetSelectMode(PL.SelectMode.None);
            mAddin.Render.SelectPlanePreview(false);
            if (prevDisableTextureColor == false)
            {
                mAddin.Render.DisableTextureColor(prevDisableTextureColor);
            }
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void bClear_Click(object sender, EventArgs e)
        {
            mAddin.Render.ClearSelect();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Removes only the most recent pick kept by the renderer.
        /// </summary>
        private void bDeleteLast_Click(object sender, EventArgs e)
        {
            mAddin.Render.DeleteLast();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void bCreate_Click(object sender, EventArgs e)
        {
            Create3DEntity();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Reads the picks from the renderer and writes one entity into a 3D sketch. The first
        /// Insert3DSketch opens the sketch and the one at the end closes it, so every path that
        /// gets past the early return leaves the document out of sketch mode, even after a warning
        /// box. Selecting mFeatureSketch before the first call reopens that sketch for editing,
        /// while clearing the selection makes a new one.
        /// </summary>
        private void Create3DEntity()
        {
            ModelDoc2 modelDoc = (ModelDoc2)mAddin.SwApp.ActiveDoc;
            SketchManager sketchMgr = modelDoc.SketchManager;
            List<PL.GLPoint3> points = null;
            // Mode 3 does not use points, so it continues even when GetPoints returns false.
            if (mAddin.Render.GetPoints(ref points) == false && cbEntityType.SelectedIndex != 3)
            {
                return;
            }
            mAddin.CloseActiveSketch();
            if (mFeatureSketch != null)
            {
                mFeatureSketch.Select(false);
            }
            else
            {
                modelDoc.ClearSelection2(false);
            }
            sketchMgr.Insert3DSketch(true);
            switch (cbEntityType.SelectedIndex)
            {
                // Each pick becomes its own sketch point.
                case 0:
                    {
                        foreach (PL.GLPoint3 p in points)
                        {
                            sketchMgr.CreatePoint(p.x, p.y, p.z);
                        }
                    }
                    break;
                case 1:
                    {
                        // On too few points, break leaves the switch and an empty sketch is still
                        // opened and closed below.
                        if (points.Count<2)
                        {
                            MessageBox.Show("More than 1 point required for a line",
                                "Line Entity", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                        // Consecutive picks are joined: A,B,C gives A–B and B–C. With Close Loop
                        // and more than two points, C–A is added as well. With two points no
                        // closing line is drawn, because it would lie on A–B.
                        PL.GLPoint3 l0 = new PL.GLPoint3();
                        PL.GLPoint3 f0 = new PL.GLPoint3();
                        bool first = true;
                        foreach (PL.GLPoint3 p in points)
                        {
                            if (first == false)
                            {
                                sketchMgr.CreateLine(l0.x, l0.y, l0.z, p.x, p.y, p.z);
                            }
                            else
                            {
                                f0 = p;
                            }
                            first = false;
                            l0 = p;
                        }
                        if (cbCloseLoop.Checked && points.Count > 2)
                        {
                            sketchMgr.CreateLine(l0.x, l0.y, l0.z, f0.x, f0.y, f0.z);
                        }
                    }
                    break;
                case 2:
                    {
                        if (points.Count < 2)
                        {
                            MessageBox.Show("More than 1 point required for a spline",
                                "Spline Entity", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                        // Three doubles per point, plus three more when the loop is closed.
                        // Example: 4 points closed gives 12+3=15 doubles, and the last triple
                        // repeats the first point.
                        int nDub = points.Count * 3;
                        bool addLast = cbCloseLoop.Checked && points.Count > 2;
                        if (addLast)
                        {
                            nDub += 3;
                        }
                        PL.GLPoint3 f0 = new PL.GLPoint3();
                        double[] doubles = new double[nDub];
                        int nIndex = 0;
                        bool first = true;
                        foreach (PL.GLPoint3 p in points)
                        {
                            if (first)
                            {
                                f0 = p;
                                first = false;
                            }
                            doubles[nIndex] = p.x;
                            doubles[nIndex + 1] = p.y;
                            doubles[nIndex + 2] = p.z;
                            nIndex += 3;
                        }
                        if (addLast)
                        {
                            doubles[nIndex] = f0.x;
                            doubles[nIndex + 1] = f0.y;
                            doubles[nIndex + 2] = f0.z;
                        }
                        sketchMgr.CreateSpline2(doubles, true);
                        break;
                    }
                // Fits a plane to the current selection and places one point at the center found
                // on it. If no plane results, the sketch stays empty.
                case 3:
                    {
                        PL.GLPlane plane = new PL.GLPlane();
                        PL.GLPoint3 center = new PL.GLPoint3();
                        if (mAddin.Render.PlaneFromSelection(plane))
                        {
                            mAddin.Render.FindCenterPointOnPlane(plane, ref center);
                            sketchMgr.CreatePoint(center.x, center.y, center.z);
                        }
                    }
                    break;
            }
            sketchMgr.Insert3DSketch(true);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            // Clears the picks so the next entity starts from nothing.
            mAddin.Render.ClearSelect();
        }

        private void cbEntityType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mode 0 picks points, modes 1 and 2 pick lines, and mode 3 picks nothing but uses the
            // selected plane, the only mode with the plane preview. Close loop applies only to
            // lines and splines.
            mAddin.Render.SelectPlanePreview(false);
            // The plane preview is switched off first, so only mode 3 ends with it on.
            if (cbEntityType.SelectedIndex == 0)
            {
                mAddin.Render.SetSelectMode(PL.SelectMode.Point);
                cbCloseLoop.Enabled = false;
            }
            else if (cbEntityType.SelectedIndex == 3)
            {
                cbCloseLoop.Enabled = false;
                PL.PLRender render = mAddin.Render;
                render.SetSelectMode(PL.SelectMode.None);
                // When PlaneUtil returns null, the renderer keeps its previous plane.
                PL.GLPlane lPlane = PlaneUtil.GetGLPlane();
                if (lPlane != null) {
                    render.SetSelectPlane(lPlane);
                }
                render.SelectPlanePreview(true);
            }
            else
            {
                mAddin.Render.SetSelectMode(PL.SelectMode.Line);
                cbCloseLoop.Enabled = true;
            }
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// When aCloseActive is true and a sketch is open, it is exited with the 2D or 3D toggle
        /// that matches it and returned. Otherwise the current selection is scanned, using 1-based
        /// indices and mark -1 for any mark. The first item of sketch type is returned as its
        /// specific feature, and null is returned when there is none. With aCloseActive false, an
        /// open sketch is ignored.
        /// </summary>
        public Sketch GetActiveOrSelectedSketch(bool aCloseActive)
        {
            ModelDoc2 modelDoc = (ModelDoc2) mAddin.SwApp.ActiveDoc;
            SketchManager sketchMgr = modelDoc.SketchManager;
            SelectionMgr selectMgr = (SelectionMgr) modelDoc.SelectionManager;
            Sketch skf = sketchMgr.ActiveSketch;
            if (skf != null && aCloseActive)
            {
                if (skf.Is3D())
                {
                    sketchMgr.Insert3DSketch(true);
                }
                else
                {
                    sketchMgr.InsertSketch(true);
                }
                return skf;
            }
            int n = selectMgr.GetSelectedObjectCount2(-1);
            for (int i = 0; i< n; i++)
            {
                if (selectMgr.GetSelectedObjectType3(1+i, -1) == (int)swSelectType_e.swSelSKETCHES)
                {
                    Feature f = (Feature)selectMgr.GetSelectedObject6(1 + i, -1);
                    return f.GetSpecificFeature2();
                }
            }
            return null;
        }

        private void rbNewSketch_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSketchTarget();
        }

        private void rbActiveSketch_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSketchTarget();
        }

        /// <summary>
        /// Shared by both radios' CheckedChanged. If no 3D sketch is found, the New Sketch radio is
        /// checked again, which reruns this method and clears the target and label.
        /// </summary>
        private void UpdateSketchTarget()
        {
            if (rbNewSketch.Checked)
            {
                mFeatureSketch = null;
                lSketchName.Text = "";
                lSketchName.Hide();
                return;
            }
            if (rbActiveSketch.Checked)
            {
                Sketch skf = GetActiveOrSelectedSketch(true);
                if (skf == null)
                {
                    MessageBox.Show("No selected or active sketch found.",
                        "No Existing Sketch", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    rbNewSketch.Checked = true;
                    return;
                }
                // Only 3D sketches are accepted, because Create3DEntity reopens the target with
                // Insert3DSketch.
                if (skf.Is3D() == false)
                {
                    MessageBox.Show("Selected Sketch Must be 3D",
                        "3D Sketch Required", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    rbNewSketch.Checked = true;
                    return;
                }
                mFeatureSketch = (Feature)skf;
                lSketchName.Text = mFeatureSketch.Name;
                lSketchName.Show();
            }
        }

        /// <summary>
        /// Applies the box state straight to the renderer. PMPOpen relies on this to sync the box
        /// without separate calls.
        /// </summary>
        private void checkBoxDisableTextureColor_CheckedChanged(object sender, EventArgs e) {
            mAddin.Render.DisableTextureColor(((CheckBox)sender).Checked);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        
        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base Form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order of cbEntityType's items defines indices 0 to 3 used across
        /// the class. cbCloseLoop has no handler and is read only when an entity is created.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbActiveSketch = new System.Windows.Forms.RadioButton();
            this.rbNewSketch = new System.Windows.Forms.RadioButton();
            this.cbEntityType = new System.Windows.Forms.ComboBox();
            this.bClear = new System.Windows.Forms.Button();
            this.lSketchName = new System.Windows.Forms.Label();
            this.bCreate = new System.Windows.Forms.Button();
            this.cbCloseLoop = new System.Windows.Forms.CheckBox();
            this.bDeleteLast = new System.Windows.Forms.Button();
            this.checkBoxDisableTextureColor = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // rbActiveSketch
            // 
            this.rbActiveSketch.AutoSize = true;
            this.rbActiveSketch.Location = new System.Drawing.Point(7, 60);
            this.rbActiveSketch.Name = "rbActiveSketch";
            this.rbActiveSketch.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rbActiveSketch.Size = new System.Drawing.Size(104, 17);
            this.rbActiveSketch.TabIndex = 6;
            this.rbActiveSketch.TabStop = true;
            this.rbActiveSketch.Text = "Selected Sketch";
            this.rbActiveSketch.UseVisualStyleBackColor = true;
            this.rbActiveSketch.CheckedChanged += new System.EventHandler(this.rbActiveSketch_CheckedChanged);
            // 
            // rbNewSketch
            // 
            this.rbNewSketch.AutoSize = true;
            this.rbNewSketch.Location = new System.Drawing.Point(8, 32);
            this.rbNewSketch.Name = "rbNewSketch";
            this.rbNewSketch.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rbNewSketch.Size = new System.Drawing.Size(84, 17);
            this.rbNewSketch.TabIndex = 7;
            this.rbNewSketch.TabStop = true;
            this.rbNewSketch.Text = "New Sketch";
            this.rbNewSketch.UseVisualStyleBackColor = true;
            this.rbNewSketch.CheckedChanged += new System.EventHandler(this.rbNewSketch_CheckedChanged);
            // 
            // cbEntityType
            // 
            this.cbEntityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEntityType.ItemHeight = 13;
            this.cbEntityType.Items.AddRange(new object[] {
            "3D Points",
            "3D Lines",
            "3D Spline",
            "Center of Mesh on Plane"});
            this.cbEntityType.Location = new System.Drawing.Point(6, 90);
            this.cbEntityType.Name = "cbEntityType";
            this.cbEntityType.Size = new System.Drawing.Size(138, 21);
            this.cbEntityType.TabIndex = 10;
            this.cbEntityType.SelectedIndexChanged += new System.EventHandler(this.cbEntityType_SelectedIndexChanged);
            // 
            // bClear
            // 
            this.bClear.Location = new System.Drawing.Point(3, 157);
            this.bClear.Name = "bClear";
            this.bClear.Size = new System.Drawing.Size(104, 21);
            this.bClear.TabIndex = 11;
            this.bClear.Text = "Clear All";
            this.bClear.UseVisualStyleBackColor = true;
            this.bClear.Click += new System.EventHandler(this.bClear_Click);
            // 
            // lSketchName
            // 
            this.lSketchName.AutoSize = true;
            this.lSketchName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lSketchName.Location = new System.Drawing.Point(0, 9);
            this.lSketchName.Name = "lSketchName";
            this.lSketchName.Size = new System.Drawing.Size(74, 15);
            this.lSketchName.TabIndex = 12;
            this.lSketchName.Text = "Sketch Name";
            // 
            // bCreate
            // 
            this.bCreate.Image = global::jallaRen.Properties.Resources.CreateEntity;
            this.bCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bCreate.Location = new System.Drawing.Point(3, 211);
            this.bCreate.Name = "bCreate";
            this.bCreate.Size = new System.Drawing.Size(104, 48);
            this.bCreate.TabIndex = 13;
            this.bCreate.Text = "Create";
            this.bCreate.UseVisualStyleBackColor = true;
            this.bCreate.Click += new System.EventHandler(this.bCreate_Click);
            // 
            // cbCloseLoop
            // 
            this.cbCloseLoop.AutoSize = true;
            this.cbCloseLoop.Location = new System.Drawing.Point(3, 134);
            this.cbCloseLoop.Name = "cbCloseLoop";
            this.cbCloseLoop.Size = new System.Drawing.Size(118, 17);
            this.cbCloseLoop.TabIndex = 14;
            this.cbCloseLoop.Text = "Close Line / Spline ";
            this.cbCloseLoop.UseVisualStyleBackColor = true;
            // 
            // bDeleteLast
            // 
            this.bDeleteLast.Location = new System.Drawing.Point(3, 184);
            this.bDeleteLast.Name = "bDeleteLast";
            this.bDeleteLast.Size = new System.Drawing.Size(104, 21);
            this.bDeleteLast.TabIndex = 15;
            this.bDeleteLast.Text = "Delete Last";
            this.bDeleteLast.UseVisualStyleBackColor = true;
            this.bDeleteLast.Click += new System.EventHandler(this.bDeleteLast_Click);
            // 
            // checkBoxDisableTextureColor
            // 
            this.checkBoxDisableTextureColor.AutoSize = true;
            this.checkBoxDisableTextureColor.Location = new System.Drawing.Point(3, 301);
            this.checkBoxDisableTextureColor.Name = "checkBoxDisableTextureColor";
            this.checkBoxDisableTextureColor.Size = new System.Drawing.Size(127, 17);
            this.checkBoxDisableTextureColor.TabIndex = 16;
            this.checkBoxDisableTextureColor.Text = "Disable Texture Color";
            this.checkBoxDisableTextureColor.UseVisualStyleBackColor = true;
            this.checkBoxDisableTextureColor.CheckedChanged += new System.EventHandler(this.checkBoxDisableTextureColor_CheckedChanged);
            // 
            // PMPPoints
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(293, 731);
            this.Controls.Add(this.checkBoxDisableTextureColor);
            this.Controls.Add(this.bDeleteLast);
            this.Controls.Add(this.cbCloseLoop);
            this.Controls.Add(this.bCreate);
            this.Controls.Add(this.lSketchName);
            this.Controls.Add(this.bClear);
            this.Controls.Add(this.cbEntityType);
            this.Controls.Add(this.rbNewSketch);
            this.Controls.Add(this.rbActiveSketch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PMPPoints";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
