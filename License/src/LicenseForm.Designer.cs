namespace License
{
    partial class LicenseForm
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
            this.bActivate = new System.Windows.Forms.Button();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.tbLicense = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lStatus = new System.Windows.Forms.Label();
            this.bDeactivate = new System.Windows.Forms.Button();
            this.bShow_Devices = new System.Windows.Forms.Button();
            this.bInstall = new System.Windows.Forms.Button();
            this.bUninstall = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bActivate
            // 
            this.bActivate.Location = new System.Drawing.Point(267, 89);
            this.bActivate.Name = "bActivate";
            this.bActivate.Size = new System.Drawing.Size(75, 23);
            this.bActivate.TabIndex = 3;
            this.bActivate.Text = "Activate";
            this.bActivate.UseVisualStyleBackColor = true;
            this.bActivate.Click += new System.EventHandler(this.Activate_Click);
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(73, 16);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(238, 20);
            this.tbEmail.TabIndex = 1;
            // 
            // tbLicense
            // 
            this.tbLicense.Location = new System.Drawing.Point(73, 42);
            this.tbLicense.Name = "tbLicense";
            this.tbLicense.Size = new System.Drawing.Size(321, 20);
            this.tbLicense.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Email";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "License";
            // 
            // lStatus
            // 
            this.lStatus.AutoSize = true;
            this.lStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lStatus.Location = new System.Drawing.Point(12, 73);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(91, 13);
            this.lStatus.TabIndex = 9;
            this.lStatus.Text = "License Status";
            // 
            // bDeactivate
            // 
            this.bDeactivate.Location = new System.Drawing.Point(267, 89);
            this.bDeactivate.Name = "bDeactivate";
            this.bDeactivate.Size = new System.Drawing.Size(75, 23);
            this.bDeactivate.TabIndex = 3;
            this.bDeactivate.Text = "Release";
            this.bDeactivate.UseVisualStyleBackColor = true;
            this.bDeactivate.Click += new System.EventHandler(this.Deactivate_Click);
            // 
            // bShow_Devices
            // 
            this.bShow_Devices.Location = new System.Drawing.Point(177, 89);
            this.bShow_Devices.Name = "bShow_Devices";
            this.bShow_Devices.Size = new System.Drawing.Size(84, 23);
            this.bShow_Devices.TabIndex = 4;
            this.bShow_Devices.Text = "Show Devices";
            this.bShow_Devices.UseVisualStyleBackColor = true;
            this.bShow_Devices.Click += new System.EventHandler(this.Show_Devices_Click);
            // 
            // bInstall
            // 
            this.bInstall.Location = new System.Drawing.Point(14, 89);
            this.bInstall.Name = "bInstall";
            this.bInstall.Size = new System.Drawing.Size(92, 23);
            this.bInstall.TabIndex = 5;
            this.bInstall.Text = "Install";
            this.bInstall.UseVisualStyleBackColor = true;
            this.bInstall.Click += new System.EventHandler(this.Install_Click);
            // 
            // bUninstall
            // 
            this.bUninstall.Location = new System.Drawing.Point(14, 89);
            this.bUninstall.Name = "bUninstall";
            this.bUninstall.Size = new System.Drawing.Size(92, 23);
            this.bUninstall.TabIndex = 10;
            this.bUninstall.Text = "Delete License";
            this.bUninstall.UseVisualStyleBackColor = true;
            this.bUninstall.Click += new System.EventHandler(this.Uninstall_Click);
            // 
            // bClose
            // 
            this.bClose.Location = new System.Drawing.Point(348, 89);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(59, 23);
            this.bClose.TabIndex = 11;
            this.bClose.Text = "Close";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // LicenseForm
            // 
            this.AcceptButton = this.bActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 124);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.bUninstall);
            this.Controls.Add(this.bInstall);
            this.Controls.Add(this.bShow_Devices);
            this.Controls.Add(this.bDeactivate);
            this.Controls.Add(this.lStatus);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbLicense);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.bActivate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.Text = "Melraria Licensing";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bActivate;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.TextBox tbLicense;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lStatus;
        private System.Windows.Forms.Button bDeactivate;
        private System.Windows.Forms.Button bShow_Devices;
        private System.Windows.Forms.Button bInstall;
        private System.Windows.Forms.Button bUninstall;
        private System.Windows.Forms.Button bClose;
    }
}
