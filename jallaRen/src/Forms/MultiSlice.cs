/*
 * A Windows Forms dialog that previews several slices of the current plane preview, either stepped
 * along a distance or rotated about a selected reference axis. Ok and Apply both run DoMultiSlice,
 * which reads the active tab, the shared slice count and the merge box, and hands them to the
 * addin's renderer. Ok also marks the document modified and hides the dialog, while Cancel asks
 * the parent PMP to reset its plane first. On showing, the tab is chosen by whether an axis is
 * already selected, and entering the Circular tab checks the selection again and shows the axis
 * name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace jallaRen.Forms
{
    /// <summary>
    /// Multiple Slices Dialog 
    /// </summary>
    public class MultiSlice : Form
    {
        /// <summary>
        /// Supplies the renderer and the application object used by DoMultiSlice for previewing and
        /// redrawing.
        /// </summary>
        private SwAddin mAddin;
        private PMPSlice mPMP;                          // Parent PMP

        private System.ComponentModel.IContainer components;
        private Button Cancel;
        private Button Ok;
        private Label label1;
        private Label label2;
        private CheckBox cbMergeSlices;
        private TabControl tcSliceMode;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private NumericUpDown udNumSlices;
        private NumericUpDown udDistance;
        private Label lSelectedAxis;
        private Label label4;
        private NumericUpDown udDegrees;
        private Label label3;
        private Button bApply;
        private Label label5;

        /// <summary>
        /// The addin and parent are only stored here; nothing is previewed until Ok or Apply is
        /// pressed.
        /// </summary>
        public MultiSlice(SwAddin addin, PMPSlice aPmp)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            mAddin = addin;         // Addin object
            mPMP = aPmp;
        }


        private void Ok_Click(object sender, EventArgs e)
        {
            // A slice that found no plane or axis keeps the dialog open (the button's own
            // DialogResult would close it).
            if (!DoMultiSlice())
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            // Only Ok marks the document changed; Apply just previews.
            SwAddin.mDocumentManager.SetActiveDocumentModified();
            // Hide rather than Close leaves the form undisposed.
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            mPMP.UpdateSelectedPlane();     // Remove in-progress operations
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }


        /// <summary>
        /// The result is ignored because DoMultiSlice already shows its own message on failure, and
        /// the dialog stays open either way.
        /// </summary>
        private void bApply_Click(object sender, EventArgs e)
        {
            DoMultiSlice();
        }


        /// <summary>
        /// Shared by Ok and Apply. The slice count control sits outside the tabs, so both modes use
        /// it. False when no plane preview or no axis was found.
        /// </summary>
        public bool DoMultiSlice()
        {
            // Filled in by PlaneFromPreview through the ref argument; the new instance is used
            // only if that call succeeds.
            PL.GLPlane plane = new PL.GLPlane();

            // Both modes need a plane preview; without one nothing is sliced or redrawn.
            if (!mAddin.Render.PlaneFromPreview(ref plane))
            {
                MessageBox.Show("Unable to find an existing plane", "No Plane or Sketch Selected",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (tcSliceMode.SelectedIndex == 0)                     // Linear Slicing
            {
                // The slice count control has no decimal places, so the cast loses nothing; the
                // defaults give 5 slices spaced 5.0 apart.
                int sliceCount = (int)udNumSlices.Value;
                float dist = (float)udDistance.Value;

                mAddin.Render.SliceLinearPreview(plane, sliceCount, dist, cbMergeSlices.Checked);
            }

            else if (tcSliceMode.SelectedIndex == 1)                // Rotational Slicing
            {
                int sliceCount = (int)udNumSlices.Value;
                // Angle between neighbouring slices, so the first and last are the full total
                // apart: 180 degrees over 5 slices gives 45. The slice count's minimum of 2 keeps
                // sliceCount - 1 from being zero.
                float degs = (float)udDegrees.Value / (sliceCount - 1);

                Feature axisFeature;
                RefAxis refAxis;

                // The axis is looked up again here, so the selection at apply time is used rather
                // than the one seen when the tab changed.
                if (!PlaneUtil.GetSelectedAxis(out axisFeature, out refAxis))
                {
                    MessageBox.Show("Please select an axis to rotate around", "No Axis Selected",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                // The first three entries are used as one end point of the axis and the next three
                // as the other.
                double[] rapos = refAxis.GetRefAxisParams();

                MathPoint pt1 = MathUtil.MPFromReal(rapos[0], rapos[1], rapos[2]);
                MathPoint pt2 = MathUtil.MPFromReal(rapos[3], rapos[4], rapos[5]);

                // Only the axis direction (end minus start) is passed on, carried as a point, not
                // the axis position.
                MathVector mv = pt2.Subtract(pt1);
                // The direction vector is turned into a point so that it can go through the same
                // conversion to a GL point as ordinary positions.
                PL.GLPoint3 pt = MathUtil.GLPointFromMathPoint(mv.ConvertToPoint());

                mAddin.Render.SliceRotatePreview(plane, sliceCount, degs, pt, cbMergeSlices.Checked);
            }

            // Redraw so the new preview appears.
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            return true;
        }

        /// <summary>
        /// Runs each time the form is shown, so the starting tab follows whatever is selected at
        /// that moment.
        /// </summary>
        private void MultiSlice_Shown(object sender, EventArgs e)
        {
            Feature axisFeature;
            RefAxis refAxis;

            if (!PlaneUtil.GetSelectedAxis(out axisFeature, out refAxis))
            {
                tcSliceMode.SelectedIndex = 0;          // Linear Tab
                return;
            }
            // Setting the index raises tcSliceMode_SelectedIndexChanged, which fills in the axis
            // name label.
            tcSliceMode.SelectedIndex = 1;              // Circular Tab
        }

        /// <summary>
        /// Also runs when the user clicks a tab, so leaving the Circular tab is only possible while
        /// an axis is selected.
        /// </summary>
        private void tcSliceMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tcSliceMode.SelectedIndex == 1)         // Circular Tab
            {
                Feature axisFeature;
                RefAxis refAxis;

                if (!PlaneUtil.GetSelectedAxis(out axisFeature, out refAxis))
                {
                    MessageBox.Show("Please select a reference Axis to do a rotational slicing", "No Axis Selected",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // This raises the handler again, but index 0 does nothing, so it does not
                    // loop.
                    tcSliceMode.SelectedIndex = 0;          // Switch back to Linear
                    return;
                }
                // The label is not cleared when the dialog switches back to Linear, so it may
                // still show an axis chosen earlier.
                lSelectedAxis.Text = axisFeature.Name;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ranges set here bound the values DoMultiSlice reads: the distance runs from -1000 to
        /// 1000 and the angle from -360 to 360, each with one decimal place, and the slice count
        /// runs from 2 to 50. Enter triggers Apply rather than Ok, because Apply is the
        /// AcceptButton, and Escape triggers Cancel. With ControlBox off, the buttons are the only
        /// way to close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.Cancel = new Button();
            this.Ok = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.cbMergeSlices = new CheckBox();
            this.tcSliceMode = new TabControl();
            this.tabPage1 = new TabPage();
            this.udDistance = new NumericUpDown();
            this.tabPage2 = new TabPage();
            this.lSelectedAxis = new Label();
            this.label4 = new Label();
            this.udDegrees = new NumericUpDown();
            this.label3 = new Label();
            this.udNumSlices = new NumericUpDown();
            this.bApply = new Button();
            this.label5 = new Label();
            this.tcSliceMode.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDistance)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDegrees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udNumSlices)).BeginInit();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = DialogResult.Cancel;
            this.Cancel.Location = new Point(158, 224);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new Size(75, 23);
            this.Cancel.TabIndex = 8;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new EventHandler(this.Cancel_Click);
            // 
            // Ok
            // 
            this.Ok.DialogResult = DialogResult.OK;
            this.Ok.Location = new Point(75, 224);
            this.Ok.Name = "Ok";
            this.Ok.Size = new Size(75, 23);
            this.Ok.TabIndex = 7;
            this.Ok.Text = "Ok";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new EventHandler(this.Ok_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(54, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Increment";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(22, 165);
            this.label2.Name = "label2";
            this.label2.Size = new Size(87, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Number of Slices";
            // 
            // cbMergeSlices
            // 
            this.cbMergeSlices.AutoSize = true;
            this.cbMergeSlices.CheckAlign = ContentAlignment.MiddleRight;
            this.cbMergeSlices.Location = new Point(41, 193);
            this.cbMergeSlices.Name = "cbMergeSlices";
            this.cbMergeSlices.Size = new Size(87, 17);
            this.cbMergeSlices.TabIndex = 13;
            this.cbMergeSlices.Text = "Merge Slices";
            this.cbMergeSlices.UseVisualStyleBackColor = true;
            // 
            // tcSliceMode
            // 
            this.tcSliceMode.Controls.Add(this.tabPage1);
            this.tcSliceMode.Controls.Add(this.tabPage2);
            this.tcSliceMode.Location = new Point(12, 12);
            this.tcSliceMode.Name = "tcSliceMode";
            this.tcSliceMode.SelectedIndex = 0;
            this.tcSliceMode.Size = new Size(210, 128);
            this.tcSliceMode.TabIndex = 14;
            this.tcSliceMode.SelectedIndexChanged += new EventHandler(this.tcSliceMode_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = SystemColors.Control;
            this.tabPage1.Controls.Add(this.udDistance);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(168, 102);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Linear";
            // 
            // udDistance
            // 
            this.udDistance.DecimalPlaces = 1;
            this.udDistance.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.udDistance.Location = new Point(66, 19);
            this.udDistance.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.udDistance.Minimum = new decimal(new int[] { 1000, 0, 0, int.MinValue });
            this.udDistance.Name = "udDistance";
            this.udDistance.Size = new Size(81, 26);
            this.udDistance.TabIndex = 12;
            this.udDistance.TextAlign = HorizontalAlignment.Right;
            this.udDistance.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = SystemColors.Control;
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.lSelectedAxis);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.udDegrees);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(202, 102);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Circular";
            // 
            // lSelectedAxis
            // 
            this.lSelectedAxis.AutoSize = true;
            this.lSelectedAxis.Location = new Point(46, 56);
            this.lSelectedAxis.Name = "lSelectedAxis";
            this.lSelectedAxis.Size = new Size(78, 13);
            this.lSelectedAxis.TabIndex = 14;
            this.lSelectedAxis.Text = "None Selected";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(11, 56);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Axis:";
            // 
            // udDegrees
            // 
            this.udDegrees.DecimalPlaces = 1;
            this.udDegrees.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.udDegrees.Location = new Point(59, 21);
            this.udDegrees.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.udDegrees.Minimum = new decimal(new int[] { 360, 0, 0, int.MinValue });
            this.udDegrees.Name = "udDegrees";
            this.udDegrees.Size = new Size(83, 26);
            this.udDegrees.TabIndex = 11;
            this.udDegrees.TextAlign = HorizontalAlignment.Right;
            this.udDegrees.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 28);
            this.label3.Name = "label3";
            this.label3.Size = new Size(47, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Degrees";
            // 
            // udNumSlices
            // 
            this.udNumSlices.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.udNumSlices.Location = new Point(115, 158);
            this.udNumSlices.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.udNumSlices.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.udNumSlices.Name = "udNumSlices";
            this.udNumSlices.Size = new Size(49, 26);
            this.udNumSlices.TabIndex = 12;
            this.udNumSlices.TextAlign = HorizontalAlignment.Right;
            this.udNumSlices.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // bApply
            // 
            this.bApply.Location = new Point(239, 224);
            this.bApply.Name = "bApply";
            this.bApply.Size = new Size(75, 23);
            this.bApply.TabIndex = 15;
            this.bApply.Text = "Apply";
            this.bApply.UseVisualStyleBackColor = true;
            this.bApply.Click += new EventHandler(this.bApply_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 78);
            this.label5.Name = "label5";
            this.label5.Size = new Size(171, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "* Select an Axis along with a Plane";
            // 
            // MultiSlice
            // 
            this.AcceptButton = this.bApply;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new Size(340, 287);
            this.ControlBox = false;
            this.Controls.Add(this.bApply);
            this.Controls.Add(this.tcSliceMode);
            this.Controls.Add(this.cbMergeSlices);
            this.Controls.Add(this.udNumSlices);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.Name = "MultiSlice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Multiple Slices";
            this.TopMost = true;
            this.Shown += new EventHandler(this.MultiSlice_Shown);
            this.tcSliceMode.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDistance)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDegrees)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udNumSlices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
