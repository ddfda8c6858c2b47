namespace jallaRen
{
	partial class PMPTransform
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.nTranslateX = new System.Windows.Forms.NumericUpDown();
			this.nTranslateY = new System.Windows.Forms.NumericUpDown();
			this.nTranslateZ = new System.Windows.Forms.NumericUpDown();
			this.nRotateX = new System.Windows.Forms.NumericUpDown();
			this.nRotateY = new System.Windows.Forms.NumericUpDown();
			this.nRotateZ = new System.Windows.Forms.NumericUpDown();
			this.nScale = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.nTranslateX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nTranslateY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nTranslateZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nRotateX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nRotateY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nRotateZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nScale)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Text = "Translate X, Y, Z";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 61);
			this.label2.Name = "label2";
			this.label2.Text = "Rotate X, Y, Z (degrees)";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 113);
			this.label3.Name = "label3";
			this.label3.Text = "Scale";
			// 
			// nTranslateX
			// 
			this.nTranslateX.DecimalPlaces = 3;
			this.nTranslateX.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.nTranslateX.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
			this.nTranslateX.Location = new System.Drawing.Point(12, 28);
			this.nTranslateX.Name = "nTranslateX";
			this.nTranslateX.Size = new System.Drawing.Size(64, 20);
			this.nTranslateX.TabIndex = 3;
			this.nTranslateX.ValueChanged += new System.EventHandler(this.Value_Changed);
			// 
			// nTranslateY
			// 
			this.nTranslateY.DecimalPlaces = 3;
			this.nTranslateY.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.nTranslateY.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
			this.nTranslateY.Location = new System.Drawing.Point(82, 28);
			this.nTranslateY.Name = "nTranslateY";
			this.nTranslateY.Size = new System.Drawing.Size(64, 20);
			this.nTranslateY.TabIndex = 4;
			this.nTranslateY.ValueChanged += new System.EventHandler(this.Value_Changed);
			// 
			// nTranslateZ
			// 
			this.nTranslateZ.DecimalPlaces = 3;
			this.nTranslateZ.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.nTranslateZ.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
			this.nTranslateZ.Location = new System.Drawing.Point(152, 28);
			this.nTranslateZ.Name = "nTranslateZ";
			this.nTranslateZ.Size = new System.Drawing.Size(64, 20);
			this.nTranslateZ.TabIndex = 5;
			this.nTranslateZ.ValueChanged += new System.EventHandler(this.Value_Changed);
			// 
			// nRotateX
			// 
			this.nRotateX.DecimalPlaces = 1;
			this.nRotateX.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
			this.nRotateX.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
			this.nRotateX.Location = new System.Drawing.Point(12, 80);
			this.nRotateX.Name = "nRotateX";
			this.nRotateX.Size = new System.Drawing.Size(64, 20);
			this.nRotateX.TabIndex = 6;
			this.nRotateX.ValueChanged += new System.EventHandler(this.Value_Changed);
			// 
			// nRotateY
			// 
			this.nRotateY.DecimalPlaces = 1;
			this.nRotateY.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
			this.nRotateY.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
			this.nRotateY.Location = new System.Drawing.Point(82, 80);
			this.nRotateY.Name = "nRotateY";
			this.nRotateY.Size = new System.Drawing.Size(64, 20);
			this.nRotateY.TabIndex = 7;
			this.nRotateY.ValueChanged += new System.EventHandler(this.Value_Changed);
			// 
			// nRotateZ
			// 
			this.nRotateZ.DecimalPlaces = 1;
			this.nRotateZ.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
			this.nRotateZ.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
			this.nRotateZ.Location = new System.Drawing.Point(152, 80);
			this.nRotateZ.Name = "nRotateZ";
			this.nRotateZ.Size = new System.Drawing.Size(64, 20);
			this.nRotateZ.TabIndex = 8;
			this.nRotateZ.ValueChanged += new System.EventHandler(this.Value_Changed);
			// 
			// nScale
			// 
			this.nScale.DecimalPlaces = 3;
			this.nScale.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.nScale.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nScale.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
			this.nScale.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.nScale.Location = new System.Drawing.Point(12, 132);
			this.nScale.Name = "nScale";
			this.nScale.Size = new System.Drawing.Size(64, 20);
			this.nScale.TabIndex = 9;
			this.nScale.ValueChanged += new System.EventHandler(this.Value_Changed);
			// 
			// PMPTransform
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(232, 611);
			this.Controls.Add(this.nScale);
			this.Controls.Add(this.nRotateZ);
			this.Controls.Add(this.nRotateY);
			this.Controls.Add(this.nRotateX);
			this.Controls.Add(this.nTranslateZ);
			this.Controls.Add(this.nTranslateY);
			this.Controls.Add(this.nTranslateX);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PMPTransform";
			this.Text = "PMPTransform";
			((System.ComponentModel.ISupportInitialize)(this.nTranslateX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nTranslateY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nTranslateZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nRotateX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nRotateY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nRotateZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nScale)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown nTranslateX;
		private System.Windows.Forms.NumericUpDown nTranslateY;
		private System.Windows.Forms.NumericUpDown nTranslateZ;
		private System.Windows.Forms.NumericUpDown nRotateX;
		private System.Windows.Forms.NumericUpDown nRotateY;
		private System.Windows.Forms.NumericUpDown nRotateZ;
		private System.Windows.Forms.NumericUpDown nScale;
	}
}
