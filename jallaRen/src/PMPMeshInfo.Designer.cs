namespace jallaRen
{
	partial class PMPMeshInfo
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
			this.lVertices = new System.Windows.Forms.Label();
			this.lFaces = new System.Windows.Forms.Label();
			this.cbRenderMode = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cbColorMode = new System.Windows.Forms.ComboBox();
			this.buttonGenerateNormals = new System.Windows.Forms.Button();
			this.cbPointCloudNormals = new System.Windows.Forms.CheckBox();
			this.lNormals = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonChooseMeshColor = new System.Windows.Forms.Button();
			this.pictureBoxMeshColor = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMeshColor)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Vertices:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(19, 67);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 12);
			this.label2.TabIndex = 1;
			this.label2.Text = "Faces:";
			// 
			// lVertices
			// 
			this.lVertices.AutoSize = true;
			this.lVertices.Location = new System.Drawing.Point(73, 9);
			this.lVertices.Name = "lVertices";
			this.lVertices.Size = new System.Drawing.Size(11, 12);
			this.lVertices.TabIndex = 2;
			this.lVertices.Text = "0";
			// 
			// lFaces
			// 
			this.lFaces.AutoSize = true;
			this.lFaces.Location = new System.Drawing.Point(73, 67);
			this.lFaces.Name = "lFaces";
			this.lFaces.Size = new System.Drawing.Size(11, 12);
			this.lFaces.TabIndex = 3;
			this.lFaces.Text = "0";
			// 
			// cbRenderMode
			// 
			this.cbRenderMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRenderMode.FormattingEnabled = true;
			this.cbRenderMode.Items.AddRange(new object[] {
			"Normal",
			"Hide",
			"Wiremesh",
			"Wireframe"});
			this.cbRenderMode.Location = new System.Drawing.Point(74, 104);
			this.cbRenderMode.Name = "cbRenderMode";
			this.cbRenderMode.Size = new System.Drawing.Size(133, 20);
			this.cbRenderMode.TabIndex = 5;
			this.cbRenderMode.SelectedIndexChanged += new System.EventHandler(this.cbRenderMode_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(18, 107);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(49, 12);
			this.label5.TabIndex = 6;
			this.label5.Text = "Render:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 139);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(39, 12);
			this.label3.TabIndex = 7;
			this.label3.Text = "Color:";
			// 
			// cbColorMode
			// 
			this.cbColorMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbColorMode.FormattingEnabled = true;
			this.cbColorMode.Items.AddRange(new object[] {
			"Per Mesh Color",
			"Vertex Color"});
			this.cbColorMode.Location = new System.Drawing.Point(74, 136);
			this.cbColorMode.Name = "cbColorMode";
			this.cbColorMode.Size = new System.Drawing.Size(133, 20);
			this.cbColorMode.TabIndex = 8;
			this.cbColorMode.SelectedIndexChanged += new System.EventHandler(this.cbColorMode_SelectedIndexChanged);
			// 
			// buttonGenerateNormals
			// 
			this.buttonGenerateNormals.Location = new System.Drawing.Point(20, 223);
			this.buttonGenerateNormals.Name = "buttonGenerateNormals";
			this.buttonGenerateNormals.Size = new System.Drawing.Size(135, 23);
			this.buttonGenerateNormals.TabIndex = 10;
			this.buttonGenerateNormals.Text = "Generate Normals";
			this.buttonGenerateNormals.UseVisualStyleBackColor = true;
			this.buttonGenerateNormals.Click += new System.EventHandler(this.buttonGenerateNormals_Click);
			// 
			// cbPointCloudNormals
			// 
			this.cbPointCloudNormals.AutoSize = true;
			this.cbPointCloudNormals.Location = new System.Drawing.Point(20, 201);
			this.cbPointCloudNormals.Name = "cbPointCloudNormals";
			this.cbPointCloudNormals.Size = new System.Drawing.Size(116, 16);
			this.cbPointCloudNormals.TabIndex = 9;
			this.cbPointCloudNormals.Text = "Render Normals";
			this.cbPointCloudNormals.UseVisualStyleBackColor = true;
			this.cbPointCloudNormals.CheckedChanged += new System.EventHandler(this.cbPointCloudNormals_CheckedChanged);
			// 
			// lNormals
			// 
			this.lNormals.AutoSize = true;
			this.lNormals.Location = new System.Drawing.Point(73, 37);
			this.lNormals.Name = "lNormals";
			this.lNormals.Size = new System.Drawing.Size(11, 12);
			this.lNormals.TabIndex = 12;
			this.lNormals.Text = "0";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 37);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(57, 12);
			this.label6.TabIndex = 11;
			this.label6.Text = "Normals:";
			// 
			// buttonChooseMeshColor
			// 
			this.buttonChooseMeshColor.Location = new System.Drawing.Point(72, 166);
			this.buttonChooseMeshColor.Name = "buttonChooseMeshColor";
			this.buttonChooseMeshColor.Size = new System.Drawing.Size(135, 23);
			this.buttonChooseMeshColor.TabIndex = 13;
			this.buttonChooseMeshColor.Text = "Change Mesh Color";
			this.buttonChooseMeshColor.UseVisualStyleBackColor = true;
			this.buttonChooseMeshColor.Click += new System.EventHandler(this.buttonChooseMeshColor_Click);
			// 
			// pictureBoxMeshColor
			// 
			this.pictureBoxMeshColor.Location = new System.Drawing.Point(47, 166);
			this.pictureBoxMeshColor.Name = "pictureBoxMeshColor";
			this.pictureBoxMeshColor.Size = new System.Drawing.Size(20, 18);
			this.pictureBoxMeshColor.TabIndex = 14;
			this.pictureBoxMeshColor.TabStop = false;
			// 
			// PMPMeshInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(337, 504);
			this.Controls.Add(this.pictureBoxMeshColor);
			this.Controls.Add(this.buttonChooseMeshColor);
			this.Controls.Add(this.lNormals);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.buttonGenerateNormals);
			this.Controls.Add(this.cbPointCloudNormals);
			this.Controls.Add(this.cbColorMode);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cbRenderMode);
			this.Controls.Add(this.lFaces);
			this.Controls.Add(this.lVertices);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PMPMeshInfo";
			this.Text = "PMPMeshInfo";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMeshColor)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lVertices;
		private System.Windows.Forms.Label lFaces;
		private System.Windows.Forms.ComboBox cbRenderMode;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbColorMode;
		private System.Windows.Forms.Button buttonGenerateNormals;
		private System.Windows.Forms.CheckBox cbPointCloudNormals;
		private System.Windows.Forms.Label lNormals;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button buttonChooseMeshColor;
		private System.Windows.Forms.PictureBox pictureBoxMeshColor;
	}
}
