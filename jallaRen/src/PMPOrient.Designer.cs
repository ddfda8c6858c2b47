namespace jallaRen
{
	partial class PMPOrient
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.rbSelectPlane = new System.Windows.Forms.RadioButton();
			this.rbSelectPoints = new System.Windows.Forms.RadioButton();
			this.buttonClearPoints = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonSetSourcePlane = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.labelSelectedSourcePlane = new System.Windows.Forms.Label();
			this.buttonSetTargetPlane = new System.Windows.Forms.Button();
			this.labelSelectedTargetPlane = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.buttonRotateSourceToTarget = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// rbSelectPlane
			// 
			this.rbSelectPlane.AutoSize = true;
			this.rbSelectPlane.Location = new System.Drawing.Point(12, 92);
			this.rbSelectPlane.Name = "rbSelectPlane";
			this.rbSelectPlane.Size = new System.Drawing.Size(105, 17);
			this.rbSelectPlane.TabIndex = 30;
			this.rbSelectPlane.TabStop = true;
			this.rbSelectPlane.Text = "Reference Plane";
			this.rbSelectPlane.UseVisualStyleBackColor = true;
			this.rbSelectPlane.CheckedChanged += new System.EventHandler(this.rbSelectPlane_CheckedChanged);
			// 
			// rbSelectPoints
			// 
			this.rbSelectPoints.AutoSize = true;
			this.rbSelectPoints.Location = new System.Drawing.Point(12, 69);
			this.rbSelectPoints.Name = "rbSelectPoints";
			this.rbSelectPoints.Size = new System.Drawing.Size(93, 17);
			this.rbSelectPoints.TabIndex = 29;
			this.rbSelectPoints.TabStop = true;
			this.rbSelectPoints.Text = "Multiple Points";
			this.rbSelectPoints.UseVisualStyleBackColor = true;
			this.rbSelectPoints.CheckedChanged += new System.EventHandler(this.rbSelectPoints_CheckedChanged);
			// 
			// buttonClearPoints
			// 
			this.buttonClearPoints.Location = new System.Drawing.Point(16, 115);
			this.buttonClearPoints.Name = "buttonClearPoints";
			this.buttonClearPoints.Size = new System.Drawing.Size(142, 31);
			this.buttonClearPoints.TabIndex = 28;
			this.buttonClearPoints.Text = "Clear Selected Points";
			this.buttonClearPoints.UseVisualStyleBackColor = true;
			this.buttonClearPoints.Click += new System.EventHandler(this.ClearPoints_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(141, 26);
			this.label1.TabIndex = 31;
			this.label1.Text = "* Rotate your selected Entity\r\nto specific reference planes.";
			// 
			// buttonSetSourcePlane
			// 
			this.buttonSetSourcePlane.Location = new System.Drawing.Point(16, 201);
			this.buttonSetSourcePlane.Name = "buttonSetSourcePlane";
			this.buttonSetSourcePlane.Size = new System.Drawing.Size(142, 31);
			this.buttonSetSourcePlane.TabIndex = 33;
			this.buttonSetSourcePlane.Text = "Assign to Source Plane";
			this.buttonSetSourcePlane.UseVisualStyleBackColor = true;
			this.buttonSetSourcePlane.Click += new System.EventHandler(this.buttonSetSourcePlane_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(9, 185);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(57, 13);
			this.label3.TabIndex = 34;
			this.label3.Text = "* Source : ";
			// 
			// labelSelectedSourcePlane
			// 
			this.labelSelectedSourcePlane.AutoSize = true;
			this.labelSelectedSourcePlane.Location = new System.Drawing.Point(61, 185);
			this.labelSelectedSourcePlane.Name = "labelSelectedSourcePlane";
			this.labelSelectedSourcePlane.Size = new System.Drawing.Size(33, 13);
			this.labelSelectedSourcePlane.TabIndex = 35;
			this.labelSelectedSourcePlane.Text = "None";
			// 
			// buttonSetTargetPlane
			// 
			this.buttonSetTargetPlane.Location = new System.Drawing.Point(16, 271);
			this.buttonSetTargetPlane.Name = "buttonSetTargetPlane";
			this.buttonSetTargetPlane.Size = new System.Drawing.Size(142, 31);
			this.buttonSetTargetPlane.TabIndex = 36;
			this.buttonSetTargetPlane.Text = "Assign to Target Plane";
			this.buttonSetTargetPlane.UseVisualStyleBackColor = true;
			this.buttonSetTargetPlane.Click += new System.EventHandler(this.buttonSetTargetPlane_Click);
			// 
			// labelSelectedTargetPlane
			// 
			this.labelSelectedTargetPlane.AutoSize = true;
			this.labelSelectedTargetPlane.Location = new System.Drawing.Point(61, 255);
			this.labelSelectedTargetPlane.Name = "labelSelectedTargetPlane";
			this.labelSelectedTargetPlane.Size = new System.Drawing.Size(33, 13);
			this.labelSelectedTargetPlane.TabIndex = 38;
			this.labelSelectedTargetPlane.Text = "None";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 255);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(54, 13);
			this.label5.TabIndex = 37;
			this.label5.Text = "* Target : ";
			// 
			// buttonRotateSourceToTarget
			// 
			this.buttonRotateSourceToTarget.Location = new System.Drawing.Point(16, 340);
			this.buttonRotateSourceToTarget.Name = "buttonRotateSourceToTarget";
			this.buttonRotateSourceToTarget.Size = new System.Drawing.Size(142, 31);
			this.buttonRotateSourceToTarget.TabIndex = 39;
			this.buttonRotateSourceToTarget.Text = "Rotate Source to Target";
			this.buttonRotateSourceToTarget.UseVisualStyleBackColor = true;
			this.buttonRotateSourceToTarget.Click += new System.EventHandler(this.buttonRotateSourceToTarget_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(166, 13);
			this.label2.TabIndex = 40;
			this.label2.Text = "* Choose a Plane Selection Mode";
			// 
			// PMPOrient
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(190, 443);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonRotateSourceToTarget);
			this.Controls.Add(this.labelSelectedTargetPlane);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.buttonSetTargetPlane);
			this.Controls.Add(this.labelSelectedSourcePlane);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonSetSourcePlane);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rbSelectPlane);
			this.Controls.Add(this.rbSelectPoints);
			this.Controls.Add(this.buttonClearPoints);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PMPOrient";
			this.Text = "PMPOrient";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.RadioButton rbSelectPlane;
		private System.Windows.Forms.RadioButton rbSelectPoints;
		private System.Windows.Forms.Button buttonClearPoints;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonSetSourcePlane;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelSelectedSourcePlane;
		private System.Windows.Forms.Button buttonSetTargetPlane;
		private System.Windows.Forms.Label labelSelectedTargetPlane;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button buttonRotateSourceToTarget;
		private System.Windows.Forms.Label label2;
	}
}
