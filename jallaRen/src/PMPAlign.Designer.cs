#pragma warning disable

namespace jallaRen
{
	partial class PMPAlign
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.btnAssignMeshPoints = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.labelMeshPointStatus = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.btnAssignSolidPoints = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.btn3PointsAlignment = new System.Windows.Forms.Button();
			this.btnFineAlignment = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labelSolidPointStatus = new System.Windows.Forms.Label();
			this.btnResetPoints = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 59);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "Mesh Points";
			// 
			// btnAssignMeshPoints
			// 
			this.btnAssignMeshPoints.Location = new System.Drawing.Point(35, 99);
			this.btnAssignMeshPoints.Name = "btnAssignMeshPoints";
			this.btnAssignMeshPoints.Size = new System.Drawing.Size(129, 28);
			this.btnAssignMeshPoints.TabIndex = 15;
			this.btnAssignMeshPoints.Text = "Set Three Mesh Points";
			this.btnAssignMeshPoints.UseVisualStyleBackColor = true;
			this.btnAssignMeshPoints.Click += new System.EventHandler(this.btnAssignMeshPoints_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 78);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 13);
			this.label1.TabIndex = 16;
			this.label1.Text = "Status : ";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 25);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(178, 13);
			this.label5.TabIndex = 19;
			this.label5.Text = "* Select 3 Points in order and Assign";
			// 
			// labelMeshPointStatus
			// 
			this.labelMeshPointStatus.AutoSize = true;
			this.labelMeshPointStatus.Location = new System.Drawing.Point(65, 78);
			this.labelMeshPointStatus.Name = "labelMeshPointStatus";
			this.labelMeshPointStatus.Size = new System.Drawing.Size(33, 13);
			this.labelMeshPointStatus.TabIndex = 20;
			this.labelMeshPointStatus.Text = "None";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(13, 167);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(46, 13);
			this.label11.TabIndex = 25;
			this.label11.Text = "Status : ";
			// 
			// btnAssignSolidPoints
			// 
			this.btnAssignSolidPoints.Location = new System.Drawing.Point(35, 188);
			this.btnAssignSolidPoints.Name = "btnAssignSolidPoints";
			this.btnAssignSolidPoints.Size = new System.Drawing.Size(130, 28);
			this.btnAssignSolidPoints.TabIndex = 24;
			this.btnAssignSolidPoints.Text = "Set Three Solid Points";
			this.btnAssignSolidPoints.UseVisualStyleBackColor = true;
			this.btnAssignSolidPoints.Click += new System.EventHandler(this.btnAssignSolidPoints_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(4, 140);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(62, 13);
			this.label12.TabIndex = 23;
			this.label12.Text = "Solid Points";
			// 
			// btn3PointsAlignment
			// 
			this.btn3PointsAlignment.Location = new System.Drawing.Point(35, 46);
			this.btn3PointsAlignment.Name = "btn3PointsAlignment";
			this.btn3PointsAlignment.Size = new System.Drawing.Size(128, 28);
			this.btn3PointsAlignment.TabIndex = 31;
			this.btn3PointsAlignment.Text = "Rough Alignment";
			this.btn3PointsAlignment.UseVisualStyleBackColor = true;
			this.btn3PointsAlignment.Click += new System.EventHandler(this.btn3PointsAlignment_Click);
			// 
			// btnFineAlignment
			// 
			this.btnFineAlignment.Location = new System.Drawing.Point(35, 108);
			this.btnFineAlignment.Name = "btnFineAlignment";
			this.btnFineAlignment.Size = new System.Drawing.Size(128, 28);
			this.btnFineAlignment.TabIndex = 33;
			this.btnFineAlignment.Text = "Fine Alignment";
			this.btnFineAlignment.UseVisualStyleBackColor = true;
			this.btnFineAlignment.Click += new System.EventHandler(this.btnFineAlignment_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.btn3PointsAlignment);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.btnFineAlignment);
			this.groupBox1.Location = new System.Drawing.Point(6, 295);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(195, 152);
			this.groupBox1.TabIndex = 34;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Alignment";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 25);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 13);
			this.label3.TabIndex = 34;
			this.label3.Text = "* Constraints Required";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 87);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(180, 13);
			this.label6.TabIndex = 33;
			this.label6.Text = "* Works if the mesh is near the solids";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labelSolidPointStatus);
			this.groupBox2.Controls.Add(this.labelMeshPointStatus);
			this.groupBox2.Controls.Add(this.btnResetPoints);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.btnAssignSolidPoints);
			this.groupBox2.Controls.Add(this.btnAssignMeshPoints);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Location = new System.Drawing.Point(6, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(195, 260);
			this.groupBox2.TabIndex = 35;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Rough Alignment Constraints";
			// 
			// labelSolidPointStatus
			// 
			this.labelSolidPointStatus.AutoSize = true;
			this.labelSolidPointStatus.Location = new System.Drawing.Point(65, 167);
			this.labelSolidPointStatus.Name = "labelSolidPointStatus";
			this.labelSolidPointStatus.Size = new System.Drawing.Size(33, 13);
			this.labelSolidPointStatus.TabIndex = 36;
			this.labelSolidPointStatus.Text = "None";
			// 
			// btnResetPoints
			// 
			this.btnResetPoints.Location = new System.Drawing.Point(35, 222);
			this.btnResetPoints.Name = "btnResetPoints";
			this.btnResetPoints.Size = new System.Drawing.Size(130, 28);
			this.btnResetPoints.TabIndex = 26;
			this.btnResetPoints.Text = "Reset";
			this.btnResetPoints.UseVisualStyleBackColor = true;
			this.btnResetPoints.Click += new System.EventHandler(this.btnResetPoints_Click);
			// 
			// PMPAlign
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(254, 559);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PMPAlign";
			this.Text = "PMPAnalyze";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnAssignMeshPoints;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelMeshPointStatus;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button btnAssignSolidPoints;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button btn3PointsAlignment;
		private System.Windows.Forms.Button btnFineAlignment;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnResetPoints;
		private System.Windows.Forms.Label labelSolidPointStatus;
		private System.Windows.Forms.Label label3;
	}
}
#pragma warning restore
