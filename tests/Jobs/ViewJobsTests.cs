using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.Jobs
{
	/// <summary>Jobs 19-24: hide meshes / solids, clip sphere / cube, deviation, settings.</summary>
	public class ViewJobsTests : AddInTest
	{
		/// <summary>A 10 x 10 point cloud (x y z per line), spacing 1, in z = 0 up to row y = raisedFrom, z = 1 from there.</summary>
		private static string Cloud(int raisedFrom = 10)
		{
			var s = new System.Text.StringBuilder();
			for (int y = 0; y < 10; y++)
				for (int x = 0; x < 10; x++)
					s.Append(x + " " + y + " " + (y >= raisedFrom ? 1 : 0) + "\n");
			return s.ToString();
		}

		/// <summary>Clicks the view on grid vertex (i, j) of a lone 10 x 10 cloud or grid (centred on import).</summary>
		private void Pick(int i, int j) => Click(i - 4.5, j - 4.5);

		private static unsafe List<GLPoint3> Points(PLMesh mesh) => MeshData.Of(mesh.GetGLMesh()).Vertices;

		/// <summary>The stand-in core's state of the render showing this mesh.</summary>
		private static unsafe RenderData RenderOf(PLMesh mesh) => Handles.All().OfType<RenderData>().Single(r => r.Meshes.Contains(MeshData.Of(mesh.GetGLMesh())));

		[Fact]
		public void HideAllMeshesHidesBothThenShowsThem()
		{
			Import(".obj", Grid());
			RenderData render = RenderOf(Import(".obj", Grid()));
			Assert.Equal(2, render.Shown().Count);
			addin.HideAllMeshes();
			Assert.Empty(render.Shown());
			addin.HideAllMeshes();
			Assert.Equal(2, render.Shown().Count);
		}

		[Fact]
		public void HideSolidsHidesBodiesThenShowsThem()
		{
			var part = (PartDoc)Doc;
			part.AddBody(new double[] { 0, 0, 0, 1, 0, 0, 0, 1, 0 });
			addin.HideSolids();
			Assert.True(part.Bodies.Single().Hidden);
			addin.HideSolids();
			Assert.False(part.Bodies.Single().Hidden);
		}

		[Fact]
		public void ClipSphereThenEraseKeepsOnlyThePointsInside()
		{
			PLMesh cloud = Import(".txt", Cloud());
			addin.Clip();
			Pick(4, 4);
			Press("bClipVolume");
			Assert.True(addin.Render.IsClipped());
			using (var d = new Dialogs { Answer = DialogResult.Yes })
				Press("bSaveChanges");
			Assert.False(addin.Render.IsClipped());
			var centre = new GLPoint3(-0.5, -0.5, 0);
			Assert.Equal(13, Points(cloud).Count);
			Assert.All(Points(cloud), p => Assert.InRange(Dist(p, centre), 0, 2.0001));
		}

		private static double Dist(GLPoint3 a, GLPoint3 b) => Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		[Fact]
		public void ClipCubeThenEraseKeepsOnlyThePointsInTheBox()
		{
			PLMesh cloud = Import(".txt", Cloud(7));
			addin.ClipCube();
			Press("btnSetCubeWidth");
			Pick(2, 2);
			Pick(5, 2);
			Press("btnSetCubeLength");
			Pick(5, 4);
			Press("btnSetCubeDepth");
			Pick(3, 8);
			Press("btnRightPlaneIncrease");
			Press("bClipVolume");
			Assert.True(addin.Render.IsClipped());
			using (var d = new Dialogs { Answer = DialogResult.Yes })
				Press("bSaveChanges");
			Assert.False(addin.Render.IsClipped());
			// width x 2..5, widened by the right plane to 6; length y 2..4; depth z 0..1 (grid units; the import centres by -4.5)
			Assert.Equal(5 * 3, Points(cloud).Count);
			Assert.All(Points(cloud), p => { Assert.InRange(p.x + 4.5, 1.999, 6.001); Assert.InRange(p.y + 4.5, 1.999, 4.001); });
		}

		[Fact]
		public unsafe void DeviationStatsAndSlidersColourTheMesh()
		{
			// a face 1 mm below the grid (metres; the import centres the grid on z = 0), normal +z
			((PartDoc)Doc).AddBody(new double[] { -5, -5, -0.001, 5, -5, -0.001, 5, 5, -0.001, -5, -5, -0.001, 5, 5, -0.001, -5, 5, -0.001 });
			PLMesh mesh = Import(".obj", Grid());
			addin.Deviation();
			float below = 1, above = 0;
			mesh.GetCompareStats(ref below, ref above);
			Assert.Equal(0, below, 5);
			Assert.Equal(0.001, above, 5);
			var tb = (TrackBar)PageControl("tbInnerMax");
			tb.Value = 50;
			typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb, new object[] { EventArgs.Empty });
			float[] range = MeshData.Of(mesh.GetGLMesh()).ColorRange;
			Assert.Equal(0.0005, range[1], 6);
			Assert.Equal(0.001, range[3], 6);
			app.ActivePage.Ok();

			app.NewAssembly();
			using (var d = new Dialogs())
			{
				addin.Deviation();
				Assert.Contains("Assembly Bodies cannot be used for Deviation.", d.All);
			}
			Assert.Null(app.ActivePage);
		}

		[Fact]
		public void SettingsPointSizeSyncReportAndExportCad()
		{
			int meshId = Import(".obj", Grid()).GetMeshID(), secondId = Import(".obj", Grid()).GetMeshID();
			((PartDoc)Doc).AddBody(new double[] { 0, 0, 0, 0.01, 0, 0, 0, 0.02, 0 });
			string part = TempFile(".sldprt");
			Doc.Save(part);
			Doc.Close();
			app.OpenDoc(part);
			addin.Settings();
			var size = (NumericUpDown)PageControl("PointSize");
			float v = size.Value == 3 ? 4 : 3;
			size.Value = (decimal)v;
			Assert.Equal(v, addin.mSettings.mS.mPointSize);
			Assert.Equal(v, addin.Render.GetPointRenderSize());
			((CheckBox)PageControl("cbPointAttenuation")).Checked = true;
			Assert.True(addin.mSettings.mS.mPointAttenuation);

			// both meshes gone from the render: Sync deletes their features and reports them
			Document doc = SwAddin.mDocumentManager.GetActiveDocument();
			addin.Render.DeleteMesh(doc.mDocumentId, doc.mDocumentGUID, meshId);
			addin.Render.DeleteMesh(doc.mDocumentId, doc.mDocumentGUID, secondId);
			int features = Doc.Features.Count();
			using (var d = new Dialogs())
			{
				Press("bSyncMeshes");
				Assert.Contains("Mesh Sync Report|Missing Meshes on Document : 2", d.All);
			}
			Assert.Equal(features - 2, Doc.Features.Count());

			string file = TempFile(".obj");
			using (var d = new Dialogs { Act = f => FileDialog(f, file) })
			{
				Press("bExportCAD");
				Assert.Contains("Success|Mesh Exported", d.All);
			}
			// the body's triangle in metres, written in the part's unit (mm)
			var coords = File.ReadAllLines(file).Where(l => l.StartsWith("v ")).SelectMany(l => l.Split(' ').Skip(1));
			Assert.Equal(new double[] { 0, 0, 0, 10, 0, 0, 0, 20, 0 }, coords.Select(t => Math.Round(double.Parse(t, System.Globalization.CultureInfo.InvariantCulture), 3)));
			Assert.Single(File.ReadAllLines(file), l => l.StartsWith("f "));
			app.ActivePage.Ok();
		}
	}
}
