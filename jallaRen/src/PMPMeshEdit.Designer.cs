using System;
using System.Windows.Forms;
using PL;

namespace jallaRen
{
    partial class PMPMeshEdit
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
            this.bDecimate = new System.Windows.Forms.Button();
            this.bDeleteSelect = new System.Windows.Forms.Button();
            this.bClearSelection = new System.Windows.Forms.Button();
            this.checkBoxDisableTextureColor = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // bDecimate
            // 
            this.bDecimate.Location = new System.Drawing.Point(14, 104);
            this.bDecimate.Name = "bDecimate";
            this.bDecimate.Size = new System.Drawing.Size(148, 21);
            this.bDecimate.TabIndex = 8;
            this.bDecimate.Text = "Decimate Mesh";
            this.bDecimate.UseVisualStyleBackColor = true;
            this.bDecimate.Click += new System.EventHandler(this.bDecimate_Click);
            // 
            // bDeleteSelect
            // 
            this.bDeleteSelect.Location = new System.Drawing.Point(14, 45);
            this.bDeleteSelect.Name = "bDeleteSelect";
            this.bDeleteSelect.Size = new System.Drawing.Size(148, 20);
            this.bDeleteSelect.TabIndex = 36;
            this.bDeleteSelect.Text = "Delete Selected";
            this.bDeleteSelect.UseVisualStyleBackColor = true;
            this.bDeleteSelect.Click += new System.EventHandler(this.bDeleteSelect_Click);
            // 
            // bClearSelection
            // 
            this.bClearSelection.Location = new System.Drawing.Point(14, 11);
            this.bClearSelection.Name = "bClearSelection";
            this.bClearSelection.Size = new System.Drawing.Size(148, 29);
            this.bClearSelection.TabIndex = 38;
            this.bClearSelection.Text = "Clear Selection";
            this.bClearSelection.UseVisualStyleBackColor = true;
            this.bClearSelection.Click += new System.EventHandler(this.bClearSelection_Click);
            // 
            // checkBoxDisableTextureColor
            // 
            this.checkBoxDisableTextureColor.AutoSize = true;
            this.checkBoxDisableTextureColor.Location = new System.Drawing.Point(12, 150);
            this.checkBoxDisableTextureColor.Name = "checkBoxDisableTextureColor";
            this.checkBoxDisableTextureColor.Size = new System.Drawing.Size(147, 16);
            this.checkBoxDisableTextureColor.TabIndex = 39;
            this.checkBoxDisableTextureColor.Text = "Disable Texture Color";
            this.checkBoxDisableTextureColor.UseVisualStyleBackColor = true;
            this.checkBoxDisableTextureColor.CheckedChanged += new System.EventHandler(this.checkBoxDisableTextureColor_CheckedChanged);
            // 
            // PMPMeshEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(285, 483);
            this.Controls.Add(this.checkBoxDisableTextureColor);
            this.Controls.Add(this.bClearSelection);
            this.Controls.Add(this.bDeleteSelect);
            this.Controls.Add(this.bDecimate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PMPMeshEdit";
            this.Text = "PMPMeshEdit";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button bDecimate;
        private System.Windows.Forms.Button bDeleteSelect;
        private System.Windows.Forms.Button bClearSelection;
        private System.Windows.Forms.CheckBox checkBoxDisableTextureColor;
    }
}
