using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.Jobs
{
	public class PickJobsTests : AddInTest
	{
		private GLSegment Box()
		{
			var b = new GLSegment();
			Assert.True(addin.Render.BoundingBox(ref b));
			return b;
		}

		/// <summary>A left click in the host view at the pixel of world point (x, y) (pick view: top of stubs/PLNative/Geometry.cs).</summary>
		private void Click(double x, double y)
		{
			var b = Box();
			double s = 1000 / Math.Max(b.p1.x - b.p0.x, b.p1.y - b.p0.y);
			int px = (int)Math.Round(500 + (x - (b.p0.x + b.p1.x) / 2) * s), py = (int)Math.Round(500 - (y - (b.p0.y + b.p1.y) / 2) * s);
			var mouse = Doc.ActiveView.Mouse;
			mouse.Press(px, py);
			mouse.Release(px, py);
		}

		private void Press(string button) => ((Button)PageControl(button)).PerformClick();

		[Fact]
		public void AlignMapsMeshPicksOntoSolidPicksThenFineAlignmentClosesTheGap()
		{
			Import(".obj", Grid());   // x, y in -4.5 .. 4.5, z = 0
			// The body: the grid turned 90 degrees about z, moved by (-4, 5) and lifted 0.3 (one face, two triangles per cell).
			Func<double, double, double[]> at = (x, y) => new[] { -y - 4, x + 5, 0.3 };
			var tris = new List<double>();
			for (double x = -4.5; x < 4.4; x++)
				for (double y = -4.5; y < 4.4; y++)
					tris.AddRange(new[] { at(x, y), at(x + 1, y), at(x + 1, y + 1), at(x, y), at(x + 1, y + 1), at(x, y + 1) }.SelectMany(p => p));
			((PartDoc)Doc).AddBody(tris.ToArray());

			addin.AlignMesh();
			Press("btnAssignMeshPoints");
			Click(-4.5, -4.5); Click(-3.5, -4.5); Click(-4.5, -3.5);
			Press("btnAssignSolidPoints");
			Click(0.5, 0.5); Click(0.5, 1.5); Click(-0.5, 0.5);   // where the body's images of those three points lie in the view
			Press("btn3PointsAlignment");
			var b = Box();
			Assert.Equal(-8.5, b.p0.x, 3); Assert.Equal(0.5, b.p0.y, 3); Assert.Equal(0.5, b.p1.x, 3); Assert.Equal(9.5, b.p1.y, 3);
			Assert.Equal(0, b.p1.z, 3);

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
			Action pick3 = () => { Click(-2, -1); Click(2, -1); Click(-2, 1); };
			// Under Mono showing the page focuses its first radio button ("Selected Sketch"), whose handler shows "No Existing Sketch".
			using (var d = new Dialogs())
			{
				addin.CreatePoints();
				var type = (ComboBox)PageControl("cbEntityType");
				pick3();
				Press("bCreate");
				type.SelectedIndex = 1;
				((CheckBox)PageControl("cbCloseLoop")).Checked = true;
				Click(-2, -1);
				Press("bCreate");
				Assert.Contains("Line Entity|More than 1 point required for a line", d.All);
				pick3();
				Press("bCreate");
				type.SelectedIndex = 2;
				((CheckBox)PageControl("cbCloseLoop")).Checked = false;
				pick3();
				Press("bCreate");
				Doc.Select(Doc.Features.First(f => f.Name == "Top Plane"));
				type.SelectedIndex = 3;
				app.ActivePage.Ok();
			}

			var sketches = Doc.Features.OfType<Sketch>().Where(s => s.Is3D() && s.Points.Count + s.Segments.Count > 0).ToList();
			Assert.Equal(4, sketches.Count);
			Assert.Equal(new[] { -2.0, 2, -2 }, sketches[0].Points.Select(p => p.X));
			Assert.Equal(3, sketches[1].Segments.OfType<SketchLine>().Count());   // two and the closing one
			Assert.Equal(3, ((SketchSpline)sketches[2].Segments.Single()).GetPointCount());
			var c = sketches[3].Points.Single();
			Assert.Equal(-1, c.X, 4); Assert.Equal(0, c.Y, 4); Assert.Equal(0, c.Z, 4);
		}
	}
}
