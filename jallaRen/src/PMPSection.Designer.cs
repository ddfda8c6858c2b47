namespace jallaRen
{
    partial class PMPSection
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PMPSection));
            this.ForConstruction = new System.Windows.Forms.CheckBox();
            this.CB3DSketch = new System.Windows.Forms.CheckBox();
            this.bWarning = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ForConstruction
            // 
            this.ForConstruction.AutoSize = true;
            this.ForConstruction.Location = new System.Drawing.Point(12, 35);
            this.ForConstruction.Name = "ForConstruction";
            this.ForConstruction.Size = new System.Drawing.Size(103, 17);
            this.ForConstruction.TabIndex = 2;
            this.ForConstruction.Text = "For Construction";
            this.ForConstruction.UseVisualStyleBackColor = true;
            // 
            // CB3DSketch
            // 
            this.CB3DSketch.AutoSize = true;
            this.CB3DSketch.Location = new System.Drawing.Point(12, 12);
            this.CB3DSketch.Name = "CB3DSketch";
            this.CB3DSketch.Size = new System.Drawing.Size(77, 17);
            this.CB3DSketch.TabIndex = 3;
            this.CB3DSketch.Text = "3D Sketch";
            this.CB3DSketch.UseVisualStyleBackColor = true;
            // 
            // bWarning
            // 
            this.bWarning.Location = new System.Drawing.Point(12, 71);
            this.bWarning.Name = "bWarning";
            this.bWarning.Size = new System.Drawing.Size(29, 24);
            this.bWarning.TabIndex = 5;
            this.bWarning.Text = "?";
            this.toolTip1.SetToolTip(this.bWarning, ((string)(resources.GetObject("bWarning.ToolTip"))));
            this.bWarning.UseVisualStyleBackColor = true;
            this.bWarning.Click += new System.EventHandler(this.bWarning_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.toolTip1.ToolTipTitle = "Sectioning";
            this.toolTip1.UseFading = false;
            // 
            // PMPSection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(198, 386);
            this.Controls.Add(this.bWarning);
            this.Controls.Add(this.ForConstruction);
            this.Controls.Add(this.CB3DSketch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PMPSection";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();
		}

        #endregion
        private System.Windows.Forms.CheckBox ForConstruction;
        private System.Windows.Forms.CheckBox CB3DSketch;
        private System.Windows.Forms.Button bWarning;
        private System.Windows.Forms.ToolTip toolTip1;
	}
}
