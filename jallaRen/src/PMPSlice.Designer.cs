namespace jallaRen
{
    partial class PMPSlice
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
            this.components = new System.ComponentModel.Container();
            this.bClearSlice = new System.Windows.Forms.Button();
            this.cbDrawSlice = new System.Windows.Forms.ComboBox();
            this.cbSliceUsing = new System.Windows.Forms.ComboBox();
            this.cbMove = new System.Windows.Forms.CheckBox();
            this.bUpdateSelection = new System.Windows.Forms.Button();
            this.bStoreSlice = new System.Windows.Forms.Button();
            this.ConvertSlice = new System.Windows.Forms.Button();
            this.bMultiSlice = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pointCloudControl = new System.Windows.Forms.Panel();
            this.cbPointColor = new System.Windows.Forms.CheckBox();
            this.upPointSnap = new System.Windows.Forms.NumericUpDown();
            this.lblPointSnap = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pointCloudControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upPointSnap)).BeginInit();
            this.SuspendLayout();
            // 
            // bClearSlice
            // 
            this.bClearSlice.Location = new System.Drawing.Point(12, 157);
            this.bClearSlice.Name = "bClearSlice";
            this.bClearSlice.Size = new System.Drawing.Size(116, 23);
            this.bClearSlice.TabIndex = 5;
            this.bClearSlice.Text = "Clear Slices";
            this.bClearSlice.UseVisualStyleBackColor = true;
            this.bClearSlice.Click += new System.EventHandler(this.bClearSlice_Click);
            // 
            // cbDrawSlice
            // 
            this.cbDrawSlice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDrawSlice.FormattingEnabled = true;
            this.cbDrawSlice.Items.AddRange(new object[] {
            "Draw Single Side",
            "Opposite Side",
            "Both Sides",
            "Hide Mesh"});
            this.cbDrawSlice.Location = new System.Drawing.Point(12, 202);
            this.cbDrawSlice.Name = "cbDrawSlice";
            this.cbDrawSlice.Size = new System.Drawing.Size(116, 21);
            this.cbDrawSlice.TabIndex = 12;
            this.cbDrawSlice.SelectedIndexChanged += new System.EventHandler(this.cbDrawSlice_SelectedIndexChanged);
            // 
            // cbSliceUsing
            // 
            this.cbSliceUsing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSliceUsing.FormattingEnabled = true;
            this.cbSliceUsing.Items.AddRange(new object[] {
            "Slice with Plane",
            "Selected Face",
            "Section View",
            "Stored Slices"});
            this.cbSliceUsing.Location = new System.Drawing.Point(12, 12);
            this.cbSliceUsing.Name = "cbSliceUsing";
            this.cbSliceUsing.Size = new System.Drawing.Size(116, 21);
            this.cbSliceUsing.TabIndex = 15;
            this.cbSliceUsing.SelectedIndexChanged += new System.EventHandler(this.cbSliceUsing_SelectedIndexChanged);
            // 
            // cbMove
            // 
            this.cbMove.AutoSize = true;
            this.cbMove.Location = new System.Drawing.Point(12, 68);
            this.cbMove.Name = "cbMove";
            this.cbMove.Size = new System.Drawing.Size(79, 17);
            this.cbMove.TabIndex = 17;
            this.cbMove.Text = "Move Slice";
            this.cbMove.UseVisualStyleBackColor = true;
            this.cbMove.CheckedChanged += new System.EventHandler(this.cbMove_CheckedChanged);
            // 
            // bUpdateSelection
            // 
            this.bUpdateSelection.Image = global::jallaRen.Properties.Resources.UpdateSlice;
            this.bUpdateSelection.Location = new System.Drawing.Point(134, 11);
            this.bUpdateSelection.Name = "bUpdateSelection";
            this.bUpdateSelection.Size = new System.Drawing.Size(53, 51);
            this.bUpdateSelection.TabIndex = 18;
            this.toolTip1.SetToolTip(this.bUpdateSelection, "Updates the slice based on the latest selection");
            this.bUpdateSelection.UseVisualStyleBackColor = true;
            this.bUpdateSelection.Click += new System.EventHandler(this.bUpdateSelection_Click);
            // 
            // bStoreSlice
            // 
            this.bStoreSlice.Image = global::jallaRen.Properties.Resources.StoreSlice;
            this.bStoreSlice.Location = new System.Drawing.Point(12, 120);
            this.bStoreSlice.Name = "bStoreSlice";
            this.bStoreSlice.Size = new System.Drawing.Size(116, 31);
            this.bStoreSlice.TabIndex = 4;
            this.bStoreSlice.Text = "Store Slice";
            this.bStoreSlice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bStoreSlice.UseVisualStyleBackColor = true;
            this.bStoreSlice.Click += new System.EventHandler(this.bStoreSlice_Click);
            // 
            // ConvertSlice
            // 
            this.ConvertSlice.Location = new System.Drawing.Point(12, 364);
            this.ConvertSlice.Name = "ConvertSlice";
            this.ConvertSlice.Size = new System.Drawing.Size(116, 31);
            this.ConvertSlice.TabIndex = 2;
            this.ConvertSlice.Text = "Move To Sketch";
            this.ConvertSlice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ConvertSlice.UseVisualStyleBackColor = true;
            this.ConvertSlice.Click += new System.EventHandler(this.ConvertSlice_Click);
            // 
            // bMultiSlice
            // 
            this.bMultiSlice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bMultiSlice.Location = new System.Drawing.Point(12, 39);
            this.bMultiSlice.Name = "bMultiSlice";
            this.bMultiSlice.Size = new System.Drawing.Size(116, 23);
            this.bMultiSlice.TabIndex = 20;
            this.bMultiSlice.Text = "Multiple Slices";
            this.toolTip1.SetToolTip(this.bMultiSlice, "Create multiple slices.  Select an Reference Axis for Rotary Slices");
            this.bMultiSlice.UseVisualStyleBackColor = true;
            this.bMultiSlice.Click += new System.EventHandler(this.bMultiSlice_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 250;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Update";
            this.toolTip1.UseFading = false;
            // 
            // pointCloudControl
            // 
            this.pointCloudControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pointCloudControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pointCloudControl.Controls.Add(this.cbPointColor);
            this.pointCloudControl.Controls.Add(this.upPointSnap);
            this.pointCloudControl.Controls.Add(this.lblPointSnap);
            this.pointCloudControl.Location = new System.Drawing.Point(8, 264);
            this.pointCloudControl.Name = "pointCloudControl";
            this.pointCloudControl.Size = new System.Drawing.Size(187, 70);
            this.pointCloudControl.TabIndex = 29;
            // 
            // cbPointColor
            // 
            this.cbPointColor.AutoSize = true;
            this.cbPointColor.Location = new System.Drawing.Point(7, 37);
            this.cbPointColor.Name = "cbPointColor";
            this.cbPointColor.Size = new System.Drawing.Size(99, 17);
            this.cbPointColor.TabIndex = 31;
            this.cbPointColor.Text = "Use Point Color";
            this.cbPointColor.UseVisualStyleBackColor = true;
            this.cbPointColor.CheckedChanged += new System.EventHandler(this.cbPointColor_CheckedChanged);
            // 
            // upPointSnap
            // 
            this.upPointSnap.DecimalPlaces = 4;
            this.upPointSnap.Increment = new decimal(new int[] {
            2,
            0,
            0,
            262144});
            this.upPointSnap.Location = new System.Drawing.Point(103, 9);
            this.upPointSnap.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upPointSnap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.upPointSnap.Name = "upPointSnap";
            this.upPointSnap.Size = new System.Drawing.Size(61, 20);
            this.upPointSnap.TabIndex = 28;
            this.upPointSnap.Value = new decimal(new int[] {
            5,
            0,
            0,
            262144});
            this.upPointSnap.ValueChanged += new System.EventHandler(this.upPointSnap_ValueChanged);
            // 
            // lblPointSnap
            // 
            this.lblPointSnap.AutoSize = true;
            this.lblPointSnap.Location = new System.Drawing.Point(4, 11);
            this.lblPointSnap.Name = "lblPointSnap";
            this.lblPointSnap.Size = new System.Drawing.Size(93, 13);
            this.lblPointSnap.TabIndex = 27;
            this.lblPointSnap.Text = "Selection Width %";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 248);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Point Cloud";
            // 
            // PMPSlice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(199, 650);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pointCloudControl);
            this.Controls.Add(this.bMultiSlice);
            this.Controls.Add(this.cbSliceUsing);
            this.Controls.Add(this.bUpdateSelection);
            this.Controls.Add(this.bClearSlice);
            this.Controls.Add(this.cbMove);
            this.Controls.Add(this.bStoreSlice);
            this.Controls.Add(this.cbDrawSlice);
            this.Controls.Add(this.ConvertSlice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PMPSlice";
            this.Text = "Form1";
            this.pointCloudControl.ResumeLayout(false);
            this.pointCloudControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upPointSnap)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button ConvertSlice;
        private System.Windows.Forms.Button bStoreSlice;
        private System.Windows.Forms.Button bClearSlice;
        private System.Windows.Forms.ComboBox cbDrawSlice;
        private System.Windows.Forms.ComboBox cbSliceUsing;
        private System.Windows.Forms.CheckBox cbMove;
        private System.Windows.Forms.Button bUpdateSelection;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button bMultiSlice;
        private System.Windows.Forms.Panel pointCloudControl;
        private System.Windows.Forms.NumericUpDown upPointSnap;
        private System.Windows.Forms.Label lblPointSnap;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbPointColor;
    }
}
