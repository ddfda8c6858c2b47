using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.AddIn
{
	public class AddInTests : IDisposable
	{
		private readonly SldWorks app = new SldWorks();
		private readonly SwAddin addin = new SwAddin();
		private readonly string file = Path.Combine(Path.GetTempPath(), "addin" + Guid.NewGuid().ToString("N") + ".obj");

		public AddInTests()
		{
			Assert.True(addin.ConnectToSW(app, 1));
			app.NewPart();
		}

		public void Dispose()
		{
			addin.DisconnectFromSW();
			File.Delete(file);
		}

		/// <summary>Imports a 10 x 10 vertex grid through the add-in and selects its feature.</summary>
		private PLMesh ImportSelectedGrid()
		{
			var s = new StringBuilder();
			for (int y = 0; y < 10; y++)
				for (int x = 0; x < 10; x++)
					s.Append("v " + x + " " + y + " 0\n");
			for (int i = 0; i < 89; i++)
				if (i % 10 != 9)
					s.Append("f " + (i + 1) + " " + (i + 2) + " " + (i + 12) + " " + (i + 11) + "\n");
			File.WriteAllText(file, s.ToString());
			addin.LoadMacroFeature(file, Path.GetFileName(file));
			var doc = (ModelDoc2)app.ActiveDoc;
			doc.Select(doc.Features.Last());
			return addin.GetSelectedMesh();
		}

		private Control PageControl(string name) => addin.mUserPage.mPMPInterface.GetForm().Controls[name];

		private float MinX()
		{
			var box = new GLSegment();
			Assert.True(addin.Render.BoundingBox(ref box));
			return box.p0.x;
		}

		[Fact]
		public void MoveMeshPreviewsThenCancelRestoresAndOkKeepsIt()
		{
			Assert.NotNull(ImportSelectedGrid());
			Document doc = SwAddin.mDocumentManager.GetActiveDocument();
			doc.mDocumentMeshModified = false;
			float x0 = MinX();

			addin.MoveMesh();
			((NumericUpDown)PageControl("nTranslateX")).Value = 5;
			Assert.Equal(x0 + 5, MinX(), 4);
			app.ActivePage.Cancel();
			Assert.Equal(x0, MinX(), 4);
			Assert.False(doc.mDocumentMeshModified);

			addin.MoveMesh();
			((NumericUpDown)PageControl("nTranslateX")).Value = 5;
			app.ActivePage.Ok();
			Assert.False(addin.mUserPage.PMPIsOpen());
			Assert.Equal(x0 + 5, MinX(), 4);
			Assert.True(doc.mDocumentMeshModified);
		}

		[Fact]
		public void DecimateDialogReducesTheMesh()
		{
			PLMesh mesh = ImportSelectedGrid();
			Assert.Equal(100, mesh.NumVertices());
			addin.EditMesh();
			using (var d = new Dialogs { Act = f => { ((NumericUpDown)f.Controls["udPercent"]).Value = 25; ((Button)f.Controls["Ok"]).PerformClick(); return true; } })
				((Button)PageControl("bDecimate")).PerformClick();
			Assert.InRange(mesh.NumVertices(), 1, 50);
			app.ActivePage.Ok();
		}

		[Fact]
		public void LicensingButtonOpensTheUnlicensedDialog()
		{
			addin.Settings();
			bool unlicensedLayout = false;
			using (var d = new Dialogs { Act = f => { unlicensedLayout = f.Controls["bInstall"].Visible && !f.Controls["bUninstall"].Visible; return false; } })
			{
				((Button)PageControl("License")).PerformClick();
				Assert.Contains("Licensing|", d.All);
			}
			Assert.True(unlicensedLayout);
			app.ActivePage.Ok();
		}
	}
}
