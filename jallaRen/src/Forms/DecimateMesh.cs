/*
 * Dialog that reads a whole-number percentage, from 1 to 100 and starting at 50. On Ok or Enter it
 * hands that value to the mesh given at construction; Cancel or Escape leaves the mesh untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PL;

namespace jallaRen.Forms
{
    /// <summary>
    /// Decimate Mesh Dialog: asks the percentage of the mesh to keep
    /// </summary>
    public class DecimateMesh : Form
    {
        private PLMesh mMesh;

        private Button Cancel;
        private Button Ok;
        private Label label1;
        private NumericUpDown udPercent;

        public DecimateMesh(SwAddin addin, PLMesh aMesh)
        {
            InitializeComponent();
            mMesh = aMesh;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Ok carries DialogResult.OK, so the dialog closes after the mesh is reduced.
            mMesh.Decimate((float)udPercent.Value);
        }

        private void InitializeComponent()
        {
            this.Cancel = new Button();
            this.Ok = new Button();
            this.label1 = new Label();
            this.udPercent = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.udPercent)).BeginInit();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = DialogResult.Cancel;
            this.Cancel.Location = new Point(118, 44);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new Size(75, 23);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // Ok
            // 
            this.Ok.DialogResult = DialogResult.OK;
            this.Ok.Location = new Point(35, 44);
            this.Ok.Name = "Ok";
            this.Ok.Size = new Size(75, 23);
            this.Ok.TabIndex = 2;
            this.Ok.Text = "Ok";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new EventHandler(this.Ok_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Percent to keep";
            // 
            // udPercent
            // 
            this.udPercent.Location = new Point(118, 12);
            this.udPercent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udPercent.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.udPercent.Name = "udPercent";
            this.udPercent.Size = new Size(75, 20);
            this.udPercent.TabIndex = 1;
            this.udPercent.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // DecimateMesh
            // 
            this.AcceptButton = this.Ok;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new Size(210, 80);
            this.ControlBox = false;
            this.Controls.Add(this.udPercent);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.Name = "DecimateMesh";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Decimate Mesh";
            ((System.ComponentModel.ISupportInitialize)(this.udPercent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
