namespace jallaRen
{
	partial class PMPUseCoordinate
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lCoordinate = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lCoordinate
			// 
			this.lCoordinate.AutoSize = true;
			this.lCoordinate.Location = new System.Drawing.Point(12, 9);
			this.lCoordinate.Name = "lCoordinate";
			this.lCoordinate.Size = new System.Drawing.Size(176, 13);
			this.lCoordinate.TabIndex = 0;
			this.lCoordinate.Text = "Select a Coordinate System Feature";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 39);
			this.label1.TabIndex = 1;
			this.label1.Text = "X to Right Plane\r\nY to Top Plane\r\nZ to Front Plane\r\n";
			// 
			// PMPUseCoordinate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(232, 611);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lCoordinate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PMPUseCoordinate";
			this.Text = "PMPUseCoordinate";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lCoordinate;
		private System.Windows.Forms.Label label1;
	}
}
