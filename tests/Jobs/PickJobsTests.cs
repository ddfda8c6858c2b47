/*
 * Tests the add-in's pick-driven commands: align, create entity, create plane and cross-section.
 * Each is fed clicks at model coordinates through Click or Pixel and button presses by control
 * name. Results are read back from the document: the mesh's bounding box, the new 3D sketches,
 * reference planes checked through their corner points, and the reference axis. The plane and
 * cross-section tests also require the host's EventErrors to be empty at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.Jobs
{
	/// <summary>
	/// Holds no class-wide Dialogs, so a test that expects a box opens its own.
	/// </summary>
	public class PickJobsTests : AddInTest
	{
		[Fact]
		public void AlignMapsMeshPicksOntoSolidPicksThenFineAlignmentClosesTheGap()
		{
			Import(".obj", Grid());   // x, y in -4.5 .. 4.5, z = 0
			// The body: the grid turned 90 degrees about z, moved by (-4, 5) and lifted 0.3 (one face, two triangles per cell).
			Func<double, double, double[]> at = (x, y) => new[] { -y - 4, x + 5, 0.3 };
			// Each grid cell becomes two triangles through at, so the body's vertices are the
			// grid's points turned and shifted: (x, y) goes to (-y - 4, x + 5, 0.3).
			var tris = new List<double>();
			// The bound 4.4 stops x at 3.5, so x + 1 reaches the last grid column at 4.5.
			for (double x = -4.5; x < 4.4; x++)
				for (double y = -4.5; y < 4.4; y++)
					tris.AddRange(new[] { at(x, y), at(x + 1, y), at(x + 1, y + 1), at(x, y), at(x + 1, y + 1), at(x, y + 1) }.SelectMany(p => p));
			((PartDoc)Doc).AddBody(tris.ToArray());

			addin.AlignMesh();
			Press("btnAssignMeshPoints");
			// Mesh corners (-4.5, -4.5), (-3.5, -4.5) and (-4.5, -3.5) map through at to (0.5,
			// 0.5), (0.5, 1.5) and (-0.5, 0.5), the solid picks below.
			Click(-4.5, -4.5); Click(-3.5, -4.5); Click(-4.5, -3.5);
			Press("btnAssignSolidPoints");
			Click(0.5, 0.5); Click(0.5, 1.5); Click(-0.5, 0.5);   // on the body's images of those points, 0.3 above the mesh (the stand-in's pick view sees only meshes)
			Press("btn3PointsAlignment");
			// In x and y the grid maps as at says: x' = -y - 4 spans -8.5..0.5 and y' = x + 5
			// spans 0.5..9.5. The solid picks land on the mesh at z 0, so max z stays 0 until fine
			// alignment.
			var b = Box();
			Assert.Equal(-8.5, b.p0.x, 3); Assert.Equal(0.5, b.p0.y, 3); Assert.Equal(0.5, b.p1.x, 3); Assert.Equal(9.5, b.p1.y, 3);
			Assert.Equal(0, b.p1.z, 3);

			// Fine alignment closes the 0.3 gap. The lowest z must end near 0.3, x must stay
			// within a tenth of -8.5, and the document must be flagged as having a modified mesh.
			Press("btnFineAlignment");
			app.ActivePage.Ok();
			b = Box();
			Assert.InRange(b.p0.z, 0.25, 0.35);
			Assert.Equal(-8.5, b.p0.x, 1);
			Assert.True(SwAddin.mDocumentManager.GetActiveDocument().mDocumentMeshModified);
		}

		[Fact]
		public void CreateEntityMakesPointsClosedLinesSplineAndTheCutCentre()
		{
			Import(".obj", "v 0 0 0\nv 4 0 0\nv 0 2 0\nf 1 2 3\n");   // centred: (-2,-1), (2,-1), (-2,1)
			// Picks the three mesh vertices in file order.
			Action pick3 = () => { Click(-2, -1); Click(2, -1); Click(-2, 1); };
			// Under Mono showing the page focuses its first radio button ("Selected Sketch"), whose handler shows "No Existing Sketch".
			using (var d = new Dialogs())
			{
				addin.CreatePoints();
				var type = (ComboBox)PageControl("cbEntityType");
				pick3();
				// Type 0 makes points from the three picks.
				Press("bCreate");
				// Type 1 makes lines. A single pick must be refused with a message; three picks
				// with close loop on then give three lines.
				type.SelectedIndex = 1;
				((CheckBox)PageControl("cbCloseLoop")).Checked = true;
				Click(-2, -1);
				Press("bCreate");
				Assert.Contains("Line Entity|More than 1 point required for a line", d.All);
				pick3();
				Press("bCreate");
				// Type 2 with the loop open makes one spline through three points.
				type.SelectedIndex = 2;
				((CheckBox)PageControl("cbCloseLoop")).Checked = false;
				pick3();
				Press("bCreate");
				// Type 3, with the Top Plane selected, is applied by OK rather than Create and
				// must leave one point.
				Doc.Select(Doc.FeatureByName("Top Plane"));
				type.SelectedIndex = 3;
				app.ActivePage.Ok();
			}

			// Empty 3D sketches are filtered out, leaving four in creation order: points, lines,
			// spline and centre.
			var sketches = Doc.Features.OfType<Sketch>().Where(s => s.Is3D() && s.Points.Count + s.Segments.Count > 0).ToList();
			Assert.Equal(4, sketches.Count);
			Assert.Equal(new[] { -2.0, 2, -2 }, sketches[0].Points.Select(p => p.X));
			Assert.Equal(3, sketches[1].Segments.OfType<SketchLine>().Count());   // two and the closing one
			Assert.Equal(3, ((SketchSpline)sketches[2].Segments.Single()).GetPointCount());
			// The Top Plane, y = 0, cuts the triangle from (-2, 0, 0) to (0, 0, 0), and the
			// expected point is that cut's midpoint (-1, 0, 0).
			var c = sketches[3].Points.Single();
			Assert.Equal(-1, c.X, 4); Assert.Equal(0, c.Y, 4); Assert.Equal(0, c.Z, 4);
		}

		/// <summary>Asserts the reference plane has the given normal (either sense; null: any) and passes through the points.</summary>
		private static void AssertPlane(Feature plane, double[] normal, params double[][] through)
		{
			// Fails at once unless the feature is a reference plane.
			Assert.Equal("RefPlane", plane.GetTypeName2());
			Func<double[], Vec3> v = p => new Vec3(p[0], p[1], p[2]);
			// Corner points 0, 1 and 3 are taken as adjacent corners, so the cross product of
			// their edges is the plane normal. The normal check compares |cos| of the angle with
			// 1, so either sense passes. Each through point's distance to the plane along n must
			// be 0 to three places.
			var c = ((object[])plane.GetSpecificFeature2().CornerPoints).Select(p => v((double[])((MathPoint)p).ArrayData)).ToArray();
			Vec3 n = Vec3.Cross(c[1] - c[0], c[3] - c[0]);
			if (normal != null) Assert.Equal(1, Math.Abs(Vec3.Dot(n, v(normal))) / Math.Sqrt(Vec3.Dot(n, n) * Vec3.Dot(v(normal), v(normal))), 4);
			foreach (var p in through)
				Assert.Equal(0, Vec3.Dot(v(p) - c[0], n) / n.Length, 3);
		}

		[Fact]
		public void CreatePlaneFromPicksSinglePickFacesOffsetPlaneAndSplinePoints()
		{
			// The regex copies each vertex's single-digit x into z, so after centring the mesh
			// lies on z = x, with normal along (-1, 0, 1).
			Import(".obj", Regex.Replace(Grid(), @"v (\d) (\d) 0", "v $1 $2 $1"));   // centred: z = x
			double[] meshNormal = { -1, 0, 1 };
			var splinePoints = new[] { new double[] { 0, 0, 1 }, new double[] { 1, 0, 1 }, new double[] { 2, 1, 1 } };
			var sketches = Doc.SketchManager;
			// A 3D sketch holding a spline through three points is made and closed first, to be
			// selected later.
			sketches.Insert3DSketch(true);
			var spline = sketches.CreateSpline2(splinePoints.SelectMany(p => p).ToArray(), true);
			sketches.Insert3DSketch(true);
			// count tracks the expected feature total: each create presses bCreate and checks that
			// exactly one feature was added.
			int planes = Doc.Features.Count, count = planes;
			Func<Feature> create = () => { Press("bCreate"); Assert.Equal(++count, Doc.Features.Count); return Doc.Features.Last(); };

			addin.CreatePlane();
			var type = (ComboBox)PageControl("cbSelectType");
			((CheckBox)PageControl("checkBoxDisableTextureColor")).Checked = true;
			// Three picks on the sloped mesh; the plane must contain the picked points lifted to z
			// = x, such as (2.5, -3.5, 2.5).
			Click(-3.5, -3.5); Click(2.5, -3.5); Click(-3.5, 3.5);
			AssertPlane(create(), meshNormal, new[] { -3.5, -3.5, -3.5 }, new[] { 2.5, -3.5, 2.5 });
			// Mode 1 builds a plane from the single face under one pick.
			type.SelectedIndex = 1;
			Assert.True(addin.Render.IsDisableTextureColor());   // a mode switch keeps the ticked box
			Click(1.5, 0.5);
			AssertPlane(create(), meshNormal, new[] { 1.5, 0.5, 1.5 });
			type.SelectedIndex = 2;
			// Brush along y = -2.5 + 1/3, through the centre of one triangle per cell.
			var (x0, y0) = Pixel(-2, -2.5 + 1 / 3.0);
			// A stroke of 450 px in steps of 5, starting at x = -2, brushes a row of faces; the
			// fitted plane must keep the mesh normal and pass through the origin.
			var mouse = Doc.ActiveView.Mouse;
			mouse.Press(x0, y0);
			for (int x = x0; x <= x0 + 450; x += 5) mouse.Move(x, y0);
			mouse.Release(x0 + 450, y0);
			AssertPlane(create(), meshNormal, new[] { 0.0, 0, 0 });
			// Mode 4 offsets the selected Top Plane by 2, giving y = 2 with normal (0, 1, 0).
			type.SelectedIndex = 4;
			Doc.Select(Doc.FeatureByName("Top Plane"));
			((NumericUpDown)PageControl("Offset")).Value = 2;
			AssertPlane(create(), new double[] { 0, 1, 0 }, new[] { 0.0, 2, 0 });
			// Mode 3 on the spline adds three planes in one press, one through each spline point,
			// so it bypasses create and its one-feature check.
			type.SelectedIndex = 3;
			Doc.Select(spline);
			Press("bCreate");
			app.ActivePage.Ok();

			// Seven in all: four from create and three from the spline, the last three being the
			// spline planes, checked with any normal.
			Assert.Equal(planes + 7, Doc.Features.Count);
			for (int i = 0; i < 3; i++)
				AssertPlane(Doc.Features[planes + 4 + i], null, splinePoints[i]);
			Assert.Empty(app.EventErrors);
		}

		[Fact]
		public void CrossSectionEntityGivesCentrePlaneAxisAndPointsFromTwoWalls()
		{
			// A square tube along z: walls x = -2, 2 and y = -2, 2 (16 ring points), z 0 .. 4 in steps of 1 (centred: -2 .. 2).
			var obj = new StringBuilder();
			// The first corner is repeated at the end, so corner[k / 4 + 1] exists for every k up
			// to 15.
			int[,] corner = { { -2, -2 }, { 2, -2 }, { 2, 2 }, { -2, 2 }, { -2, -2 } };
			// Each ring has 16 points, four per side. Point k lies k % 4 quarters of the way from
			// corner k / 4 to the next, using integer division; for example k = 5 gives (2, -2 + 4
			// * 1 / 4) = (2, -1).
			for (int z = 0; z <= 4; z++)
				for (int k = 0; k < 16; k++)
					obj.Append("v " + (corner[k / 4, 0] + (corner[k / 4 + 1, 0] - corner[k / 4, 0]) * (k % 4) / 4) + " " + (corner[k / 4, 1] + (corner[k / 4 + 1, 1] - corner[k / 4, 1]) * (k % 4) / 4) + " " + z + "\n");
			// Each quad joins points k and k + 1 (wrapping at 16) on ring z to the same two on
			// ring z + 1, whose indices are 16 higher; OBJ indices start at 1.
			for (int z = 0; z < 4; z++)
				for (int k = 0; k < 16; k++)
					obj.Append("f " + (16 * z + k + 1) + " " + (16 * z + (k + 1) % 16 + 1) + " " + (16 * z + (k + 1) % 16 + 17) + " " + (16 * z + k + 17) + "\n");
			Import(".obj", obj.ToString());
			// Brushes straight down the screen, 750 px in steps of 5, from the pixel of (x, 1.5).
			Action<double> brushWall = x =>   // along the wall x seen edge-on, y from -1.5 to 1.5
			{
				var (px, py) = Pixel(x, 1.5);
				var mouse = Doc.ActiveView.Mouse;
				mouse.Press(px, py);
				for (int y = py; y <= py + 750; y += 5) mouse.Move(px, y);
				mouse.Release(px, py + 750);
			};

			addin.CrossSectionEntity();
			// For each wall, the first press starts the plane and the second ends it, with the
			// brush stroke in between.
			Press("btnCreateFirstPlane"); brushWall(-2); Press("btnCreateFirstPlane");
			Press("btnCreateSecondPlane"); brushWall(2); Press("btnCreateSecondPlane");
			Press("btnCreatePlaneCenter"); Click(0, -2);   // the top vertex there: (0, -2, 2)
			// n marks where the generated features start; the centre plane is the first of them.
			int n = Doc.Features.Count;
			Press("btnGeneratePlane");
			Press("btnGenerateCenterAxis");
			Press("btnGenerateCenterPoints");
			app.ActivePage.Ok();

			// Walls at x = -2 and x = 2 give the centre plane x = 0, through the picked vertex and
			// the origin.
			AssertPlane(Doc.Features[n], new double[] { 1, 0, 0 }, new[] { 0.0, -2, 2 }, new[] { 0.0, 0, 0 });
			var axis = Doc.Features.Single(f => f.GetTypeName2() == "RefAxis");
			// The centre axis and the two centre points must both run from (-2, 0, 0) to (2, 0,
			// 0), rounded to three places.
			Assert.Equal(new double[] { -2, 0, 0, 2, 0, 0 }, ((double[])axis.GetSpecificFeature2().GetRefAxisParams()).Select(v => Math.Round(v, 3)));
			var points = Doc.Features.OfType<Sketch>().Last().Points;
			Assert.Equal(new double[] { -2, 0, 0, 2, 0, 0 }, points.SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(v => Math.Round(v, 3)));
			Assert.Empty(app.EventErrors);
		}
	}
}
