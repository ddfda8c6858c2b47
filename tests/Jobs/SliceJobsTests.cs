/*
 * Tests the slice commands on meshes imported in metres: slicing with the Top Plane, storing and
 * multi-slicing, converting the slice to 3D or 2D sketches, snapping a point onto it, fitting an
 * arc to it and projecting a point onto a surface. Shared helpers set the import unit, select the
 * Top Plane and open the slice page. A short-lived Dialogs captures any message box text, which
 * most steps require to be empty. Cube results are checked against the cut's corners (±0.5, ±0.5).
 */
using System;
using System.Linq;
using System.Windows.Forms;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.Jobs
{
	/// <summary>Jobs 14-18: slice, convert slice, snap, fit, project. Meshes are imported in metres.</summary>
	public class SliceJobsTests : AddInTest
	{
		/// <summary>
		/// A unit cube centred on the origin, with eight vertices and six quad faces. The plane y =
		/// 0 cuts it in the square with corners (±0.5, 0, ±0.5).
		/// </summary>
		const string Cube = "v -.5 -.5 -.5\nv .5 -.5 -.5\nv .5 .5 -.5\nv -.5 .5 -.5\nv -.5 -.5 .5\nv .5 -.5 .5\nv .5 .5 .5\nv -.5 .5 .5\n" +
			"f 1 4 3 2\nf 5 6 7 8\nf 1 2 6 5\nf 3 4 8 7\nf 2 3 7 6\nf 1 5 8 4\n";

		/// <summary>A cylinder of radius 0.5 and height 1 round the Y axis, 64 sides, no caps.</summary>
		static string Cylinder()
		{
			var s = new System.Text.StringBuilder();
			for (int i = 0; i < 64; i++)
			{
				// An angle step of π/32 gives 64 points round the circle. Each adds a bottom
				// vertex at OBJ index 2i + 1 and a top one at 2i + 2.
				double a = i * Math.PI / 32, x = 0.5 * Math.Cos(a), z = 0.5 * Math.Sin(a);
				s.Append(FormattableString.Invariant($"v {x} -0.5 {z}\nv {x} 0.5 {z}\n"));
			}
			for (int i = 0; i < 64; i++)
			{
				// j wraps to 0, so the last quad closes the ring.
				int j = (i + 1) % 64;
				s.Append($"f {2 * i + 1} {2 * j + 1} {2 * j + 2} {2 * i + 2}\n");
			}
			return s.ToString();
		}

		void ImportMeters(string obj)
		{
			// The unit is set before the import so coordinates are read as metres; the selection
			// is cleared afterwards, so a later Select starts from nothing.
			addin.mSettings.mS.mMeshScale = MeshScale.Meter;
			Assert.NotNull(Import(".obj", obj));
			Doc.ClearSelection2(true);
		}

		Feature TopPlane => Doc.FeatureByName("Top Plane");

		/// <summary>Runs a step that may show a message box; gives what was shown.</summary>
		static string Boxes(Action step)
		{
			// The Dialogs is disposed as soon as the step returns, so only boxes shown during that
			// step are captured.
			using (var d = new Dialogs()) { step(); return d.All; }
		}

		/// <summary>Top Plane selected, Slice pressed: the page opens with the preview on.</summary>
		void SliceTopPlane()
		{
			Doc.Select(TopPlane);
			Assert.Equal("", Boxes(addin.Slice));
			Assert.True(addin.Render.IsPreview());
		}

		/// <summary>The stand-in core's state behind the add-in's render (its picking callback targets that render).</summary>
		RenderData RenderState() => Handles.All().OfType<RenderData>().Single(r => r.Picking.Target == addin.Render);

		/// <summary>True when every end lies on a corner of the cut square (|a| = |b| = 0.5).</summary>
		static bool OnCorners(double a0, double b0, double a1, double b1) =>
			new[] { a0, b0, a1, b1 }.All(v => Math.Abs(Math.Abs(v) - 0.5) < 1e-4);

		/// <summary>
		/// The start and end points of each sketch line, for coordinate checks.
		/// </summary>
		static (SketchPoint a, SketchPoint b)[] Ends(Sketch s) =>
			s.Segments.Cast<SketchLine>().Select(l => ((SketchPoint)l.GetStartPoint2(), (SketchPoint)l.GetEndPoint2())).ToArray();

		SketchPoint PointIn3DSketch(double x, double y, double z)
		{
			Doc.ClearSelection2(true);
			// Opens a 3D sketch, adds one point and leaves it selected on its own for the snap and
			// project commands that follow.
			Doc.SketchManager.Insert3DSketch(true);
			SketchPoint p = Doc.SketchManager.CreatePoint(x, y, z);
			Doc.Select(p);
			return p;
		}

		[Fact]
		public void SliceStoresAndMultiSlicesThenSliceAgainHides()
		{
			ImportMeters(Cube);
			SliceTopPlane();
			var plane = new GLPlane();
			// The preview plane is read back and sliced directly. The cube gives four edges, all
			// in y = 0, with their ends on the square's corners.
			Assert.True(addin.Render.PlaneFromPreview(ref plane));
			var segs = addin.Render.SliceSegments(plane);
			Assert.Equal(4, segs.Count);
			Assert.All(segs, s => Assert.True(OnCorners(s.p0.x, s.p0.z, s.p1.x, s.p1.z) && Math.Abs(s.p0.y) < 1e-6 && Math.Abs(s.p1.y) < 1e-6));

			Press("bStoreSlice");
			// The multi-slice form asks for 3 slices 0.2 apart, and Act clicks its OK.
			using (new Dialogs { Act = f => { ((NumericUpDown)f.Controls.Find("udNumSlices", true)[0]).Value = 3; ((NumericUpDown)f.Controls.Find("udDistance", true)[0]).Value = 0.2m; ((Button)f.Controls["Ok"]).PerformClick(); return true; } })
				Press("bMultiSlice");
			RenderData r = RenderState();
			Assert.True(r.Preview);
			// The stored slice is kept as 4 segments, while the three preview planes draw segments
			// at three distinct heights.
			Assert.Equal(4, r.MemorySegs.Count);
			Assert.Equal(3, r.PreviewPlanes.Count);
			Assert.Equal(3, r.RenderSegs.Select(s => Math.Round(s.a.y, 4)).Distinct().Count());
			app.ActivePage.Ok();

			// Running Slice again with the page closed turns the preview off and leaves no page
			// open.
			Boxes(addin.Slice);
			Assert.False(addin.Render.IsPreview());
			Assert.Empty(app.EventErrors);
			Assert.False(addin.mUserPage.PMPIsOpen());
		}

		[Fact]
		public void ConvertWritesA3DSketchThenA2DSketchOnItsPlane()
		{
			ImportMeters(Cube);
			SliceTopPlane();
			Press("ConvertSlice");
			((CheckBox)PageControl("CB3DSketch")).Checked = true;
			// With the 3D box ticked, OK writes one 3D sketch of the four cut edges.
			Assert.Equal("", Boxes(app.ActivePage.Ok));
			Sketch s3 = Doc.Features.OfType<Sketch>().Single();
			Assert.True(s3.Is3D());
			Assert.Equal(4, s3.Segments.Count);
			Assert.All(Ends(s3), e => Assert.True(OnCorners(e.a.X, e.a.Z, e.b.X, e.b.Z) && Math.Abs(e.a.Y) < 1e-6));

			// A 2D sketch opened on the Top Plane beforehand receives the edges in its own
			// coordinates, where the cut lies in x and y with z 0; the sketch is closed
			// afterwards.
			Doc.Select(TopPlane);
			Doc.SketchManager.InsertSketch(true);
			Sketch s2 = Doc.SketchManager.ActiveSketch;
			Assert.Equal("", Boxes(addin.Slice));
			Press("ConvertSlice");
			((CheckBox)PageControl("CB3DSketch")).Checked = false;
			Assert.Equal("", Boxes(app.ActivePage.Ok));
			Assert.Equal(4, s2.Segments.Count);
			Assert.All(Ends(s2), e => Assert.True(OnCorners(e.a.X, e.a.Y, e.b.X, e.b.Y) && e.a.Z == 0 && e.b.Z == 0));
			Assert.Null(Doc.SketchManager.ActiveSketch);

			// 2D with no sketch open and nothing selected to open one on
			SliceTopPlane();
			Press("ConvertSlice");
			((CheckBox)PageControl("CB3DSketch")).Checked = false;
			// With no sketch open and no plane selected, the convert refuses with a message and
			// adds no third sketch.
			Doc.ClearSelection2(true);
			Assert.Contains("No Plane or Sketch Selected", Boxes(app.ActivePage.Ok));
			Assert.Equal(2, Doc.Features.OfType<Sketch>().Count());
		}

		[Fact]
		public void SnapMovesAPointOntoTheSliceOrSaysNothingIsNear()
		{
			ImportMeters(Cube);
			SliceTopPlane();
			app.ActivePage.Ok();
			// A point 1 mm off the cut on the x = 0.5 edge snaps to y = 0 and keeps x and z.
			SketchPoint p = PointIn3DSketch(0.5, 0.001, 0.1);
			Assert.Equal("", Boxes(addin.SnapPoint));
			Assert.Equal(0.5, p.X, 4);
			Assert.Equal(0, p.Y, 6);
			Assert.Equal(0.1, p.Z, 4);

			// At the centre and 0.3 off the plane nothing is near enough, so the message is shown
			// and the point stays where it is.
			p.SetCoords(0, 0.3, 0);
			Assert.Contains("No suitable entity found for moving", Boxes(addin.SnapPoint));
			Assert.Equal(0.3, p.Y, 6);
		}

		[Fact]
		public void FitGivesTheCylindersCut()
		{
			ImportMeters(Cylinder());
			SliceTopPlane();
			app.ActivePage.Ok();
			Doc.Select(TopPlane);
			Doc.SketchManager.InsertSketch(true);
			// A rough arc centred at (0.03, -0.02) with radius 0.45 must be fitted to the
			// cylinder's cut, giving radius 0.5 about the origin.
			SketchArc c = Doc.SketchManager.AddArc(new[] { 0.03, -0.02, 0 }, new[] { 0.48, -0.02, 0 }, new[] { 0.48, -0.02, 0 }, 1);
			Doc.ClearSelection2(true);
			Doc.Select(c);
			Assert.Equal("", Boxes(addin.FitSketch));
			Assert.Equal(0.5, c.GetRadius(), 2);
			Assert.Equal(0, ((SketchPoint)c.GetCenterPoint2()).X, 3);
			Assert.Equal(0, ((SketchPoint)c.GetCenterPoint2()).Y, 3);
		}

		[Fact]
		public void ProjectPutsAPointOnTheSurface()
		{
			// The grid imported in metres lies in z = 0 after centring, so projecting must move
			// the point from z 0.5 to 0 while keeping x and y.
			ImportMeters(Grid());
			SketchPoint p = PointIn3DSketch(1.2, -0.7, 0.5);
			Assert.Equal("", Boxes(addin.ProjectPoints));
			Assert.Equal(1.2, p.X, 4);
			Assert.Equal(-0.7, p.Y, 4);
			Assert.Equal(0, p.Z, 6);
		}
	}
}
