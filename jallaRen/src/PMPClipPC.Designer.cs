using PL;
using SolidWorks.Interop.sldworks;
using System;
using System.Windows.Forms;
using jallaRen.Forms;

namespace jallaRen
{
    partial class PMPClipPC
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
            this.label1 = new System.Windows.Forms.Label();
            this.bClipVolume = new System.Windows.Forms.Button();
            this.upClipRadius = new System.Windows.Forms.NumericUpDown();
            this.bResetClipVolume = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.bSaveChanges = new System.Windows.Forms.Button();
            this.cbCenterClip = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.upClipRadius)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select a Point";
            // 
            // bClipVolume
            // 
            this.bClipVolume.Location = new System.Drawing.Point(16, 122);
            this.bClipVolume.Name = "bClipVolume";
            this.bClipVolume.Size = new System.Drawing.Size(131, 37);
            this.bClipVolume.TabIndex = 1;
            this.bClipVolume.Text = "Clip Volume";
            this.bClipVolume.UseVisualStyleBackColor = true;
            this.bClipVolume.Click += new System.EventHandler(this.bClipVolume_Click);
            // 
            // upClipRadius
            // 
            this.upClipRadius.DecimalPlaces = 1;
            this.upClipRadius.Location = new System.Drawing.Point(17, 72);
            this.upClipRadius.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.upClipRadius.Name = "upClipRadius";
            this.upClipRadius.Size = new System.Drawing.Size(130, 20);
            this.upClipRadius.TabIndex = 2;
            this.upClipRadius.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.upClipRadius.ValueChanged += new System.EventHandler(this.upClipRadius_ValueChanged);
            // 
            // bResetClipVolume
            // 
            this.bResetClipVolume.Location = new System.Drawing.Point(17, 165);
            this.bResetClipVolume.Name = "bResetClipVolume";
            this.bResetClipVolume.Size = new System.Drawing.Size(130, 28);
            this.bResetClipVolume.TabIndex = 3;
            this.bResetClipVolume.Text = "Reset";
            this.bResetClipVolume.UseVisualStyleBackColor = true;
            this.bResetClipVolume.Click += new System.EventHandler(this.bResetClipVolume_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Clip Radius:";
            // 
            // bSaveChanges
            // 
            this.bSaveChanges.Location = new System.Drawing.Point(17, 248);
            this.bSaveChanges.Name = "bSaveChanges";
            this.bSaveChanges.Size = new System.Drawing.Size(156, 28);
            this.bSaveChanges.TabIndex = 5;
            this.bSaveChanges.Text = "Delete Non-Clipped Points";
            this.bSaveChanges.UseVisualStyleBackColor = true;
            this.bSaveChanges.Click += new System.EventHandler(this.bSaveChanges_Click);
            // 
            // cbCenterClip
            // 
            this.cbCenterClip.AutoSize = true;
            this.cbCenterClip.Location = new System.Drawing.Point(17, 99);
            this.cbCenterClip.Name = "cbCenterClip";
            this.cbCenterClip.Size = new System.Drawing.Size(77, 17);
            this.cbCenterClip.TabIndex = 6;
            this.cbCenterClip.Text = "Center Clip";
            this.cbCenterClip.UseVisualStyleBackColor = true;
            // 
            // PMPClipPC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(264, 654);
            this.Controls.Add(this.cbCenterClip);
            this.Controls.Add(this.bSaveChanges);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bResetClipVolume);
            this.Controls.Add(this.upClipRadius);
            this.Controls.Add(this.bClipVolume);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PMPClipPC";
            this.Text = "PMPClipPC";
            ((System.ComponentModel.ISupportInitialize)(this.upClipRadius)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bClipVolume;
        private System.Windows.Forms.NumericUpDown upClipRadius;
        private System.Windows.Forms.Button bResetClipVolume;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bSaveChanges;
        private System.Windows.Forms.CheckBox cbCenterClip;
    }
}
