/*
 * Drives the add-in's mesh commands end to end. Each test imports a mesh through the AddInTest
 * helpers, runs one command, fills its dialogs or property page, and then checks the document's
 * features, mesh counts or vertex positions. One Dialogs instance lives for the whole test. Tests
 * set its Act to fill file pickers and forms, and read Seen afterwards to check which messages
 * were shown. Vertex positions are read back through an OBJ export, and bounding boxes come from
 * the inherited Box helper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.Jobs
{
	/// <summary>Jobs 3-6, 8, 9: import, export, mesh info, edit, orient, use coordinate system.</summary>
	public class MeshJobsTests : AddInTest
	{
		// Answers every dialog of the test (none may hang it).
		private readonly Dialogs boxes = new Dialogs();

		public override void Dispose()
		{
			// The base teardown runs while the dialog timer is still going, so a box raised during
			// it can still be answered; only then is the timer stopped.
			base.Dispose();
			boxes.Dispose();
		}

		/// <summary>The mesh's vertices, read back from an OBJ export.</summary>
		private List<double[]> Points(PLMesh mesh)
		{
			// Exports to a fresh temp OBJ and keeps only lines that start with "v ", so "vn" and
			// "f" lines are skipped. The numbers are parsed with the invariant culture, so a
			// comma-decimal locale cannot break it; "v 0 0.01 0" gives {0, 0.01, 0}.
			string f = TempFile(".obj");
			Assert.True(mesh.ExportMesh(f));
			return File.ReadLines(f).Where(l => l.StartsWith("v ")).Select(l => l.Substring(2).Split(' ').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray()).ToList();
		}

		private void AssertBox(params double[] expected)
		{
			// Compares only as many values as are given, in the order p0.x, p0.y, p0.z, p1.x,
			// p1.y, p1.z, each to four decimals; AssertBox(-2.5) checks just the minimum x.
			var b = Box();
			var got = new[] { b.p0.x, b.p0.y, b.p0.z, b.p1.x, b.p1.y, b.p1.z };
			for (int i = 0; i < expected.Length; i++)
				Assert.Equal(expected[i], got[i], 4);
		}

		[Fact]
		public void ImportMakesAFeaturePerFileScaledByTheChosenUnit()
		{
			// One valid ASCII STL triangle, a four-point cloud and an STL whose vertex line cannot
			// be parsed; the third must fail with a message and add no feature.
			string stl = TempFile(".stl", "solid t\nfacet normal 0 0 1\nouter loop\nvertex 0 0 0\nvertex 10 0 0\nvertex 0 20 0\nendloop\nendfacet\nendsolid t\n");
			string cloud = TempFile(".txt", "0 0 0\n1 0 0\n0 1 0\n0 0 1\n");
			string broken = TempFile(".stl", "solid t\nvertex a b c\n");
			int before = Doc.Features.Count, level = -1;
			// Normal estimation starts on and the filter spacing at 10, so the asserts after the
			// import can tell that the dialog kept the one and replaced the other with the custom
			// step of 3.
			addin.mSettings.mS.mDoNormalEstimation = true;
			addin.mSettings.mS.mUniformFilterSpacing = 10;
			boxes.Act = f =>
			{
				// The first dialog is the file picker, given all three paths quoted and
				// space-separated. Any other dialog except the import form, such as the failure
				// box, returns false and is closed by Dialogs with its Answer.
				if (FileDialog(f, string.Join(" ", new[] { stl, cloud, broken }.Select(s => "\"" + s + "\""))))
					return true;
				if (f.Text != "Mesh Import") return false;
				((ComboBox)f.Controls["cbFileUnits"]).SelectedIndex = (int)MeshScale.Millimeter;
				((CheckBox)f.Controls["cbCenterOnImport"]).Checked = false;
				// Find searches nested controls because the decimation combo is not a direct child
				// of the form; its index before the change is kept in level.
				var decimation = (ComboBox)f.Controls.Find("comboBoxDecimationLevel", true)[0];
				level = decimation.SelectedIndex;
				decimation.SelectedIndex = 3;   // Custom Steps, the spinner showing 3
				((Button)f.Controls["buttonFileImportOK"]).PerformClick();
				return true;
			};
			addin.ImportMesh();
			Assert.Contains("Mesh Import|", boxes.All);
			Assert.Contains("Failed to Import Mesh", boxes.All);
			// The dialog opened on the stored settings: High (10) and normal estimation kept.
			Assert.Equal(0, level);
			Assert.True(addin.mSettings.mS.mDoNormalEstimation);
			Assert.Equal(3, addin.mSettings.mS.mUniformFilterSpacing);

			// The new features are those past the count taken before the import. The broken file
			// adds none, so the names must be the two good files' base names, in the order they
			// were given.
			var added = Doc.Features.Skip(before).ToList();
			Assert.Equal(new[] { stl, cloud }.Select(Path.GetFileNameWithoutExtension), added.Select(f => f.Name));
			foreach (var f in added)
			{
				// Each macro feature stores the integer jallaRen, expected 1, and MeshId, which
				// must equal the ID of the mesh got by selecting that feature.
				MacroFeatureData data = f.GetDefinition();
				data.GetIntegerByName("jallaRen", out int mark);
				data.GetIntegerByName("MeshId", out int id);
				Assert.Equal(1, mark);
				Assert.Equal(id, SelectFeature(f).GetMeshID());
			}
			Assert.Equal(4, SelectFeature(added[1]).NumVertices());
			// The exported coordinates are in metres: the STL's 10 and 20 mm come back as 0.010
			// and 0.020, rounded to six places to drop float noise.
			var p = Points(SelectFeature(added[0]));
			Assert.Equal(3, p.Count);
			// Uncentred, the triangle keeps its place: (0, 0, 0) (10, 0, 0) (0, 20, 0) in mm.
			Assert.Equal(new[] { 0.0, 0.010, 0.0, 0.020 }, new[] { p.Min(v => v[0]), p.Max(v => v[0]), p.Min(v => v[1]), p.Max(v => v[1]) }.Select(d => Math.Round(d, 6)));
		}

		[Fact]
		public void ExportWritesAFileThatReimportsAlikeAndNeedsASelection()
		{
			PLMesh mesh = Import(".obj", Grid());
			string file = TempFile(".stl");
			// The export's save dialog is given the temp STL path.
			boxes.Act = f => FileDialog(f, file);
			addin.ExportMesh();
			Assert.Contains("Mesh Exported", boxes.All);
			// Loading the written file back as a new macro feature and comparing vertex and face
			// counts checks the round trip.
			addin.LoadMacroFeature(file, Path.GetFileName(file));
			PLMesh back = SelectFeature(Doc.Features.Last());
			Assert.Equal(mesh.NumVertices(), back.NumVertices());
			Assert.Equal(mesh.NumFaces(), back.NumFaces());

			Doc.ClearSelection2(true);
			// Seen is cleared so that the only recorded box is the refusal for the empty
			// selection: caption, message and its OK button joined by '|'.
			boxes.Seen.Clear();
			addin.ExportMesh();
			Assert.Equal("Error|Please select a valid Mesh|OK", boxes.All);
		}

		[Fact]
		public void MeshInfoShowsCountsHidesAndGeneratesNormals()
		{
			Import(".obj", Grid());
			addin.MeshSettings();
			// Grid() gives 100 vertices and 162 faces: 10 x 10 points and 9 x 9 cells of two
			// triangles each.
			Assert.Equal("100", PageControl("lVertices").Text);
			Assert.Equal("162", PageControl("lFaces").Text);
			((ComboBox)PageControl("cbRenderMode")).SelectedItem = "Hide";
			app.ActivePage.Ok();
			// A click on the grid vertex (0.5, 0.5) no longer selects the hidden mesh.
			Doc.ClearSelection2(true);
			// With the mesh hidden through the page, a click on a grid vertex must select nothing.
			Click(0.5, 0.5);
			Assert.Empty(Doc.Selection);

			// A four-point cloud without faces; generating normals must give one per vertex, and
			// the page label must follow.
			PLMesh cloud = Import(".txt", "0 0 0\n1 0 0\n0 1 0\n1 1 1\n");
			app.EditFeature(Doc.Features.Last());
			Assert.Equal("4", PageControl("lVertices").Text);
			Press("buttonGenerateNormals");
			Assert.Equal(4, cloud.NumNormals());
			Assert.Equal("4", PageControl("lNormals").Text);
			app.ActivePage.Ok();
			// No message box may appear anywhere in this flow.
			Assert.Empty(boxes.Seen);
		}

		[Fact]
		public void EditMeshDeletesTheFacesBrushedInTheView()
		{
			PLMesh mesh = Import(".obj", Grid());
			addin.EditMesh();
			// The grid fills the 1000 px pick view: a cell is 1000 / 9 px; (519, 519) and (630, 519)
			// are the centres of one triangle in two neighbouring cells.
			var mouse = ((ModelView)Doc.ActiveView).Mouse;
			// Press, move and release make one brush stroke; bDeleteSelect must then remove
			// exactly the two brushed faces, taking 162 down to 160.
			mouse.Press(519, 519);
			mouse.Move(630, 519);
			mouse.Release(630, 519);
			Press("bDeleteSelect");
			Assert.Equal(160, mesh.NumFaces());
			app.ActivePage.Ok();

			// On a cloud of 6 points, centred into x -1..1 and y -0.5..0.5, the brush picks the
			// points at (-1, -0.5) and (0, -0.5).
			PLMesh cloud = Import(".txt", "0 0 0\n1 0 0\n2 0 0\n0 1 0\n1 1 0\n2 1 0\n");
			addin.EditMesh();
			mouse.Press(389, 556);
			mouse.Move(500, 556);
			mouse.Release(500, 556);
			Press("bDeleteSelect");
			// The second stroke removes two of the six cloud points, leaving 4.
			Assert.Equal(4, cloud.NumVertices());
			app.ActivePage.Ok();
		}

		[Fact]
		public void OrientPutsTheSourcePlaneOntoTheTarget()
		{
			// The plane through the origin spanned by (1, 0, 0) and (0, 1, 1) is y = z.
			Doc.CreatePlaneFixed2(new double[] { 0, 0, 0 }, new double[] { 1, 0, 0 }, new double[] { 0, 1, 1 }, true);
			Feature target = Doc.Features.Last();   // y = z, at 45° to the Top Plane
			// The regex moves each grid vertex's y into z, so the mesh lies in y = 0, the Top
			// Plane.
			PLMesh mesh = Import(".obj", Regex.Replace(Grid(), @"v (\S+) (\S+) 0", "v $1 0 $2"));   // in the Top Plane
			addin.OrientMesh();
			((RadioButton)PageControl("rbSelectPlane")).Checked = true;
			Doc.Select(Doc.FeatureByName("Top Plane"));
			Press("buttonSetSourcePlane");
			Doc.Select(target);
			Press("buttonSetTargetPlane");
			Press("buttonRotateSourceToTarget");
			app.ActivePage.Ok();
			Assert.Empty(boxes.Seen);
			// Rotated from y = 0 onto y = z, every exported vertex must have equal y and z to five
			// places.
			Assert.All(Points(mesh), p => Assert.Equal(p[1], p[2], 5));
		}

		[Fact]
		public void UseCoordinateSystemMovesTheMeshKeepsItOnSaveAndCancelRestores()
		{
			// 90° about X, then (1, 2, 3): the grid (x, y in -4.5..4.5, z = 0) goes to (x + 1, 2, y + 3).
			Feature cs = Doc.AddCoordinateSystem(new MathTransform(new double[] { 1, 0, 0, 0, 0, -1, 0, 1, 0, 1, 2, 3, 1 }));
			Import(".obj", Grid());
			string name = Doc.Features.Last().Name, file = TempFile(".prt");
			Doc.Save(file);
			addin.UseCoordinateSystem();
			Doc.Select(cs);
			app.ActivePage.Ok();
			// Worked example: grid x -4.5..4.5 plus 1 gives -3.5..5.5, y becomes 2, and grid y
			// -4.5..4.5 plus 3 gives z -1.5..7.5.
			AssertBox(-3.5, 2, -1.5, 5.5, 2, 7.5);

			Doc.Save();
			Doc.Close();
			app.OpenDoc(file);
			// After the save and reopen, the mesh must still be in the moved place.
			AssertBox(-3.5, 2, -1.5, 5.5, 2, 7.5);

			SelectFeature(Doc.FeatureByName(name));
			addin.UseCoordinateSystem();
			Doc.Select(Doc.FeatureByName(cs.Name));
			// Selecting the system again previews the move applied a second time to the already
			// moved mesh, so min x becomes -3.5 + 1 = -2.5.
			AssertBox(-2.5);   // previewed once more
			app.ActivePage.Cancel();
			// Cancel must restore the box held before this run of the command, not the original
			// grid's box.
			AssertBox(-3.5, 2, -1.5, 5.5, 2, 7.5);
			Assert.Empty(boxes.Seen);
		}
	}
}
