namespace jallaRen
{
    partial class PMPSettings
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.License = new System.Windows.Forms.Button();
            this.bSyncMeshes = new System.Windows.Forms.Button();
            this.lVersion = new System.Windows.Forms.Label();
            this.lDLLVersion = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.hPath = new System.Windows.Forms.Label();
            this.lPath = new System.Windows.Forms.Label();
            this.hDLLVersion = new System.Windows.Forms.Label();
            this.bPaths = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.PointSize = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.pointCloudControl = new System.Windows.Forms.Panel();
            this.cbPointAttenuation = new System.Windows.Forms.CheckBox();
            this.chkPointCloudColor = new System.Windows.Forms.CheckBox();
            this.upSelectedPointSize = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.meshControl = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.checkboxUseMeshTextureColor = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.upLineWidth = new System.Windows.Forms.NumericUpDown();
            this.bExportCAD = new System.Windows.Forms.Button();
            this.bPatchNote = new System.Windows.Forms.Button();
            this.buttonCheckForUpdate = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkboxUsePreviousRendering = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkDisableAutoSaveOnRemove = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkDisableImportPrompt = new System.Windows.Forms.CheckBox();
            this.buttonOpenPluginManual = new System.Windows.Forms.Button();
            this.checkBoxFastPointCloudRendering = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.PointSize)).BeginInit();
            this.pointCloudControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upSelectedPointSize)).BeginInit();
            this.meshControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upLineWidth)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // License
            // 
            this.License.Location = new System.Drawing.Point(4, 35);
            this.License.Name = "License";
            this.License.Size = new System.Drawing.Size(132, 23);
            this.License.TabIndex = 3;
            this.License.Text = "Licensing";
            this.License.UseVisualStyleBackColor = true;
            this.License.Click += new System.EventHandler(this.License_Click);
            // 
            // bSyncMeshes
            // 
            this.bSyncMeshes.Location = new System.Drawing.Point(4, 92);
            this.bSyncMeshes.Name = "bSyncMeshes";
            this.bSyncMeshes.Size = new System.Drawing.Size(132, 23);
            this.bSyncMeshes.TabIndex = 4;
            this.bSyncMeshes.Text = "Sync Broken Meshes";
            this.bSyncMeshes.UseVisualStyleBackColor = true;
            this.bSyncMeshes.Click += new System.EventHandler(this.bSyncMeshes_Click);
            // 
            // lVersion
            // 
            this.lVersion.AutoSize = true;
            this.lVersion.Location = new System.Drawing.Point(57, 9);
            this.lVersion.Name = "lVersion";
            this.lVersion.Size = new System.Drawing.Size(40, 13);
            this.lVersion.TabIndex = 5;
            this.lVersion.Text = "1.2.0.6";
            // 
            // lDLLVersion
            // 
            this.lDLLVersion.Location = new System.Drawing.Point(47, 747);
            this.lDLLVersion.Name = "lDLLVersion";
            this.lDLLVersion.Size = new System.Drawing.Size(163, 54);
            this.lDLLVersion.TabIndex = 6;
            this.lDLLVersion.Text = "DLL V";
            this.lDLLVersion.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Version: ";
            // 
            // hPath
            // 
            this.hPath.AutoSize = true;
            this.hPath.Location = new System.Drawing.Point(9, 699);
            this.hPath.Name = "hPath";
            this.hPath.Size = new System.Drawing.Size(32, 13);
            this.hPath.TabIndex = 8;
            this.hPath.Text = "Path:";
            this.hPath.Visible = false;
            // 
            // lPath
            // 
            this.lPath.Location = new System.Drawing.Point(47, 699);
            this.lPath.Name = "lPath";
            this.lPath.Size = new System.Drawing.Size(163, 48);
            this.lPath.TabIndex = 9;
            this.lPath.Text = "Path";
            this.lPath.Visible = false;
            // 
            // hDLLVersion
            // 
            this.hDLLVersion.AutoSize = true;
            this.hDLLVersion.Location = new System.Drawing.Point(9, 747);
            this.hDLLVersion.Name = "hDLLVersion";
            this.hDLLVersion.Size = new System.Drawing.Size(30, 13);
            this.hDLLVersion.TabIndex = 10;
            this.hDLLVersion.Text = "DLL:";
            this.hDLLVersion.Visible = false;
            // 
            // bPaths
            // 
            this.bPaths.Location = new System.Drawing.Point(4, 673);
            this.bPaths.Name = "bPaths";
            this.bPaths.Size = new System.Drawing.Size(113, 23);
            this.bPaths.TabIndex = 11;
            this.bPaths.Text = "Show Paths";
            this.bPaths.UseVisualStyleBackColor = true;
            this.bPaths.Click += new System.EventHandler(this.bPaths_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Point Size:";
            // 
            // PointSize
            // 
            this.PointSize.DecimalPlaces = 1;
            this.PointSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PointSize.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.PointSize.Location = new System.Drawing.Point(104, 36);
            this.PointSize.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.PointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.PointSize.Name = "PointSize";
            this.PointSize.Size = new System.Drawing.Size(63, 20);
            this.PointSize.TabIndex = 13;
            this.PointSize.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.PointSize.ValueChanged += new System.EventHandler(this.PointSize_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 416);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "Point Cloud";
            // 
            // pointCloudControl
            // 
            this.pointCloudControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pointCloudControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pointCloudControl.Controls.Add(this.cbPointAttenuation);
            this.pointCloudControl.Controls.Add(this.chkPointCloudColor);
            this.pointCloudControl.Controls.Add(this.upSelectedPointSize);
            this.pointCloudControl.Controls.Add(this.label4);
            this.pointCloudControl.Controls.Add(this.PointSize);
            this.pointCloudControl.Controls.Add(this.label2);
            this.pointCloudControl.Location = new System.Drawing.Point(4, 432);
            this.pointCloudControl.Name = "pointCloudControl";
            this.pointCloudControl.Size = new System.Drawing.Size(186, 66);
            this.pointCloudControl.TabIndex = 33;
            // 
            // cbPointAttenuation
            // 
            this.cbPointAttenuation.AutoSize = true;
            this.cbPointAttenuation.Location = new System.Drawing.Point(5, 64);
            this.cbPointAttenuation.Name = "cbPointAttenuation";
            this.cbPointAttenuation.Size = new System.Drawing.Size(130, 17);
            this.cbPointAttenuation.TabIndex = 32;
            this.cbPointAttenuation.Text = "Point Size Attenuation";
            this.cbPointAttenuation.UseVisualStyleBackColor = true;
            this.cbPointAttenuation.Visible = false;
            this.cbPointAttenuation.CheckedChanged += new System.EventHandler(this.cbPointAttenuation_CheckedChanged);
            // 
            // chkPointCloudColor
            // 
            this.chkPointCloudColor.AutoSize = true;
            this.chkPointCloudColor.Location = new System.Drawing.Point(5, 87);
            this.chkPointCloudColor.Name = "chkPointCloudColor";
            this.chkPointCloudColor.Size = new System.Drawing.Size(103, 17);
            this.chkPointCloudColor.TabIndex = 31;
            this.chkPointCloudColor.Text = "Uniform Coloring";
            this.chkPointCloudColor.UseVisualStyleBackColor = true;
            this.chkPointCloudColor.Visible = false;
            this.chkPointCloudColor.CheckedChanged += new System.EventHandler(this.chkPointCloudColor_CheckedChanged);
            // 
            // upSelectedPointSize
            // 
            this.upSelectedPointSize.DecimalPlaces = 1;
            this.upSelectedPointSize.Location = new System.Drawing.Point(104, 10);
            this.upSelectedPointSize.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upSelectedPointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upSelectedPointSize.Name = "upSelectedPointSize";
            this.upSelectedPointSize.Size = new System.Drawing.Size(63, 20);
            this.upSelectedPointSize.TabIndex = 30;
            this.upSelectedPointSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.upSelectedPointSize.ValueChanged += new System.EventHandler(this.upSelectedPointSize_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(102, 13);
            this.label4.TabIndex = 29;
            this.label4.Text = "Selected Point Size:";
            // 
            // label5
            // 
            this.label5.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 310);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 32;
            this.label5.Text = "Mesh";
            // 
            // meshControl
            // 
            this.meshControl.AccessibleName = "";
            this.meshControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.meshControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.meshControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.meshControl.Controls.Add(this.label8);
            this.meshControl.Controls.Add(this.checkboxUseMeshTextureColor);
            this.meshControl.Controls.Add(this.label6);
            this.meshControl.Controls.Add(this.upLineWidth);
            this.meshControl.Location = new System.Drawing.Point(4, 326);
            this.meshControl.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.meshControl.Name = "meshControl";
            this.meshControl.Size = new System.Drawing.Size(186, 74);
            this.meshControl.TabIndex = 31;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 50);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(173, 13);
            this.label8.TabIndex = 33;
            this.label8.Text = "* Only applied to Vertex Color Mesh";
            // 
            // checkboxUseMeshTextureColor
            // 
            this.checkboxUseMeshTextureColor.AutoSize = true;
            this.checkboxUseMeshTextureColor.Location = new System.Drawing.Point(7, 29);
            this.checkboxUseMeshTextureColor.Name = "checkboxUseMeshTextureColor";
            this.checkboxUseMeshTextureColor.Size = new System.Drawing.Size(140, 17);
            this.checkboxUseMeshTextureColor.TabIndex = 25;
            this.checkboxUseMeshTextureColor.Text = "Use Mesh Texture Color";
            this.checkboxUseMeshTextureColor.UseVisualStyleBackColor = true;
            this.checkboxUseMeshTextureColor.CheckedChanged += new System.EventHandler(this.checkboxUseMeshTextureColor_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 24;
            this.label6.Text = "Line Width";
            // 
            // upLineWidth
            // 
            this.upLineWidth.DecimalPlaces = 1;
            this.upLineWidth.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.upLineWidth.Location = new System.Drawing.Point(103, 3);
            this.upLineWidth.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.upLineWidth.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.upLineWidth.Name = "upLineWidth";
            this.upLineWidth.Size = new System.Drawing.Size(63, 20);
            this.upLineWidth.TabIndex = 23;
            this.upLineWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upLineWidth.ValueChanged += new System.EventHandler(this.upLineWidth_ValueChanged);
            // 
            // bExportCAD
            // 
            this.bExportCAD.Location = new System.Drawing.Point(4, 63);
            this.bExportCAD.Name = "bExportCAD";
            this.bExportCAD.Size = new System.Drawing.Size(132, 23);
            this.bExportCAD.TabIndex = 35;
            this.bExportCAD.Text = "Export CAD as Mesh";
            this.bExportCAD.UseVisualStyleBackColor = true;
            this.bExportCAD.Click += new System.EventHandler(this.bExportCAD_Click);
            // 
            // bPatchNote
            // 
            this.bPatchNote.Location = new System.Drawing.Point(4, 121);
            this.bPatchNote.Name = "bPatchNote";
            this.bPatchNote.Size = new System.Drawing.Size(132, 23);
            this.bPatchNote.TabIndex = 36;
            this.bPatchNote.Text = "Patch Notes";
            this.bPatchNote.UseVisualStyleBackColor = true;
            this.bPatchNote.Click += new System.EventHandler(this.bPatchNote_Click);
            // 
            // buttonCheckForUpdate
            // 
            this.buttonCheckForUpdate.Location = new System.Drawing.Point(4, 179);
            this.buttonCheckForUpdate.Name = "buttonCheckForUpdate";
            this.buttonCheckForUpdate.Size = new System.Drawing.Size(132, 23);
            this.buttonCheckForUpdate.TabIndex = 37;
            this.buttonCheckForUpdate.Text = "Check for Updates";
            this.buttonCheckForUpdate.UseVisualStyleBackColor = true;
            this.buttonCheckForUpdate.Click += new System.EventHandler(this.buttonCheckForUpdate_Click);
            // 
            // label7
            // 
            this.label7.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 218);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 13);
            this.label7.TabIndex = 39;
            this.label7.Text = "Render";
            // 
            // panel1
            // 
            this.panel1.AccessibleName = "";
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.checkBoxFastPointCloudRendering);
            this.panel1.Controls.Add(this.checkboxUsePreviousRendering);
            this.panel1.Location = new System.Drawing.Point(4, 234);
            this.panel1.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(186, 62);
            this.panel1.TabIndex = 38;
            // 
            // checkboxUsePreviousRendering
            // 
            this.checkboxUsePreviousRendering.AutoSize = true;
            this.checkboxUsePreviousRendering.Location = new System.Drawing.Point(5, 9);
            this.checkboxUsePreviousRendering.Name = "checkboxUsePreviousRendering";
            this.checkboxUsePreviousRendering.Size = new System.Drawing.Size(126, 17);
            this.checkboxUsePreviousRendering.TabIndex = 25;
            this.checkboxUsePreviousRendering.Text = "Use Basic Rendering";
            this.checkboxUsePreviousRendering.UseVisualStyleBackColor = true;
            this.checkboxUsePreviousRendering.CheckedChanged += new System.EventHandler(this.checkboxUsePreviousRendering_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 582);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 13);
            this.label9.TabIndex = 40;
            this.label9.Text = "Advanced";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.checkDisableAutoSaveOnRemove);
            this.panel2.Location = new System.Drawing.Point(6, 598);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(184, 39);
            this.panel2.TabIndex = 34;
            // 
            // checkDisableAutoSaveOnRemove
            // 
            this.checkDisableAutoSaveOnRemove.AutoSize = true;
            this.checkDisableAutoSaveOnRemove.Location = new System.Drawing.Point(3, 10);
            this.checkDisableAutoSaveOnRemove.Name = "checkDisableAutoSaveOnRemove";
            this.checkDisableAutoSaveOnRemove.Size = new System.Drawing.Size(169, 17);
            this.checkDisableAutoSaveOnRemove.TabIndex = 32;
            this.checkDisableAutoSaveOnRemove.Text = "Disable auto-save on Remove";
            this.checkDisableAutoSaveOnRemove.UseVisualStyleBackColor = true;
            this.checkDisableAutoSaveOnRemove.CheckedChanged += new System.EventHandler(this.checkDisableAutoSaveOnRemove_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 517);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 13);
            this.label10.TabIndex = 42;
            this.label10.Text = "Import Option";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.checkDisableImportPrompt);
            this.panel3.Location = new System.Drawing.Point(4, 533);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(186, 32);
            this.panel3.TabIndex = 41;
            // 
            // checkDisableImportPrompt
            // 
            this.checkDisableImportPrompt.AutoSize = true;
            this.checkDisableImportPrompt.Location = new System.Drawing.Point(3, 8);
            this.checkDisableImportPrompt.Name = "checkDisableImportPrompt";
            this.checkDisableImportPrompt.Size = new System.Drawing.Size(129, 17);
            this.checkDisableImportPrompt.TabIndex = 34;
            this.checkDisableImportPrompt.Text = "Disable Import Prompt";
            this.checkDisableImportPrompt.UseVisualStyleBackColor = true;
            this.checkDisableImportPrompt.CheckedChanged += new System.EventHandler(this.checkDisableImportPrompt_CheckedChanged);
            // 
            // buttonOpenPluginManual
            // 
            this.buttonOpenPluginManual.Location = new System.Drawing.Point(4, 150);
            this.buttonOpenPluginManual.Name = "buttonOpenPluginManual";
            this.buttonOpenPluginManual.Size = new System.Drawing.Size(132, 23);
            this.buttonOpenPluginManual.TabIndex = 43;
            this.buttonOpenPluginManual.Text = "Quick Start Guide";
            this.buttonOpenPluginManual.UseVisualStyleBackColor = true;
            this.buttonOpenPluginManual.Click += new System.EventHandler(this.buttonOpenPluginManual_Click);
            // 
            // checkBoxFastPointCloudRendering
            // 
            this.checkBoxFastPointCloudRendering.AutoSize = true;
            this.checkBoxFastPointCloudRendering.Location = new System.Drawing.Point(5, 32);
            this.checkBoxFastPointCloudRendering.Name = "checkBoxFastPointCloudRendering";
            this.checkBoxFastPointCloudRendering.Size = new System.Drawing.Size(155, 17);
            this.checkBoxFastPointCloudRendering.TabIndex = 26;
            this.checkBoxFastPointCloudRendering.Text = "Fast Point Cloud Rendering";
            this.checkBoxFastPointCloudRendering.UseVisualStyleBackColor = true;
            this.checkBoxFastPointCloudRendering.CheckedChanged += new System.EventHandler(this.checkBoxFastPointCloudRendering_CheckedChanged);
            // 
            // PMPSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(198, 783);
            this.Controls.Add(this.buttonOpenPluginManual);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCheckForUpdate);
            this.Controls.Add(this.bPatchNote);
            this.Controls.Add(this.bExportCAD);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pointCloudControl);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.meshControl);
            this.Controls.Add(this.bPaths);
            this.Controls.Add(this.hDLLVersion);
            this.Controls.Add(this.lPath);
            this.Controls.Add(this.hPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lDLLVersion);
            this.Controls.Add(this.lVersion);
            this.Controls.Add(this.bSyncMeshes);
            this.Controls.Add(this.License);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PMPSettings";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PMPSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PointSize)).EndInit();
            this.pointCloudControl.ResumeLayout(false);
            this.pointCloudControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upSelectedPointSize)).EndInit();
            this.meshControl.ResumeLayout(false);
            this.meshControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upLineWidth)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button License;
        private System.Windows.Forms.Button bSyncMeshes;
        private System.Windows.Forms.Label lVersion;
        private System.Windows.Forms.Label lDLLVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label hPath;
        private System.Windows.Forms.Label lPath;
        private System.Windows.Forms.Label hDLLVersion;
        private System.Windows.Forms.Button bPaths;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown PointSize;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pointCloudControl;
        private System.Windows.Forms.NumericUpDown upSelectedPointSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel meshControl;
        private System.Windows.Forms.CheckBox checkboxUseMeshTextureColor;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown upLineWidth;
        private System.Windows.Forms.CheckBox chkPointCloudColor;
        private System.Windows.Forms.CheckBox cbPointAttenuation;
        private System.Windows.Forms.Button bExportCAD;
        private System.Windows.Forms.Button bPatchNote;
        private System.Windows.Forms.Button buttonCheckForUpdate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkboxUsePreviousRendering;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkDisableAutoSaveOnRemove;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox checkDisableImportPrompt;
        private System.Windows.Forms.Button buttonOpenPluginManual;
        private System.Windows.Forms.CheckBox checkBoxFastPointCloudRendering;
    }
}
