/*
 * Lets the user tune deviation colour bands on a mesh compared against the active part's bodies,
 * through four vertical sliders and four number fields that mirror each other. PMPOpen builds the
 * compare model from the part's visible bodies and sets default bands. Each slider move goes
 * through UpdateScrollColor and each field edit through ud_ValueChanged. Both convert between
 * fractions of the mesh's compare stats and deviation values, hold the inner band inside the outer
 * limits, pass the four limits to the mesh and redraw, while two bool flags stop each path from
 * triggering the other. SetAddin must run before PMPOpen, since PMPOpen reads mAddin at once.
 */
using PL;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace jallaRen
{
  /// <summary>
  /// Property page that colours the deviation between a scanned mesh and the bodies of the active
  /// part.
  /// </summary>
  public class PMPAnalyze : Form, PMPInterface
  {
    /// <summary>
    /// Set through SetAddin; gives access to the SolidWorks application, the user page and the
    /// body-to-triangle conversion.
    /// </summary>
    private SwAddin mAddin;
    /// <summary>
    /// The mesh fetched in PMPOpen; it holds the compare model, supplies the compare stats and
    /// receives the colour limits.
    /// </summary>
    private PLMesh mMesh;
    private IContainer components;
    private TrackBar tbInnerMax;
    private TrackBar tbInnerMin;
    private Label label1;
    private Label label2;
    private TrackBar tbMax;
    private TrackBar tbMin;
    private NumericUpDown udInnerMin;
    private NumericUpDown udInnerMax;
    private NumericUpDown udMax;
    private NumericUpDown udMin;
    /// <summary>
    /// Cleared by UpdateScrollColor while it writes the number fields, so ud_ValueChanged ignores
    /// those writes.
    /// </summary>
    private bool mUpdateTextValues = true;
    /// <summary>
    /// Cleared by ud_ValueChanged while it runs, so UpdateScrollColor returns without acting during
    /// that time.
    /// </summary>
    private bool mUpdateBarValues = true;

    public PMPAnalyze()
    {
      this.InitializeComponent();
    }

    public Form GetForm()
    {
      return this;
    }

    public void SetAddin(SwAddin aAddin)
    {
      this.mAddin = aAddin;
    }

    public void PMPOnNewSelection()
    {
    }

    public void PMPOpen()
    {
      // A null ActiveDoc casts to null and also fails this test, so having no open document closes
      // the page the same way as an assembly does.
      if (!((ModelDoc2) this.mAddin.SwApp.ActiveDoc is PartDoc))
      {
        MessageBox.Show("Assembly Bodies cannot be used for Deviation.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.mAddin.mUserPage.Close(false);
      }
      else
      {
        this.mMesh = this.mAddin.mUserPage.GetPMP_PartOnlyMesh();
        // A missing mesh or a point cloud cannot be compared, so the page closes.
        if (this.mMesh == null || this.mMesh.IsPointCloud())
        {
          this.mAddin.mUserPage.Close(false);
        }
        else
        {
          // Defaults: the inner band covers 10% and the outer limits the full range on each side.
          this.SetInnerMax(0.1f);
          this.SetInnerMin(0.1f);
          this.SetMax(1f);
          this.SetMin(1f);
          ModelDoc2 target = (ModelDoc2) this.mAddin.SwApp.ActiveDoc;
          PartDoc partDoc = (PartDoc) target;
          // true keeps only visible bodies.
          object[] bodies = (object[]) partDoc.GetBodies2((int) swBodyType_e.swAllBodies, true);
          if (bodies == null)
            return;
          List<GLPoint3> pointsGL = new List<GLPoint3>();
          List<GLFace> facesGL = new List<GLFace>();
          for (int index = 0; index < bodies.Length; ++index)
          {
            Body2 body = (Body2) bodies[index];
            // The same two lists go in for every body, so all visible bodies reach SetCompareModel
            // as one model.
            this.mAddin.AddBodyToPointFaces(body, ref pointsGL, ref facesGL);
          }
          // With no bodies or points the compare model is not set and no colours are drawn.
          if (pointsGL.Count == 0)
            return;
          this.mMesh.SetCompareModel(ref pointsGL, ref facesGL);
          // Runs after SetCompareModel so the stats come from the new comparison.
          this.UpdateScrollColor();
        }
      }
    }

    public void PMPCloseOk()
    {
      this.PMPClose();
    }

    public void PMPCloseCancel()
    {
      this.PMPClose();
    }

    /// <summary>
    /// Clears the deviation colours and redraws the view; OK and Cancel both end here.
    /// </summary>
    public void PMPClose()
    {
      if (this.mMesh != null)
        this.mMesh.ClearCompareModel();
      ((IModelDoc2) this.mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
    }

    /// <summary>
    /// Share of the slider's travel, from 0 to 1: a value of 10 out of 100 gives 0.1.
    /// </summary>
    private float GetInnerMax()
    {
      return (float) this.tbInnerMax.Value / (float) this.tbInnerMax.Maximum;
    }

    private float GetInnerMin()
    {
      // tbInnerMin and tbMin are inverted: the fraction is 1 - Value/Maximum, so with Maximum 100
      // a slider at 100 reads 0 and one at 25 reads 0.75.
      return 1f - (float) this.tbInnerMin.Value / (float) this.tbInnerMin.Maximum;
    }

    /// <summary>
    /// The cast truncates rather than rounds, so 0.257 gives 25, whereas SetInnerMin rounds. A
    /// fraction above 1 throws, as in SetInnerMin.
    /// </summary>
    private void SetInnerMax(float aValue)
    {
      this.tbInnerMax.Value = (int) ((double) this.tbInnerMax.Maximum * aValue);
    }

    private void SetInnerMin(float aValue)
    {
      // Inverse of GetInnerMin: SetInnerMin(0.1f) puts the slider at 90. The fraction must be
      // 0..1, since TrackBar.Value throws outside 0..Maximum.
      this.tbInnerMin.Value = (int) Math.Round(this.tbInnerMin.Maximum * (1.0 - aValue));
    }

    private float GetMax()
    {
      return (float) this.tbMax.Value / (float) this.tbMax.Maximum;
    }

    /// <summary>
    /// Inverted like GetInnerMin: tbMin at 0, as SetMin(1f) leaves it, reads 1, the full negative
    /// range.
    /// </summary>
    private float GetMin()
    {
      return 1f - (float) this.tbMin.Value / (float) this.tbMin.Maximum;
    }

    private void SetMax(float aValue)
    {
      this.tbMax.Value = (int) ((double) this.tbMax.Maximum * aValue);
    }

    private void SetMin(float aValue)
    {
      this.tbMin.Value = (int) Math.Round(this.tbMin.Maximum * (1.0 - aValue));
    }

    /// <summary>
    /// Shared Scroll handler of all four sliders; Scroll comes from user moves, so the Set methods'
    /// writes to Value do not re-enter here.
    /// </summary>
    private void tb_Scroll(object sender, EventArgs e)
    {
      this.UpdateScrollColor();
    }

    /// <summary>
    /// Slider path: reads the four fractions, clamps them, scales them by the compare stats into
    /// deviations, shows those in the fields, hands them to the mesh and redraws. Called from
    /// tb_Scroll, PMPOpen and CompareBodyMesh.
    /// </summary>
    private void UpdateScrollColor()
    {
      if (!this.mUpdateBarValues)
        return;
      // While false, ud_ValueChanged returns at once, so writing the number fields below does not
      // start a second round of clamping.
      this.mUpdateTextValues = false;
      float mostNegative = 0.0f;
      float mostPositive = 0.0f;
      this.mMesh.GetCompareStats(ref mostNegative, ref mostPositive);
      // After these checks the inner fraction never exceeds the outer one on either side, keeping
      // the tolerance band inside the limits.
      if (this.GetInnerMin() > this.GetMin())
        this.SetInnerMin(this.GetMin());
      if (this.GetInnerMax() > this.GetMax())
        this.SetInnerMax(this.GetMax());
      if (this.GetMin() < this.GetInnerMin())
        this.SetMin(this.GetInnerMin());
      if (this.GetMax() < this.GetInnerMax())
        this.SetMax(this.GetInnerMax());
      // Fractions become deviations. udInnerMin and udMin accept only -100000..0, udInnerMax and
      // udMax only 0..100000; a value outside that range throws.
      float innerMin = this.GetInnerMin() * mostNegative;
      float innerMax = this.GetInnerMax() * mostPositive;
      float min = this.GetMin() * mostNegative;
      float max = this.GetMax() * mostPositive;
      this.udInnerMax.Value = (Decimal) innerMax;
      this.udInnerMin.Value = (Decimal) innerMin;
      this.udMax.Value = (Decimal) max;
      this.udMin.Value = (Decimal) min;
      // The four limits go in the order inner min, inner max, outer min, outer max, the same order
      // ud_ValueChanged uses.
      this.mMesh.SetColorMinMax(innerMin, innerMax, min, max);
      this.mUpdateTextValues = true;
      ((IModelDoc2) this.mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
    }

    /// <summary>
    /// Field path: clamps the typed values to the compare stats and to each other, moves the
    /// sliders to match and passes the field values straight to the mesh. Any clamp that changes a
    /// field raises ValueChanged again, which runs this handler nested, since mUpdateTextValues
    /// stays true.
    /// </summary>
    private void ud_ValueChanged(object sender, EventArgs e)
    {
      if (!this.mUpdateTextValues)
        return;
      this.mUpdateBarValues = false;
      float mostNegative = 0.0f;
      float mostPositive = 0.0f;
      this.mMesh.GetCompareStats(ref mostNegative, ref mostPositive);
      // The fields are first held to the compare stats, then the inner band is held inside the
      // outer limits.
      if ((float) this.udInnerMin.Value < mostNegative)
        this.udInnerMin.Value = (Decimal) mostNegative;
      if ((float) this.udMin.Value < mostNegative)
        this.udMin.Value = (Decimal) mostNegative;
      if ((float) this.udInnerMax.Value > mostPositive)
        this.udInnerMax.Value = (Decimal) mostPositive;
      if ((float) this.udMax.Value > mostPositive)
        this.udMax.Value = (Decimal) mostPositive;
      // On the negative side, an inner min below the outer min lies farther from zero, so it is
      // pulled up to the outer min; inner -0.6 with outer -0.5 becomes -0.5.
      if (this.udInnerMin.Value < this.udMin.Value)
        this.udInnerMin.Value = this.udMin.Value;
      if (this.udInnerMax.Value > this.udMax.Value)
        this.udInnerMax.Value = this.udMax.Value;
      if (this.udMin.Value > this.udInnerMin.Value)
        this.udMin.Value = this.udInnerMin.Value;
      if (this.udMax.Value < this.udInnerMax.Value)
        this.udMax.Value = this.udInnerMax.Value;
      // A zero stat would divide by zero, so both sliders on that side go to 0 instead.
      if (mostNegative == 0.0f)
      {
        this.SetInnerMin(0.0f);
        this.SetMin(0.0f);
      }
      else
      {
        // A field of 0.5 against a stat of 2 gives 0.25, which sets tbMin to 75 and tbMax to 25.
        this.SetInnerMin((float) this.udInnerMin.Value / mostNegative);
        this.SetMin((float) this.udMin.Value / mostNegative);
      }
      if (mostPositive == 0.0f)
      {
        this.SetInnerMax(0.0f);
        this.SetMax(0.0f);
      }
      else
      {
        this.SetInnerMax((float) this.udInnerMax.Value / mostPositive);
        this.SetMax((float) this.udMax.Value / mostPositive);
      }
      // The fields, not the sliders, feed the mesh here, so the colours keep the typed two-decimal
      // values that the whole-number sliders cannot hold.
      this.mMesh.SetColorMinMax((float) this.udInnerMin.Value, (float) this.udInnerMax.Value, (float) this.udMin.Value, (float) this.udMax.Value);
      this.mUpdateBarValues = true;
      ((IModelDoc2) this.mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
    }

    /// <summary>
    /// Tessellates one body finely, turns its vertices and triangles into a compare model on the
    /// given mesh and refreshes the colours. Triangle corners are vertex indices into pointsTo, so
    /// pointsTo must hold every vertex in index order.
    /// </summary>
    public void CompareBodyMesh(PLMesh mesh, Body2 swBody)
    {
      Tessellation tessellation = (Tessellation) swBody.GetTessellation(null);
      // GetBodyBox returns two opposite corners as six numbers, x, y and z of each; their distance
      // scales the facet width below.
      double[] bodyBox = (double[]) swBody.GetBodyBox();
      MathPoint boxCorner1 = MathUtil.MPFromReal(bodyBox[0], bodyBox[1], bodyBox[2]);
      MathPoint boxCorner2 = MathUtil.MPFromReal(bodyBox[3], bodyBox[4], bodyBox[5]);
      float boxDiagonal = (float) ((MathVector) boxCorner1.Subtract(boxCorner2)).GetLength();
      // GetFaceFacets below needs the face-facet map.
      tessellation.NeedFaceFacetMap = true;
      tessellation.NeedVertexParams = false;
      tessellation.NeedVertexNormal = false;
      tessellation.ImprovedQuality = true;
      double surfacePlaneAngleTolerance = tessellation.SurfacePlaneAngleTolerance;
      double surfacePlaneTolerance = tessellation.SurfacePlaneTolerance;
      // A third of the default angle tolerance gives a denser mesh on curved faces.
      tessellation.SurfacePlaneAngleTolerance = surfacePlaneAngleTolerance / 3.0;
      tessellation.SurfacePlaneTolerance = surfacePlaneTolerance;
      // Facets are at most 0.75% of the bounding-box diagonal, so a 200 mm diagonal gives 1.5 mm
      // facets.
      tessellation.MaxFacetWidth = boxDiagonal * 0.0075;
      tessellation.Tessellate();
      int vertexCount = tessellation.GetVertexCount();
      int facetCount = tessellation.GetFacetCount();
      List<GLPoint3> pointsGL = new List<GLPoint3>();
      List<GLPoint3> pointsTo = new List<GLPoint3>();
      pointsTo.Capacity = vertexCount;
      for (int index = 0; index < vertexCount; ++index)
      {
        double[] vertexPoint = (double[]) tessellation.GetVertexPoint(index);
        pointsTo.Add(new GLPoint3(vertexPoint[0], vertexPoint[1], vertexPoint[2]));
      }
      List<GLFace> facesTo = new List<GLFace>();
      facesTo.Capacity = facetCount;
      Face2 face = (Face2) swBody.GetFirstFace();
      // Reused for every facet; GLFace receives the three ints as values each time.
      int[] corners = new int[3];
      while (face != null)
      {
        int[] faceFacets = (int[]) tessellation.GetFaceFacets(face);
        for (int facet = 0; facet < faceFacets.Length; ++facet)
        {
          int[] facetFins = (int[]) tessellation.GetFacetFins(faceFacets[facet]);
          // Each facet has three fins, and the first vertex of each fin is one triangle corner.
          for (int fin = 0; fin < 3; ++fin)
          {
            int[] finVertices = (int[]) tessellation.GetFinVertices(facetFins[fin]);
            double[] cornerPoint = (double[]) tessellation.GetVertexPoint(finVertices[0]);
            pointsGL.Add(new GLPoint3(cornerPoint[0], cornerPoint[1], cornerPoint[2]));
            corners[fin] = finVertices[0];
          }
          facesTo.Add(new GLFace(corners[0], corners[1], corners[2]));
        }
        face = (Face2) face.GetNextFace();
      }
      // When the body has no facets, the compare model is left unchanged.
      if (pointsGL.Count == 0)
        return;
      // Here the compare model is this one body alone, not all visible bodies as in PMPOpen, and
      // it goes to the mesh passed in.
      mesh.SetCompareModel(ref pointsTo, ref facesTo);
      this.UpdateScrollColor();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: tbInnerMin and tbMax start at 100, so before PMPOpen sets defaults the
    /// inner band reads 0 and the outer limits read the full range. Every slider shares tb_Scroll
    /// and every field shares ud_ValueChanged.
    /// </summary>
    private void InitializeComponent()
    {
      this.tbInnerMax = new TrackBar();
      this.tbInnerMin = new TrackBar();
      this.label1 = new Label();
      this.label2 = new Label();
      this.tbMax = new TrackBar();
      this.tbMin = new TrackBar();
      this.udInnerMin = new NumericUpDown();
      this.udInnerMax = new NumericUpDown();
      this.udMax = new NumericUpDown();
      this.udMin = new NumericUpDown();
      ((ISupportInitialize) this.tbInnerMax).BeginInit();
      ((ISupportInitialize) this.tbInnerMin).BeginInit();
      ((ISupportInitialize) this.tbMax).BeginInit();
      ((ISupportInitialize) this.tbMin).BeginInit();
      ((ISupportInitialize) this.udInnerMin).BeginInit();
      ((ISupportInitialize) this.udInnerMax).BeginInit();
      ((ISupportInitialize) this.udMax).BeginInit();
      ((ISupportInitialize) this.udMin).BeginInit();
      this.SuspendLayout();
      this.tbInnerMax.BackColor = System.Drawing.Color.ForestGreen;
      this.tbInnerMax.Location = new System.Drawing.Point(65, 45);
      this.tbInnerMax.Maximum = 100;
      this.tbInnerMax.Name = "tbInnerMax";
      this.tbInnerMax.Orientation = Orientation.Vertical;
      this.tbInnerMax.Size = new System.Drawing.Size(45, 135);
      this.tbInnerMax.TabIndex = 3;
      this.tbInnerMax.TickFrequency = 5;
      this.tbInnerMax.Scroll += new System.EventHandler(this.tb_Scroll);
      this.tbInnerMin.BackColor = System.Drawing.Color.ForestGreen;
      this.tbInnerMin.Location = new System.Drawing.Point(65, 186);
      this.tbInnerMin.Maximum = 100;
      this.tbInnerMin.Name = "tbInnerMin";
      this.tbInnerMin.Orientation = Orientation.Vertical;
      this.tbInnerMin.Size = new System.Drawing.Size(45, 135);
      this.tbInnerMin.TabIndex = 4;
      this.tbInnerMin.TickFrequency = 5;
      this.tbInnerMin.Value = 100;
      this.tbInnerMin.Scroll += new System.EventHandler(this.tb_Scroll);
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(59, 21);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(51, 13);
      this.label1.TabIndex = 13;
      this.label1.Text = "Maximum";
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(62, 329);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(48, 13);
      this.label2.TabIndex = 14;
      this.label2.Text = "Minimum";
      this.tbMax.BackColor = System.Drawing.Color.DarkRed;
      this.tbMax.Location = new System.Drawing.Point(116, 45);
      this.tbMax.Maximum = 100;
      this.tbMax.Name = "tbMax";
      this.tbMax.Orientation = Orientation.Vertical;
      this.tbMax.Size = new System.Drawing.Size(45, 135);
      this.tbMax.TabIndex = 15;
      this.tbMax.TickFrequency = 5;
      this.tbMax.TickStyle = TickStyle.TopLeft;
      this.tbMax.Value = 100;
      this.tbMax.Scroll += new System.EventHandler(this.tb_Scroll);
      this.tbMin.BackColor = System.Drawing.Color.DarkBlue;
      this.tbMin.Location = new System.Drawing.Point(116, 186);
      this.tbMin.Maximum = 100;
      this.tbMin.Name = "tbMin";
      this.tbMin.Orientation = Orientation.Vertical;
      this.tbMin.Size = new System.Drawing.Size(45, 135);
      this.tbMin.TabIndex = 16;
      this.tbMin.TickFrequency = 5;
      this.tbMin.TickStyle = TickStyle.TopLeft;
      this.tbMin.Scroll += new System.EventHandler(this.tb_Scroll);
      this.udInnerMin.DecimalPlaces = 2;
      this.udInnerMin.Location = new System.Drawing.Point(3, 186);
      this.udInnerMin.Maximum = new Decimal(new int[4]);
      this.udInnerMin.Minimum = new Decimal(new int[4]{ 100000, 0, 0, int.MinValue });
      this.udInnerMin.Name = "udInnerMin";
      this.udInnerMin.Size = new System.Drawing.Size(56, 20);
      this.udInnerMin.TabIndex = 20;
      this.udInnerMin.TextAlign = HorizontalAlignment.Right;
      this.udInnerMin.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
      this.udInnerMax.DecimalPlaces = 2;
      this.udInnerMax.Location = new System.Drawing.Point(3, 160);
      this.udInnerMax.Maximum = new Decimal(new int[4]{ 100000, 0, 0, 0 });
      this.udInnerMax.Name = "udInnerMax";
      this.udInnerMax.Size = new System.Drawing.Size(56, 20);
      this.udInnerMax.TabIndex = 21;
      this.udInnerMax.TextAlign = HorizontalAlignment.Right;
      this.udInnerMax.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
      this.udMax.DecimalPlaces = 2;
      this.udMax.Location = new System.Drawing.Point(116, 19);
      this.udMax.Maximum = new Decimal(new int[4]{ 100000, 0, 0, 0 });
      this.udMax.Name = "udMax";
      this.udMax.Size = new System.Drawing.Size(58, 20);
      this.udMax.TabIndex = 22;
      this.udMax.TextAlign = HorizontalAlignment.Right;
      this.udMax.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
      this.udMin.DecimalPlaces = 2;
      this.udMin.Location = new System.Drawing.Point(116, 327);
      this.udMin.Maximum = new Decimal(new int[4]);
      this.udMin.Minimum = new Decimal(new int[4]{ 100000, 0, 0, int.MinValue });
      this.udMin.Name = "udMin";
      this.udMin.Size = new System.Drawing.Size(58, 20);
      this.udMin.TabIndex = 23;
      this.udMin.TextAlign = HorizontalAlignment.Right;
      this.udMin.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
      this.ClientSize = new System.Drawing.Size(254, 559);
      this.Controls.Add(this.udMin);
      this.Controls.Add(this.udMax);
      this.Controls.Add(this.udInnerMax);
      this.Controls.Add(this.udInnerMin);
      this.Controls.Add(this.tbMin);
      this.Controls.Add(this.tbMax);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.tbInnerMin);
      this.Controls.Add(this.tbInnerMax);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = nameof (PMPAnalyze);
      this.Text = nameof (PMPAnalyze);
      ((ISupportInitialize) this.tbInnerMax).EndInit();
      ((ISupportInitialize) this.tbInnerMin).EndInit();
      ((ISupportInitialize) this.tbMax).EndInit();
      ((ISupportInitialize) this.tbMin).EndInit();
      ((ISupportInitialize) this.udInnerMin).EndInit();
      ((ISupportInitialize) this.udInnerMax).EndInit();
      ((ISupportInitialize) this.udMax).EndInit();
      ((ISupportInitialize) this.udMin).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
