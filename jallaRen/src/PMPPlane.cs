/*
 * A borderless Windows Forms panel that lets the user create reference planes in the active
 * SolidWorks document. For most modes the planes come from a preview plane that the add-in's
 * render builds from its own picks; for spline mode, one plane is made per point of a selected
 * sketch spline. The combo box picks the mode, and each mode handler resets the render, sets its
 * select mode and reapplies the offset and rotation controls. Every control change is pushed
 * straight to the render, followed by a redraw. PMPOpen records the texture-colour setting and the
 * close methods clear the render's preview and picks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using PL;

namespace jallaRen
{
    public class PMPPlane : Form, PMPInterface
    {
        /// <summary>
        /// SetAddin must run before PMPOpen or any handler, since every path dereferences mAddin.
        /// </summary>
        private SwAddin mAddin;
        /// <summary>
        /// Texture-colour state read from the render in PMPOpen and checked by both close methods.
        /// </summary>
        private bool prevDisableTextureColor;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        /// <summary>
        /// Range -1000 to 1000 in steps of 0.2: decimal bits {2,0,0,65536} are 2 with scale 1, and
        /// the sign bit in Minimum makes it -1000.
        /// </summary>
        private NumericUpDown Offset;
        private Label label3;
        private Label label2;
        /// <summary>
        /// Both rotations span -180 to 180 with one decimal and step by 45.
        /// </summary>
        private NumericUpDown RotateX;
        private NumericUpDown RotateY;
        private ComboBox cbSelectType;
        private GroupBox gbModify;
        private Button bClearAll;
        private Button bCreate;
        private Button bDeleteLast;
        private CheckBox checkBoxDisableTextureColor;

        /// <summary>
        /// Member order must match the combo items ("3+ Points", "Single Point", "Mesh Select",
        /// "Use Spline", "Copy Plane"), because SelectedIndex is compared to these values by int
        /// cast.
        /// </summary>
        private enum SelectType
        {
            MultiPoint,
            SinglePoint,
            FaceSelect,
            Spline,
            CopyPlane
        }

        /// <summary>
        /// The handlers wired in InitializeComponent all dereference mAddin, so the form should not
        /// be shown before SetAddin.
        /// </summary>
        public PMPPlane()
        {
            InitializeComponent();
        }

        public Form GetForm() { return this; }
        public void SetAddin(SwAddin aAddin) { this.mAddin = aAddin; }


        public void PMPOpen()
        {
            // Captured at open so that closing can put texture colour back.
            prevDisableTextureColor = mAddin.Render.IsDisableTextureColor();
            // Each session starts on the first combo entry, 3+ Points.
            cbSelectType.SelectedIndex = 0;
            // Setting Checked raises CheckedChanged, which pushes the same state back to the
            // render.
            if (mAddin.Render.IsDisableTextureColor()) checkBoxDisableTextureColor.Checked = true;
            else checkBoxDisableTextureColor.Checked = false;
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Each test matches at most one enum member; an index of -1, with no entry chosen, matches
        /// none and leaves the render unchanged.
        /// </summary>
        private void cbSelectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSelectType.SelectedIndex == (int) SelectType.MultiPoint) SelectModePoints();
            if (cbSelectType.SelectedIndex == (int) SelectType.SinglePoint) SelectModeSinglePoint();
            if (cbSelectType.SelectedIndex == (int) SelectType.FaceSelect) SelectModeFace();
            if (cbSelectType.SelectedIndex == (int)SelectType.Spline) SelectModeSpline();
            if (cbSelectType.SelectedIndex == (int)SelectType.CopyPlane) SelectModePlane();
        }

        /// <summary>
        /// OK and Cancel reset the render the same way. Planes already created stay in the model.
        /// Texture colour is switched back on only when it was on at open; otherwise the current
        /// setting is kept.
        /// </summary>
        public void PMPCloseOk()
        {
            ResetPlaneSettings();
            if(prevDisableTextureColor == false) mAddin.Render.DisableTextureColor(prevDisableTextureColor);
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }


        /// <summary>
        /// Runs the same steps as PMPCloseOk, so a change to one close path likely belongs in the
        /// other as well.
        /// </summary>
        public void PMPCloseCancel()
        {
            ResetPlaneSettings();
            if(prevDisableTextureColor == false) mAddin.Render.DisableTextureColor(prevDisableTextureColor);
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Puts the render in a neutral state: no picks, preview off, zero offset and rotation, and
        /// no select mode. The numeric controls are left as they are, so ApplyPlaneSettings can
        /// push their values back afterwards.
        /// </summary>
        public void ResetPlaneSettings()
        {
            var r = mAddin.Render;
            r.ClearSelect();
            r.SelectPlanePreview(false);
            r.SelectPlaneOffset(0);
            r.SelectPlaneRotate(Axis.X, 0);
            r.SelectPlaneRotate(Axis.Y, 0);
            r.SetSelectMode(SelectMode.None);
        }

        /// <summary>
        /// Turns the preview on and copies the three control values to the render, converting
        /// decimal to float; for example, an Offset of 2.4 becomes 2.4f. Mode handlers set the
        /// select mode before calling this, because ResetPlaneSettings leaves it at None.
        /// </summary>
        public void ApplyPlaneSettings()
        {
            var r = mAddin.Render;
            r.SelectPlanePreview(true);

            r.SelectPlaneOffset((float)Offset.Value);
            r.SelectPlaneRotate(Axis.X, (float)RotateX.Value);
            r.SelectPlaneRotate(Axis.Y, (float)RotateY.Value);

            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// If GetGLPlane returns null, the previous preview plane is kept, but the view is still
        /// redrawn.
        /// </summary>
        public void PMPOnNewSelection()
        {
            // Only Copy Plane mode reacts to selection changes here. Other modes take their input
            // through the render's own select mode.
            if (cbSelectType.SelectedIndex == (int) SelectType.CopyPlane)
            {
                GLPlane plane = PlaneUtil.GetGLPlane();
                if (plane != null)
                {
                    mAddin.Render.SetSelectPlane(plane);
                }
                ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            }
        }

        /// <summary>
        /// Used by the modes that take no point picks, spline and copy plane.
        /// </summary>
        private void DisablePointSelect()
        {
            bClearAll.Enabled = false;
            bDeleteLast.Enabled = false;
        }

        private void EnablePointSelect()
        {
            bClearAll.Enabled = true;
            bDeleteLast.Enabled = true;
        }

        /// <summary>
        /// Each mode switch resets the render and then reapplies the current offset and rotation
        /// values, so those controls keep their values across modes.
        /// </summary>
        private void SelectModePoints()
        {
            EnablePointSelect();
            gbModify.Enabled = true;
            ResetPlaneSettings();
            mAddin.Render.SetSelectMode(SelectMode.Point);
            ApplyPlaneSettings();
        }

        private void SelectModeSinglePoint()
        {
            bClearAll.Enabled = true;
            // Delete Last is enabled only in 3+ point mode.
            bDeleteLast.Enabled = false;
            gbModify.Enabled = true;
            ResetPlaneSettings();
            mAddin.Render.SetSelectMode(SelectMode.SinglePoint);
            ApplyPlaneSettings();
        }

        /// <summary>
        /// Mesh Select maps to SelectMode.Face and has the same button states as single-point mode.
        /// </summary>
        private void SelectModeFace()
        {
            bClearAll.Enabled = true;
            bDeleteLast.Enabled = false;
            gbModify.Enabled = true;
            ResetPlaneSettings();
            mAddin.Render.SetSelectMode(SelectMode.Face);
            ApplyPlaneSettings();
        }

        /// <summary>
        /// Copy Plane takes its plane from the current SolidWorks selection through PlaneUtil, so
        /// the render is given no select mode of its own.
        /// </summary>
        private void SelectModePlane()
        {
            DisablePointSelect();
            gbModify.Enabled = true;
            ResetPlaneSettings();
            PLRender r = mAddin.Render;
            r.SetSelectMode(SelectMode.None);
            // If no plane is selected yet, nothing is previewed until PMPOnNewSelection supplies
            // one.
            GLPlane p = PlaneUtil.GetGLPlane();
            if (p != null)
            {
                r.SetSelectPlane(p);
            }
            ApplyPlaneSettings();
        }

        /// <summary>
        /// No preview is shown in this mode. Planes are made from the SolidWorks selection only
        /// when Create is pressed.
        /// </summary>
        private void SelectModeSpline()
        {
            DisablePointSelect();
            // Offset and rotation are not used for spline planes, so the group is disabled and no
            // preview is shown.
            gbModify.Enabled = false;
            ResetPlaneSettings();
            PLRender r = mAddin.Render;
            r.SetSelectMode(SelectMode.None);
            r.SelectPlanePreview(false);
        }

        /// <summary>
        /// Reads the first selected item and, if it is a sketch spline, inserts one reference plane
        /// at each of its points while reselecting the spline for every plane.
        /// </summary>
        private void CreateSplinePlanes()
        {
            IModelDoc2 swModel = (IModelDoc2) mAddin.SwApp.ActiveDoc;
            FeatureManager swFeatMgr = swModel.FeatureManager;
            SelectionMgr swSelMgr = (SelectionMgr) swModel.SelectionManager;
            SketchManager swSketchMgr = swModel.SketchManager;

            // With nothing selected, or a first selection that is not a spline segment, no plane
            // is made.
            if (swSelMgr.GetSelectedObjectCount2(-1) == 0) return;

            // Index 1 is the first selected item, and a mark of -1 accepts any mark.
            swSelectType_e selType = (swSelectType_e) swSelMgr.GetSelectedObjectType3(1, -1);
            if (selType == swSelectType_e.swSelSKETCHSEGS || selType == swSelectType_e.swSelEXTSKETCHSEGS)
            {
                SketchSegment segment = (SketchSegment) swSelMgr.GetSelectedObject6(1, -1);
                // Lines, arcs and other non-spline segments end here without making a plane.
                if (segment.GetType() != (int) swSketchSegments_e.swSketchSPLINE) return;
                
                SketchSpline spline = (SketchSpline) segment;
                // The count bounds the loop below; for example, a spline with 5 points gives 5
                // planes.
                int count = spline.GetPointCount();
                dynamic oPoints = spline.GetPoints2();
                if (oPoints == null || count == 0) return;

                // The active sketch is closed before reference planes are inserted.
                mAddin.CloseActiveSketch();

                // These flags are set back at the end of the loop.
                swSketchMgr.AddToDB = true;
                swSketchMgr.DisplayWhenAdded = false;

                for (int i = 0; i < count; i++)
                {
                    // Passing false clears the selection, so each plane uses only the spline and
                    // this one point, the point appended with mark 1.
                    segment.Select2(false, 0);
                    ((SketchPoint) oPoints[i]).Select2(true, 1);
                    swFeatMgr.InsertRefPlane(2, 0, 4, 0, 0, 0);
                }

                // If InsertRefPlane throws inside the loop, these two restores are skipped.
                swSketchMgr.AddToDB = false;
                swSketchMgr.DisplayWhenAdded = true;
               
            }
        }

        /// <summary>
        /// Each spin step updates the preview at once; with an increment of 0.2, one click up from
        /// 1.0 gives 1.2.
        /// </summary>
        private void Offset_ValueChanged(object sender, EventArgs e)
        {
            mAddin.Render.SelectPlaneOffset((float)Offset.Value);
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// With a 45 step, one click from 0 gives 45, and four clicks reach the 180 maximum.
        /// </summary>
        private void RotateX_ValueChanged(object sender, EventArgs e)
        {
            mAddin.Render.SelectPlaneRotate(Axis.X, (float)RotateX.Value);
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Same as RotateX_ValueChanged but for the Y axis; the render applies both rotations to
        /// the same preview plane.
        /// </summary>
        private void RotateY_ValueChanged(object sender, EventArgs e)
        {
            mAddin.Render.SelectPlaneRotate(Axis.Y, (float)RotateY.Value);
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Clears only the render's own picks; this handler does not touch the SolidWorks
        /// selection.
        /// </summary>
        private void bClearAll_Click(object sender, EventArgs e)
        {
            mAddin.Render.ClearSelect();
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Removes the most recent pick through the render; the button is enabled only in 3+ point
        /// mode.
        /// </summary>
        private void bDeleteLast_Click(object sender, EventArgs e)
        {
            mAddin.Render.DeleteLast();
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Spline mode builds its planes straight from the SolidWorks selection. Every other mode
        /// asks the render to fill a new GLPlane from its picks, using the offset and rotation last
        /// sent to it.
        /// </summary>
        private void bCreate_Click(object sender, EventArgs e)
        {
            if (cbSelectType.SelectedIndex == (int) SelectType.Spline)
            {
                CreateSplinePlanes();
            }
            else
            {
                // A fresh plane is made on each click, so nothing from an earlier create carries
                // over.
                GLPlane plane = new GLPlane();
                // A feature is made only when the render can build a plane from the current
                // selection.
                if (mAddin.Render.PlaneFromSelection(plane)) PlaneUtil.RefPlaneFromGLPlane(plane);
            }

            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Runs both on user clicks and when PMPOpen sets Checked, so the render's setting always
        /// follows the box.
        /// </summary>
        private void checkBoxDisableTextureColor_CheckedChanged(object sender, EventArgs e)
        {
            mAddin.Render.DisableTextureColor(((CheckBox)sender).Checked);
            ((IModelDoc2) mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose rather than from a
        /// finalizer.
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
        /// Builds and lays out the controls and wires each handler; the numeric ranges and the
        /// combo item order set here are the ones the comments above rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Offset = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.RotateX = new System.Windows.Forms.NumericUpDown();
            this.RotateY = new System.Windows.Forms.NumericUpDown();
            this.cbSelectType = new System.Windows.Forms.ComboBox();
            this.gbModify = new System.Windows.Forms.GroupBox();
            this.bDeleteLast = new System.Windows.Forms.Button();
            this.bCreate = new System.Windows.Forms.Button();
            this.bClearAll = new System.Windows.Forms.Button();
            this.checkBoxDisableTextureColor = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.Offset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotateX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotateY)).BeginInit();
            this.gbModify.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "Offset";
            // 
            // Offset
            // 
            this.Offset.DecimalPlaces = 1;
            this.Offset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Offset.Increment = new decimal(new int[] { 2, 0, 0, 65536 });
            this.Offset.Location = new System.Drawing.Point(106, 28);
            this.Offset.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.Offset.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.Offset.Name = "Offset";
            this.Offset.Size = new System.Drawing.Size(69, 26);
            this.Offset.TabIndex = 12;
            this.Offset.ValueChanged += new System.EventHandler(this.Offset_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "Rotate Y";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = "Rotate X";
            // 
            // RotateX
            // 
            this.RotateX.DecimalPlaces = 1;
            this.RotateX.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RotateX.Increment = new decimal(new int[] { 45, 0, 0, 0 });
            this.RotateX.Location = new System.Drawing.Point(106, 57);
            this.RotateX.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.RotateX.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            this.RotateX.Name = "RotateX";
            this.RotateX.Size = new System.Drawing.Size(69, 26);
            this.RotateX.TabIndex = 16;
            this.RotateX.ValueChanged += new System.EventHandler(this.RotateX_ValueChanged);
            // 
            // RotateY
            // 
            this.RotateY.DecimalPlaces = 1;
            this.RotateY.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RotateY.Increment = new decimal(new int[] { 45, 0, 0, 0 });
            this.RotateY.Location = new System.Drawing.Point(106, 87);
            this.RotateY.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.RotateY.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            this.RotateY.Name = "RotateY";
            this.RotateY.Size = new System.Drawing.Size(69, 26);
            this.RotateY.TabIndex = 17;
            this.RotateY.ValueChanged += new System.EventHandler(this.RotateY_ValueChanged);
            // 
            // cbSelectType
            // 
            this.cbSelectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectType.ItemHeight = 12;
            this.cbSelectType.Items.AddRange(new object[] {
            "3+ Points",
            "Single Point",
            "Mesh Select",
            "Use Spline",
            "Copy Plane"});
            this.cbSelectType.Location = new System.Drawing.Point(14, 3);
            this.cbSelectType.Name = "cbSelectType";
            this.cbSelectType.Size = new System.Drawing.Size(147, 20);
            this.cbSelectType.TabIndex = 29;
            this.cbSelectType.SelectedIndexChanged += new System.EventHandler(this.cbSelectType_SelectedIndexChanged);
            // 
            // gbModify
            // 
            this.gbModify.Controls.Add(this.Offset);
            this.gbModify.Controls.Add(this.label1);
            this.gbModify.Controls.Add(this.label3);
            this.gbModify.Controls.Add(this.RotateY);
            this.gbModify.Controls.Add(this.label2);
            this.gbModify.Controls.Add(this.RotateX);
            this.gbModify.Location = new System.Drawing.Point(14, 169);
            this.gbModify.Name = "gbModify";
            this.gbModify.Size = new System.Drawing.Size(197, 144);
            this.gbModify.TabIndex = 30;
            this.gbModify.TabStop = false;
            this.gbModify.Text = "Modify Plane";
            // 
            // bDeleteLast
            // 
            this.bDeleteLast.Location = new System.Drawing.Point(14, 62);
            this.bDeleteLast.Name = "bDeleteLast";
            this.bDeleteLast.Size = new System.Drawing.Size(121, 19);
            this.bDeleteLast.TabIndex = 33;
            this.bDeleteLast.Text = "Delete Last";
            this.bDeleteLast.UseVisualStyleBackColor = true;
            this.bDeleteLast.Click += new System.EventHandler(this.bDeleteLast_Click);
            // 
            // bCreate
            // 
            this.bCreate.Image = global::jallaRen.Properties.Resources.CreateEntity;
            this.bCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bCreate.Location = new System.Drawing.Point(14, 87);
            this.bCreate.Name = "bCreate";
            this.bCreate.Size = new System.Drawing.Size(121, 44);
            this.bCreate.TabIndex = 32;
            this.bCreate.Text = "Create";
            this.bCreate.UseVisualStyleBackColor = true;
            this.bCreate.Click += new System.EventHandler(this.bCreate_Click);
            // 
            // bClearAll
            // 
            this.bClearAll.Location = new System.Drawing.Point(14, 37);
            this.bClearAll.Name = "bClearAll";
            this.bClearAll.Size = new System.Drawing.Size(121, 19);
            this.bClearAll.TabIndex = 31;
            this.bClearAll.Text = "Clear Selection";
            this.bClearAll.UseVisualStyleBackColor = true;
            this.bClearAll.Click += new System.EventHandler(this.bClearAll_Click);
            // 
            // checkBoxDisableTextureColor
            // 
            this.checkBoxDisableTextureColor.AutoSize = true;
            this.checkBoxDisableTextureColor.Location = new System.Drawing.Point(12, 347);
            this.checkBoxDisableTextureColor.Name = "checkBoxDisableTextureColor";
            this.checkBoxDisableTextureColor.Size = new System.Drawing.Size(147, 16);
            this.checkBoxDisableTextureColor.TabIndex = 34;
            this.checkBoxDisableTextureColor.Text = "Disable Texture Color";
            this.checkBoxDisableTextureColor.UseVisualStyleBackColor = true;
            this.checkBoxDisableTextureColor.CheckedChanged += new System.EventHandler(this.checkBoxDisableTextureColor_CheckedChanged);
            // 
            // PMPPlane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(303, 679);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxDisableTextureColor);
            this.Controls.Add(this.bDeleteLast);
            this.Controls.Add(this.bCreate);
            this.Controls.Add(this.bClearAll);
            this.Controls.Add(this.gbModify);
            this.Controls.Add(this.cbSelectType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PMPPlane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.Offset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotateX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotateY)).EndInit();
            this.gbModify.ResumeLayout(false);
            this.gbModify.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
