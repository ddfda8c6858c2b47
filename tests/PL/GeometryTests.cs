/*
 * Drives PLRender end to end on small generated geometry: a unit cube, a 24-sided open cylinder
 * and a 3 x 3 x 3 point grid. Each shape is written to a temporary file, imported through PLMesh
 * and added to a renderer. The tests check picking in several select modes, planes built from
 * picks, faces and previews, slicing, circle fitting, projection, sphere and box clipping, and
 * three-point and ICP alignment. Each result is compared with numbers worked out by hand. Every
 * test builds its own renderer in a using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PL;
using Xunit;

namespace Tests.PL
{
	public class GeometryTests
	{
		/// <summary>
		/// Eight corners at 0/1 and twelve triangles, two per face. OBJ indices are 1-based, so
		/// vertex 1 is (0,0,0) and vertex 8 is (1,1,1).
		/// </summary>
		const string Cube = "v 0 0 0\nv 1 0 0\nv 0 1 0\nv 1 1 0\nv 0 0 1\nv 1 0 1\nv 0 1 1\nv 1 1 1\n" +
			"f 1 3 2\nf 2 3 4\nf 5 6 8\nf 5 8 7\nf 1 2 6\nf 1 6 5\nf 3 7 4\nf 4 7 8\nf 1 5 3\nf 3 5 7\nf 2 4 6\nf 4 8 6\n";

		/// <summary>
		/// A GUID in the file name keeps concurrent runs apart. The file is deleted before the mesh
		/// is used, so everything must already be read by ImportMesh.
		/// </summary>
		static PLMesh Load(PLRender render, string text, string ext)
		{
			string file = Path.Combine(Path.GetTempPath(), "geo" + Guid.NewGuid().ToString("N") + ext);
			File.WriteAllText(file, text);
			var mesh = new PLMesh();
			Assert.True(mesh.ImportMesh("doc", file, 1.0f, false, false, 0, false));
			File.Delete(file);
			Assert.True(render.AddMesh(mesh));
			return mesh;
		}

		/// <summary>
		/// Writes bare x y z lines. For i = 0..26 the point is x = i % 3, y = (i / 3) % 3, z = i /
		/// 9, so i = 14 gives (2, 1, 1). Loaded as .asc it becomes a 27-point cloud.
		/// </summary>
		static string Grid()
		{
			var s = "";
			for (int i = 0; i < 27; i++) s += $"{i % 3} {i / 3 % 3} {i / 9}\n";
			return s;
		}

		/// <summary>
		/// A pick is a press and a release at the same pixel, both with third argument 1.
		/// </summary>
		static void Click(PLRender r, int x, int y) { r.MouseDown(x, y, 1); r.MouseUp(x, y, 1); }

		static float Dist(GLPoint3 a, GLPoint3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		[Fact]
		public void PicksByPixelAndBuildsPlanes()
		{
			using (var r = new PLRender())
			{
				var mesh = Load(r, Cube, ".obj");
				var counts = new List<int>();
				r.SetPickingHandler(i => counts.Add(i));
				r.SetSelectMode(SelectMode.Point);
				// The cube's X/Y box fills the 1000 px view: (0, 1) is pixel (0, 0); the top vertex wins the tie.
				Click(r, 4, 3);
				Click(r, 600, 500);                     // nothing within 10 px
				// By the mapping above, (998, 2) lies near world (1, 1). Pixel y runs opposite to
				// world y.
				Click(r, 998, 2);
				Click(r, 1000, 1000);
				List<GLPoint3> picks = null;
				Assert.True(r.GetPoints(ref picks));
				// The handler gets the running pick count after each hit, and the miss at (600,
				// 500) is not reported.
				Assert.Equal(new[] { 1, 2, 3 }, counts);
				Assert.Equal(new GLPoint3(0, 1, 1), picks[0]);
				// The click at (1000, 1000) is world (1, 0), and the z = 1 vertex wins it.
				Assert.Equal(new GLPoint3(1, 0, 1), picks[2]);

				// Three picks: their plane (z = 1, normal -z by pick order), moved 0.5 along the normal.
				var plane = new GLPlane();
				// The offset is set back to 0 right after, so later plane builds are not shifted.
				r.SelectPlaneOffset(0.5f);
				// The three Point-mode picks come back in ThreePoints format.
				Assert.True(r.PlaneFromSelection(plane));
				Assert.Equal(PlaneFormat.ThreePoints, plane.format);
				Assert.All(new[] { plane.z0, plane.z1, plane.z2 }, z => Assert.Equal(0.5f, z, 4));
				r.SelectPlaneOffset(0);

				// The three Point-mode picks do not carry over. After a miss and a hit exactly one
				// point is held, and deleting it leaves GetPoints returning false.
				r.SetSelectMode(SelectMode.SinglePoint);
				Click(r, 500, 1000);                    // nothing there
				Click(r, 1000, 0);
				Assert.True(r.GetPoints(ref picks));
				Assert.Single(picks);
				Assert.True(r.DeleteLast());
				Assert.False(r.GetPoints(ref picks));

				// Face mode: only the top triangle (0,0,1) (1,0,1) (1,1,1) has its centroid at pixel (667, 667).
				r.SetSelectMode(SelectMode.Face);
				// Temp points are cleared first, so the count of 3 below is only the picked
				// triangle's corners.
				r.ClearTempRenderPoints();
				r.MouseDown(667, 667, 1);
				r.MouseUp(667, 667, 1);
				var temp = new List<GLPoint3>();
				r.GetTempRenderPoints(ref temp);
				Assert.Equal(3, temp.Count);
				Assert.True(r.PlaneFromSelection(plane));
				Assert.All(new[] { plane.z0, plane.z1, plane.z2 }, z => Assert.Equal(1f, z, 4));
				// The face pick also marks that triangle as selected, so the cube drops from 12
				// faces to 11.
				Assert.True(mesh.DeleteSelectedFaces());
				Assert.Equal(11, mesh.NumFaces());

				// No select mode: a click on a mesh is reported by the next Draw.
				r.SetSelectMode(SelectMode.None);
				Click(r, 0, 0);
				// Draw reports the clicked mesh once and -1 on the next call, so the first report
				// uses up the hit.
				Assert.Equal(mesh.GetMeshID(), r.Draw());
				Assert.Equal(-1, r.Draw());
			}
		}

		[Fact]
		public void SlicesTheCubeIntoASquare()
		{
			using (var r = new PLRender())
			{
				Load(r, Cube, ".obj");
				// In Origin_Normal form, z0 = 0.5 is the origin's z and z1 = 1 is the normal's z,
				// which gives the plane z = 0.5.
				var plane = new GLPlane { z0 = 0.5f, z1 = 1, format = PlaneFormat.Origin_Normal };
				var segs = r.SliceSegments(plane);
				// Each side face is two triangles, and each is cut into a half-length piece.
				// Getting exactly 4 segments of length 1 means the two pieces on each side come
				// back joined.
				Assert.Equal(4, segs.Count);
				Assert.All(segs, s => { Assert.Equal(1f, Dist(s.p0, s.p1), 4); Assert.Equal(0.5f, s.p0.z, 4); Assert.Equal(0.5f, s.p1.z, 4); });

				var p = new GLPlane();
				// Before any preview exists, PlaneFromPreview returns false.
				Assert.False(r.PlaneFromPreview(ref p));
				r.SetPreview(true);
				r.SlicePreview(plane);
				Assert.True(r.PlaneFromPreview(ref p));
				// The converted plane is in WithDimensions form. Its x0..z0 is the centre of the
				// cut square, and x2 and y2 both equal the square's side of 1.
				r.PlaneToPointNormal(ref p);
				Assert.Equal(PlaneFormat.WithDimensions, p.format);
				Assert.Equal(new GLPoint3(0.5, 0.5, 0.5), new GLPoint3(Math.Round(p.x0, 4), Math.Round(p.y0, 4), Math.Round(p.z0, 4)));
				Assert.Equal(1f, p.x2, 4);
				Assert.Equal(1f, p.y2, 4);
			}
		}

		[Fact]
		public void FitsCircleToSlicedCylinderAndProjects()
		{
			using (var r = new PLRender())
			{
				// Cylinder: centre (3, -1), radius 2, z from 0 to 2, 24 sides.
				var s = "";
				// Vertices go in pairs every 15 degrees: odd OBJ index 2i+1 at z = 0 and even
				// index 2i+2 at z = 2.
				for (int i = 0; i < 24; i++)
				{
					double a = i * Math.PI / 12;
					s += $"v {3 + 2 * Math.Cos(a)} {-1 + 2 * Math.Sin(a)} 0\nv {3 + 2 * Math.Cos(a)} {-1 + 2 * Math.Sin(a)} 2\n";
				}
				for (int i = 0; i < 24; i++)
				{
					// c and d are the next column's bottom and top. The % 48 wraps i = 23 to a =
					// 47, b = 48, c = 1, d = 2, which closes the wall. No caps are written.
					int a = 2 * i + 1, b = 2 * i + 2, c = (2 * i + 2) % 48 + 1, d = (2 * i + 3) % 48 + 1;
					s += $"f {a} {c} {d}\nf {a} {d} {b}\n";
				}
				Load(r, s, ".obj");
				r.SetPreview(true);
				// The cut at z = 1 gives a 24-gon of radius 2 around (3, -1, 1), which the snap
				// below is expected to match.
				r.SlicePreview(new GLPlane { z0 = 1, z1 = 1, format = PlaneFormat.Origin_Normal });

				// The starting guess is off in centre, height and radius. The snap must bring it
				// to (3, -1, 1) with radius 2.
				var circle = new GLCircle { center = new GLPoint3(3.2, -0.9, 1.3), radius = 1.8f };
				Assert.True(r.SnapCircle3D(ref circle));
				Assert.True(Dist(circle.center, new GLPoint3(3, -1, 1)) < 1e-3);
				Assert.Equal(2f, circle.radius, 3);

				// In sketch coordinates (identity transform) the centre keeps the sketch z.
				var identity = new GLTransform { r0 = new GLPoint3(1, 0, 0), r1 = new GLPoint3(0, 1, 0), r2 = new GLPoint3(0, 0, 1), scale = 1 };
				circle = new GLCircle { center = new GLPoint3(2.9, -1.2, 0), radius = 2.2f };
				Assert.True(r.FitCircle2D(identity, ref circle));
				Assert.True(Dist(circle.center, new GLPoint3(3, -1, 0)) < 1e-3);
				Assert.Equal(2f, circle.radius, 3);
				// With a guess far from any sliced edge, the fit returns false.
				circle = new GLCircle { center = new GLPoint3(30, 30, 0), radius = 1 };
				Assert.False(r.FitCircle2D(identity, ref circle));

				// Projection onto the surface: a point off the wall lands on the wall.
				var pts = new List<GLPoint3> { new GLPoint3(8, -1, 1) };
				// (8, -1, 1) lies 5 from the axis on the +x side. The wall vertex line at angle 0
				// is at x = 3 + 2 = 5, so the point lands there.
				Assert.True(r.ProjectPoints3D(ref pts));
				Assert.True(Dist(pts[0], new GLPoint3(5, -1, 1)) < 1e-3);
			}
		}

		[Fact]
		public void ClipsCloudBySphereAndCube()
		{
			using (var r = new PLRender())
			{
				var cloud = Load(r, Grid(), ".asc");
				Assert.Equal(27, cloud.NumVertices());
				// With 1.01 as the radius around (1, 1, 1), the centre and its six axis neighbours
				// at distance 1 fall inside. Edge neighbours at √2 ≈ 1.414 do not, which leaves 7.
				Assert.True(r.ClipVolume(1.01f, 1, 1, 1, false));
				Assert.Equal(7, cloud.NumVertices());
				Assert.True(r.IsClipped());
				// Clipping only hides points, so the reset brings back all 27.
				r.ResetClipVolumes();
				Assert.Equal(27, cloud.NumVertices());
				Assert.False(r.IsClipped());

				r.ClipVolume(1.01f, 1, 1, 1, false);
				// Erasing makes the clip permanent. The clipped state ends, and a later reset
				// still leaves 7.
				r.EraseClippedPoints(false);
				Assert.False(r.IsClipped());
				r.ResetClipVolumes();
				Assert.Equal(7, cloud.NumVertices());
			}
			using (var r = new PLRender())
			{
				var cloud = Load(r, Grid(), ".asc");
				GLPoint3 a = new GLPoint3(), b = new GLPoint3();
				r.GetClipCubeBaseLine(ref a, ref b);
				Assert.True(a.isZero() && b.isZero());
				// Base line x 0→1, plane height y = 1 and cube height z = 1 make a unit box at the
				// origin. It holds the 8 grid points whose coordinates are all 0 or 1.
				r.SetClipCubeBaseLine(new GLPoint3(0, 0, 0), new GLPoint3(1, 0, 0));
				r.SetClipCubePlaneHeight(new GLPoint3(0, 1, 0));
				r.SetClipCubeCubeHeight(new GLPoint3(0, 0, 1));
				Assert.True(r.ClipCube());
				Assert.Equal(8, cloud.NumVertices());
				r.ResetClipVolumes();
				// After the reset all 27 points are back. Moving the right plane out by 1
				// stretches x to 0..2, giving 3 x 2 x 2 = 12.
				r.MoveClipCubeRightPlane(1);
				Assert.True(r.ClipCube());
				Assert.Equal(12, cloud.NumVertices());
			}
		}

		[Fact]
		public void AlignsByThreePointsAndRefinesByIcp()
		{
			using (var r = new PLRender())
			{
				// Known motion: 90 degrees about z, then (5, -2, 1).
				var mesh = new List<GLPoint3> { new GLPoint3(0, 0, 0), new GLPoint3(2, 0, 0), new GLPoint3(0, 1, 3) };
				// solid = R·p + t, where R turns (x, y) into (-y, x). For example, (2, 0, 0) maps
				// to (5, 0, 1).
				var solid = mesh.Select(p => new GLPoint3(-p.y + 5, p.x - 2, p.z + 1)).ToList();
				var t = new GLTransform();
				r.AlignThreePoints(ref mesh, ref solid, ref t);
				// r0..r2 are the rows of R. Rows (0, -1, ·) and (1, ·, ·) identify the 90 degree
				// turn, and r2.z = 1 keeps z.
				Assert.Equal(0f, t.r0.x, 4); Assert.Equal(-1f, t.r0.y, 4); Assert.Equal(1f, t.r1.x, 4); Assert.Equal(1f, t.r2.z, 4);
				Assert.Equal(new GLPoint3(5, -2, 1), new GLPoint3(Math.Round(t.trans.x, 4), Math.Round(t.trans.y, 4), Math.Round(t.trans.z, 4)));

				// Fine alignment pulls the cube onto a shifted copy of its surface points.
				var cube = Load(r, Cube, ".obj");
				var target = new List<GLPoint3>();
				// Samples a 5 x 5 grid on five cube faces, leaving out y = 1, and shifts each
				// sample by (0.1, 0.05, -0.08). That gives 125 points, with edge points repeated.
				for (int i = 0; i <= 4; i++)
					for (int j = 0; j <= 4; j++)
						foreach (var p in new[] { new GLPoint3(i / 4.0, j / 4.0, 0), new GLPoint3(i / 4.0, j / 4.0, 1), new GLPoint3(i / 4.0, 0, j / 4.0), new GLPoint3(0, i / 4.0, j / 4.0), new GLPoint3(1, i / 4.0, j / 4.0) })
							target.Add(new GLPoint3(p.x + 0.1, p.y + 0.05, p.z - 0.08));
				// Projects a copy of the targets onto the cube's current surface and averages how
				// far each point moved. Working on a copy leaves target itself unchanged for the
				// comparison.
				Func<float> gap = () =>
				{
					var copy = new List<GLPoint3>(target);
					r.ProjectPoints3D(ref copy);
					return copy.Select((p, i) => Dist(p, target[i])).Average();
				};
				float before = gap();
				// FineAlignment moves the cube, so the second gap call measures against the
				// aligned surface. The gap must shrink at least tenfold.
				cube.FineAlignment(ref target);
				Assert.True(gap() < before / 10);
			}
		}
	}
}
