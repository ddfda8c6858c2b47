/*
 * A modal dialog for the options of a mesh or point cloud import in a SolidWorks add-in.
 * ShowDialog(SwAddin) shows the active document's unit system and length unit, and fills the
 * controls from the add-in's stored settings in mSettings.mS. Then it shows the form. While the
 * form is open, the decimation combo and the custom-steps spinner keep the decimationSteps field
 * current. Ok_Click copies every control back into mSettings.mS before the form closes. Cancel
 * leaves them unchanged, except the filter mode that ShowDialog may already have cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

using PL;

using jallaRen;

namespace jallaRen.Forms
{
   public class FileImport : Form
   {
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Ok_Click reads and writes the settings through this field, so the form must be opened
      /// through ShowDialog(SwAddin), which assigns it.
      /// </summary>
      private SwAddin mAddin;

      private IModelDoc2 mModelDoc;

      private Label lUnitSystem;

      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label lUnitsLength;
      private System.Windows.Forms.ComboBox cbFileUnits;
      private System.Windows.Forms.CheckBox cbDoNotShow;
      private System.Windows.Forms.Button buttonFileImportOK;
      private System.Windows.Forms.CheckBox cbCenterOnImport;
      private System.Windows.Forms.CheckBox cbReorderOnImport;
      private System.Windows.Forms.CheckBox chkFilterPointCloud;
      private System.Windows.Forms.NumericUpDown nUpCustomScale;
      private System.Windows.Forms.Label lbCustomScale;
      private System.Windows.Forms.Button buttonFileImportCancel;
      private System.Windows.Forms.NumericUpDown decimationCustomSteps;
      private System.Windows.Forms.CheckBox checkBoxGenerateNormals;
      private System.Windows.Forms.GroupBox groupBox2;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.ComboBox comboBoxDecimationLevel;
      private System.Windows.Forms.Label labelCustomSteps;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.Label lbCustomScaleUnit;
      /// <summary>
      /// The point spacing saved to mUniformFilterSpacing on OK. The starting 3 matches the Low
      /// preset. Only the two decimation handlers change it.
      /// </summary>
      int decimationSteps = 3;

      public FileImport()
      {
         InitializeComponent();
      }
      /// <summary>
      /// Expects an active document in SolidWorks, since its extension is read without a check.
      /// </summary>
      public DialogResult ShowDialog( SwAddin addin )
      {
         string[] sUnitSystem = new string[]
         {
            "None",
            "GCS - Centimeter, gram, second",
            "MKS - Meter, kilogram, second",
            "IPS - Inch, pound, second",
            "Custom",
            "MMGS - Millimeter, gram, second"
         };
         string[] sUnitLength = new string[]
         {
            "Millimeter",
            "Centimeter",
            "Meter",
            "Inches",
            "Feet",
            "Feet Inches",
            "Angstrom",
            "Nanometer",
            "Micron",
            "Mil",
            "UIN"
         };

         IModelDoc2 model = (IModelDoc2)addin.SwApp.ActiveDoc;
         ModelDocExtension modExt = model.Extension;

         // GetUserPreferenceInteger returns a plain int, which is cast to the enum so it can be
         // range-checked against the name table below.
         swUnitSystem_e unitSystem = (swUnitSystem_e)(modExt.GetUserPreferenceInteger(
            (int)swUserPreferenceIntegerValue_e.swUnitSystem, 0));
         // The two name tables are indexed by the enum's numeric value, so their order must match
         // it; an out-of-range value leaves the designer text in place.
         if (unitSystem >= 0 &&
             unitSystem < (swUnitSystem_e)sUnitSystem.Length)
         {
            lUnitSystem.Text = sUnitSystem[(int)unitSystem];
         }

         swLengthUnit_e unitLength = (swLengthUnit_e)(modExt.GetUserPreferenceInteger(
             (int)swUserPreferenceIntegerValue_e.swUnitsLinear, 0));
         if (unitLength >= 0 &&
             unitLength < (swLengthUnit_e)sUnitLength.Length)
         {
            // For example, a stored value of 0 shows "Length Units: Millimeter".
            lUnitsLength.Text = "Length Units: " + sUnitLength[(int)unitLength];
         }
         // The level is restored from the stored spacing; any other count is shown as Custom
         // Steps. This fires the SelectedIndexChanged handler, which sets decimationSteps.
         int spacing = addin.mSettings.mS.mUniformFilterSpacing;
         // The lookup gives the combo index. For example, a spacing of 5 gives index 1 (Medium),
         // and a spacing of 7 gives -1, which selects Custom Steps with 7 in the spinner.
         int level = Array.IndexOf(new[] { 10, 5, 3 }, spacing);
         // The spinner is set before the combo so that selecting index 3 reads the restored count.
         // The spinner's range, minimum 2 and default maximum 100, would reject a stored spacing
         // outside it with an ArgumentOutOfRangeException.
         if (level < 0)
            decimationCustomSteps.Value = spacing;
         comboBoxDecimationLevel.SelectedIndex = level < 0 ? 3 : level;

         // These are assigned only after the controls above are filled; none of the handlers fired
         // so far reads them.
         mAddin = addin;
         mModelDoc = model;

         // Direct these to the user settings
         cbFileUnits.SelectedIndex = (int)mAddin.mSettings.mS.mMeshScale;
         // NumericUpDown rejects values outside its 0.001 to 10000 range, so the stored custom
         // scale must lie within it.
         nUpCustomScale.Value = (decimal)(mAddin.mSettings.mS.mCustomScaleValue);
         // The checked state of each box is copied as it is; Ok_Click writes each one back to the
         // same setting.
         cbCenterOnImport.Checked = mAddin.mSettings.mS.mCenterOnImport;
         cbReorderOnImport.Checked = mAddin.mSettings.mS.mReorderOnImport;
         // Checking this fires CheckedChanged, which enables the decimation level combo; the
         // designer leaves it disabled.
         chkFilterPointCloud.Checked = mAddin.mSettings.mS.mFilterPointCloud;
         cbDoNotShow.Checked = mAddin.mSettings.mS.mDefaultImportSettings;
         checkBoxGenerateNormals.Checked = mAddin.mSettings.mS.mDoNormalEstimation;
         // This writes to the settings before the dialog is shown, so it still holds if the user
         // cancels.
         if (!chkFilterPointCloud.Checked)
         {
            mAddin.mSettings.mS.mFilterMode = PL.FilterMode.None;
         }

         // The Ok and Cancel buttons carry their DialogResult, and Ok_Click runs before the dialog
         // closes, so the settings are written only on OK.
         return base.ShowDialog();
      }

      /// <summary>
      /// The combo's item order must match the PL.MeshScale values, because the index is cast
      /// straight to the enum.
      /// </summary>
      public PL.MeshScale GetMeshScale()
      {
         return (PL.MeshScale)cbFileUnits.SelectedIndex;
      }

      /// <summary>
      /// Runs on the OK button's Click, before the modal loop closes the form with DialogResult.OK,
      /// so the settings hold the new values by the time ShowDialog returns.
      /// </summary>
      private void Ok_Click(object sender, System.EventArgs e)
      {
         // The decimal from the spinner is narrowed to float. The value is kept even when the file
         // unit is not Custom Scale.
         mAddin.mSettings.mS.mCustomScaleValue = (float)nUpCustomScale.Value;
         mAddin.mSettings.mS.mMeshScale = (PL.MeshScale)cbFileUnits.SelectedIndex;
         mAddin.mSettings.mS.mCenterOnImport = cbCenterOnImport.Checked;
         mAddin.mSettings.mS.mReorderOnImport = cbReorderOnImport.Checked;
         mAddin.mSettings.mS.mDefaultImportSettings = cbDoNotShow.Checked;
         mAddin.mSettings.mS.mFilterPointCloud = chkFilterPointCloud.Checked;
         // The field is saved rather than the spinner, so a preset stores 10, 5 or 3 even if the
         // hidden spinner holds another count.
         mAddin.mSettings.mS.mUniformFilterSpacing = this.decimationSteps;
         mAddin.mSettings.mS.mDoNormalEstimation = checkBoxGenerateNormals.Checked;

         // The filter mode always follows the checkbox, overriding the mode the settings held
         // before.
         if (chkFilterPointCloud.Checked)
         {
            mAddin.mSettings.mS.mFilterMode = PL.FilterMode.Uniform;
         }
         else
         {
             mAddin.mSettings.mS.mFilterMode = PL.FilterMode.None;
         }
      }

      /// <summary>
      /// Also fires when ShowDialog restores the stored unit. The scale spinner and its labels
      /// appear only when the selected index casts to MeshScale.Custom, for example the last item,
      /// "Custom Scale".
      /// </summary>
      private void cbFileUnits_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          bool enable = GetMeshScale() == MeshScale.Custom;
          nUpCustomScale.Enabled = enable;
          nUpCustomScale.Visible = enable;
          lbCustomScale.Enabled = enable;
          lbCustomScale.Visible = enable;
          lbCustomScaleUnit.Enabled = enable;
          lbCustomScaleUnit.Visible = enable;
      }

      /// <summary>
      /// The button's DialogResult already ends the modal dialog. Close does the same, and no
      /// settings are written.
      /// </summary>
      private void buttonFileImportCancel_Click(object sender, EventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Only the combo is enabled or disabled here. Its level still feeds decimationSteps, which
      /// Ok_Click saves even while the box is unchecked.
      /// </summary>
      private void chkFilterPointCloud_CheckedChanged(object sender, EventArgs e)
      {
         comboBoxDecimationLevel.Enabled = chkFilterPointCloud.Checked;
      }

      /// <summary>
      /// An index outside 0 to 3, such as -1 when nothing is selected, hides nothing and leaves
      /// decimationSteps as it was.
      /// </summary>
      private void comboBoxDecimationLevel_SelectedIndexChanged(object sender, EventArgs e)
      {
         // The indices follow the item order High (10), Medium (5), Low (3), Custom Steps.
         if (comboBoxDecimationLevel.SelectedIndex == 0)  // high = 10
         {
            decimationCustomSteps.Visible = false;
            labelCustomSteps.Visible = false;
            decimationSteps = 10;
         }
         else if (comboBoxDecimationLevel.SelectedIndex == 1) // medium = 5
         {
            decimationCustomSteps.Visible = false;
            labelCustomSteps.Visible = false;
            decimationSteps = 5;
         }
         else if (comboBoxDecimationLevel.SelectedIndex == 2) // low = 3
         {
            decimationCustomSteps.Visible = false;
            labelCustomSteps.Visible = false;
            decimationSteps = 3;
         }
         else if (comboBoxDecimationLevel.SelectedIndex == 3) // custom
         {
            decimationCustomSteps.Visible = true;
            labelCustomSteps.Visible = true;
            // The spinner's current value becomes the spacing straight away. Later edits arrive
            // through decimationCustomSteps_ValueChanged.
            decimationSteps = decimal.ToInt32(decimationCustomSteps.Value);
         }
      }

      /// <summary>
      /// The user can change the spinner only while Custom Steps shows it. When ShowDialog restores
      /// a value it also fires this handler, before the combo handler sets the final count.
      /// </summary>
      private void decimationCustomSteps_ValueChanged(object sender, EventArgs e)
      {
         // The spinner has no decimal places and a minimum of 2, so this is a whole number of at
         // least 2.
         decimationSteps = decimal.ToInt32(decimationCustomSteps.Value);
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // Managed components are released only on an explicit Dispose; the base form is released
         // in both cases.
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.lUnitSystem = new System.Windows.Forms.Label();
          this.groupBox1 = new System.Windows.Forms.GroupBox();
          this.lUnitsLength = new System.Windows.Forms.Label();
          this.label2 = new System.Windows.Forms.Label();
          this.cbFileUnits = new System.Windows.Forms.ComboBox();
          this.cbDoNotShow = new System.Windows.Forms.CheckBox();
          this.buttonFileImportOK = new System.Windows.Forms.Button();
          this.cbCenterOnImport = new System.Windows.Forms.CheckBox();
          this.cbReorderOnImport = new System.Windows.Forms.CheckBox();
          this.chkFilterPointCloud = new System.Windows.Forms.CheckBox();
          this.nUpCustomScale = new System.Windows.Forms.NumericUpDown();
          this.lbCustomScale = new System.Windows.Forms.Label();
          this.buttonFileImportCancel = new System.Windows.Forms.Button();
          this.decimationCustomSteps = new System.Windows.Forms.NumericUpDown();
          this.checkBoxGenerateNormals = new System.Windows.Forms.CheckBox();
          this.groupBox2 = new System.Windows.Forms.GroupBox();
          this.labelCustomSteps = new System.Windows.Forms.Label();
          this.label5 = new System.Windows.Forms.Label();
          this.label6 = new System.Windows.Forms.Label();
          this.comboBoxDecimationLevel = new System.Windows.Forms.ComboBox();
          this.label4 = new System.Windows.Forms.Label();
          this.lbCustomScaleUnit = new System.Windows.Forms.Label();
          this.groupBox1.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.nUpCustomScale)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.decimationCustomSteps)).BeginInit();
          this.groupBox2.SuspendLayout();
          this.SuspendLayout();
          // 
          // lUnitSystem
          // 
          this.lUnitSystem.AutoSize = true;
          this.lUnitSystem.Location = new System.Drawing.Point(6, 26);
          this.lUnitSystem.Name = "lUnitSystem";
          this.lUnitSystem.Size = new System.Drawing.Size(63, 13);
          this.lUnitSystem.TabIndex = 0;
          this.lUnitSystem.Text = "Unit System";
          // 
          // groupBox1
          // 
          this.groupBox1.Controls.Add(this.lUnitsLength);
          this.groupBox1.Controls.Add(this.lUnitSystem);
          this.groupBox1.Location = new System.Drawing.Point(12, 12);
          this.groupBox1.Name = "groupBox1";
          this.groupBox1.Size = new System.Drawing.Size(248, 100);
          this.groupBox1.TabIndex = 1;
          this.groupBox1.TabStop = false;
          this.groupBox1.Text = "Solidworks Units";
          // 
          // lUnitsLength
          // 
          this.lUnitsLength.AutoSize = true;
          this.lUnitsLength.Location = new System.Drawing.Point(6, 48);
          this.lUnitsLength.Name = "lUnitsLength";
          this.lUnitsLength.Size = new System.Drawing.Size(62, 13);
          this.lUnitsLength.TabIndex = 1;
          this.lUnitsLength.Text = "Unit Length";
          // 
          // label2
          // 
          this.label2.AutoSize = true;
          this.label2.Location = new System.Drawing.Point(290, 15);
          this.label2.Name = "label2";
          this.label2.Size = new System.Drawing.Size(53, 13);
          this.label2.TabIndex = 0;
          this.label2.Text = "File Units ";
          // 
          // cbFileUnits
          // 
          this.cbFileUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.cbFileUnits.FormattingEnabled = true;
          this.cbFileUnits.Items.AddRange(new object[] {
            "in - inches",
            "ft - foot",
            "um - micrometer",
            "mm - millimeter",
            "cm - centimeter",
            "m  - meter",
            "km - kilometer",
            "Custom Scale"});
          this.cbFileUnits.Location = new System.Drawing.Point(368, 12);
          this.cbFileUnits.Name = "cbFileUnits";
          this.cbFileUnits.Size = new System.Drawing.Size(116, 21);
          this.cbFileUnits.TabIndex = 1;
          this.cbFileUnits.SelectedIndexChanged += new System.EventHandler(this.cbFileUnits_SelectedIndexChanged);
          // 
          // cbDoNotShow
          // 
          this.cbDoNotShow.AutoSize = true;
          this.cbDoNotShow.Location = new System.Drawing.Point(12, 118);
          this.cbDoNotShow.Name = "cbDoNotShow";
          this.cbDoNotShow.Size = new System.Drawing.Size(136, 17);
          this.cbDoNotShow.TabIndex = 3;
          this.cbDoNotShow.Text = "Do not prompt anymore";
          this.cbDoNotShow.UseVisualStyleBackColor = true;
          // 
          // buttonFileImportOK
          // 
          this.buttonFileImportOK.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.buttonFileImportOK.Location = new System.Drawing.Point(368, 283);
          this.buttonFileImportOK.Name = "buttonFileImportOK";
          this.buttonFileImportOK.Size = new System.Drawing.Size(69, 23);
          this.buttonFileImportOK.TabIndex = 4;
          this.buttonFileImportOK.Text = "Ok";
          this.buttonFileImportOK.UseVisualStyleBackColor = true;
          this.buttonFileImportOK.Click += new System.EventHandler(this.Ok_Click);
          // 
          // cbCenterOnImport
          // 
          this.cbCenterOnImport.AutoSize = true;
          this.cbCenterOnImport.Location = new System.Drawing.Point(279, 70);
          this.cbCenterOnImport.Name = "cbCenterOnImport";
          this.cbCenterOnImport.Size = new System.Drawing.Size(104, 17);
          this.cbCenterOnImport.TabIndex = 5;
          this.cbCenterOnImport.Text = "Center on Import";
          this.cbCenterOnImport.UseVisualStyleBackColor = true;
          // 
          // cbReorderOnImport
          // 
          this.cbReorderOnImport.AutoSize = true;
          this.cbReorderOnImport.Location = new System.Drawing.Point(279, 93);
          this.cbReorderOnImport.Name = "cbReorderOnImport";
          this.cbReorderOnImport.Size = new System.Drawing.Size(121, 17);
          this.cbReorderOnImport.TabIndex = 6;
          this.cbReorderOnImport.Text = "Top of Feature Tree";
          this.cbReorderOnImport.UseVisualStyleBackColor = true;
          // 
          // chkFilterPointCloud
          // 
          this.chkFilterPointCloud.AutoSize = true;
          this.chkFilterPointCloud.Location = new System.Drawing.Point(5, 22);
          this.chkFilterPointCloud.Name = "chkFilterPointCloud";
          this.chkFilterPointCloud.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.chkFilterPointCloud.Size = new System.Drawing.Size(133, 17);
          this.chkFilterPointCloud.TabIndex = 8;
          this.chkFilterPointCloud.Text = "PointCloud Decimation";
          this.chkFilterPointCloud.UseVisualStyleBackColor = true;
          this.chkFilterPointCloud.CheckedChanged += new System.EventHandler(this.chkFilterPointCloud_CheckedChanged);
          // 
          // nUpCustomScale
          // 
          this.nUpCustomScale.DecimalPlaces = 3;
          this.nUpCustomScale.Enabled = false;
          this.nUpCustomScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
          this.nUpCustomScale.Location = new System.Drawing.Point(368, 38);
          this.nUpCustomScale.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
          this.nUpCustomScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
          this.nUpCustomScale.Name = "nUpCustomScale";
          this.nUpCustomScale.Size = new System.Drawing.Size(116, 20);
          this.nUpCustomScale.TabIndex = 14;
          this.nUpCustomScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
          // 
          // lbCustomScale
          // 
          this.lbCustomScale.AutoSize = true;
          this.lbCustomScale.Enabled = false;
          this.lbCustomScale.Location = new System.Drawing.Point(290, 42);
          this.lbCustomScale.Name = "lbCustomScale";
          this.lbCustomScale.Size = new System.Drawing.Size(72, 13);
          this.lbCustomScale.TabIndex = 15;
          this.lbCustomScale.Text = "Custom Scale";
          // 
          // buttonFileImportCancel
          // 
          this.buttonFileImportCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.buttonFileImportCancel.Location = new System.Drawing.Point(443, 283);
          this.buttonFileImportCancel.Name = "buttonFileImportCancel";
          this.buttonFileImportCancel.Size = new System.Drawing.Size(69, 23);
          this.buttonFileImportCancel.TabIndex = 16;
          this.buttonFileImportCancel.Text = "Cancel";
          this.buttonFileImportCancel.UseVisualStyleBackColor = true;
          this.buttonFileImportCancel.Click += new System.EventHandler(this.buttonFileImportCancel_Click);
          // 
          // decimationCustomSteps
          // 
          this.decimationCustomSteps.Location = new System.Drawing.Point(119, 97);
          this.decimationCustomSteps.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
          this.decimationCustomSteps.Name = "decimationCustomSteps";
          this.decimationCustomSteps.Size = new System.Drawing.Size(96, 20);
          this.decimationCustomSteps.TabIndex = 17;
          this.decimationCustomSteps.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
          this.decimationCustomSteps.ValueChanged += new System.EventHandler(this.decimationCustomSteps_ValueChanged);
          // 
          // checkBoxGenerateNormals
          // 
          this.checkBoxGenerateNormals.AutoSize = true;
          this.checkBoxGenerateNormals.Location = new System.Drawing.Point(5, 124);
          this.checkBoxGenerateNormals.Name = "checkBoxGenerateNormals";
          this.checkBoxGenerateNormals.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.checkBoxGenerateNormals.Size = new System.Drawing.Size(111, 17);
          this.checkBoxGenerateNormals.TabIndex = 20;
          this.checkBoxGenerateNormals.Text = "Generate Normals";
          this.checkBoxGenerateNormals.UseVisualStyleBackColor = true;
          // 
          // groupBox2
          // 
          this.groupBox2.Controls.Add(this.labelCustomSteps);
          this.groupBox2.Controls.Add(this.label5);
          this.groupBox2.Controls.Add(this.label6);
          this.groupBox2.Controls.Add(this.comboBoxDecimationLevel);
          this.groupBox2.Controls.Add(this.chkFilterPointCloud);
          this.groupBox2.Controls.Add(this.checkBoxGenerateNormals);
          this.groupBox2.Controls.Add(this.decimationCustomSteps);
          this.groupBox2.Location = new System.Drawing.Point(269, 128);
          this.groupBox2.Name = "groupBox2";
          this.groupBox2.Size = new System.Drawing.Size(248, 149);
          this.groupBox2.TabIndex = 2;
          this.groupBox2.TabStop = false;
          this.groupBox2.Text = "Point Cloud Options";
          // 
          // labelCustomSteps
          // 
          this.labelCustomSteps.AutoSize = true;
          this.labelCustomSteps.Location = new System.Drawing.Point(24, 99);
          this.labelCustomSteps.Name = "labelCustomSteps";
          this.labelCustomSteps.Size = new System.Drawing.Size(72, 13);
          this.labelCustomSteps.TabIndex = 23;
          this.labelCustomSteps.Text = "Custom Steps";
          // 
          // label5
          // 
          this.label5.AutoSize = true;
          this.label5.Location = new System.Drawing.Point(24, 73);
          this.label5.Name = "label5";
          this.label5.Size = new System.Drawing.Size(89, 13);
          this.label5.TabIndex = 22;
          this.label5.Text = "Decimation Level";
          // 
          // label6
          // 
          this.label6.AutoSize = true;
          this.label6.Location = new System.Drawing.Point(16, 47);
          this.label6.Name = "label6";
          this.label6.Size = new System.Drawing.Size(150, 13);
          this.label6.TabIndex = 17;
          this.label6.Text = "* Pick a point from every steps";
          // 
          // comboBoxDecimationLevel
          // 
          this.comboBoxDecimationLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.comboBoxDecimationLevel.Enabled = false;
          this.comboBoxDecimationLevel.FormattingEnabled = true;
          this.comboBoxDecimationLevel.Items.AddRange(new object[] {
            "High (10)",
            "Medium (5)",
            "Low (3)",
            "Custom Steps"});
          this.comboBoxDecimationLevel.Location = new System.Drawing.Point(119, 70);
          this.comboBoxDecimationLevel.Name = "comboBoxDecimationLevel";
          this.comboBoxDecimationLevel.Size = new System.Drawing.Size(96, 21);
          this.comboBoxDecimationLevel.TabIndex = 17;
          this.comboBoxDecimationLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxDecimationLevel_SelectedIndexChanged);
          // 
          // label4
          // 
          this.label4.AutoSize = true;
          this.label4.Location = new System.Drawing.Point(29, 138);
          this.label4.Name = "label4";
          this.label4.Size = new System.Drawing.Size(142, 13);
          this.label4.TabIndex = 2;
          this.label4.Text = "* Go to Settings Tab to undo";
          // 
          // lbCustomScaleUnit
          // 
          this.lbCustomScaleUnit.AutoSize = true;
          this.lbCustomScaleUnit.Enabled = false;
          this.lbCustomScaleUnit.Location = new System.Drawing.Point(490, 42);
          this.lbCustomScaleUnit.Name = "lbCustomScaleUnit";
          this.lbCustomScaleUnit.Size = new System.Drawing.Size(33, 13);
          this.lbCustomScaleUnit.TabIndex = 17;
          this.lbCustomScaleUnit.Text = "meter";
          // 
          // FileImport
          // 
          this.AcceptButton = this.buttonFileImportOK;
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.ClientSize = new System.Drawing.Size(580, 373);
          this.ControlBox = false;
          this.Controls.Add(this.lbCustomScaleUnit);
          this.Controls.Add(this.label4);
          this.Controls.Add(this.groupBox2);
          this.Controls.Add(this.buttonFileImportCancel);
          this.Controls.Add(this.lbCustomScale);
          this.Controls.Add(this.nUpCustomScale);
          this.Controls.Add(this.cbReorderOnImport);
          this.Controls.Add(this.cbCenterOnImport);
          this.Controls.Add(this.cbFileUnits);
          this.Controls.Add(this.label2);
          this.Controls.Add(this.buttonFileImportOK);
          this.Controls.Add(this.cbDoNotShow);
          this.Controls.Add(this.groupBox1);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.MinimumSize = new System.Drawing.Size(534, 274);
          this.Name = "FileImport";
          this.ShowIcon = false;
          this.Text = "Mesh Import";
          this.groupBox1.ResumeLayout(false);
          this.groupBox1.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.nUpCustomScale)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.decimationCustomSteps)).EndInit();
          this.groupBox2.ResumeLayout(false);
          this.groupBox2.PerformLayout();
          this.ResumeLayout(false);
          this.PerformLayout();

      }
      #endregion
   }
}
