using System;
using System.Linq;
using System.Windows.Forms;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.AddIn
{
	public class AddInTests : AddInTest
	{
		private PLMesh ImportSelectedGrid() => Import(".obj", Grid());

		[Fact]
		public void MoveMeshPreviewsThenCancelRestoresAndOkKeepsIt()
		{
			Assert.NotNull(ImportSelectedGrid());
			Document doc = SwAddin.mDocumentManager.GetActiveDocument();
			doc.mDocumentMeshModified = false;
			float x0 = Box().p0.x;

			addin.MoveMesh();
			((NumericUpDown)PageControl("nTranslateX")).Value = 5;
			// The box moves as soon as the spinner changes, before Ok, and the last argument
			// compares to four decimal places.
			Assert.Equal(x0 + 5, Box().p0.x, 4);
			app.ActivePage.Cancel();
			Assert.Equal(x0, Box().p0.x, 4);
			Assert.False(doc.mDocumentMeshModified);

			addin.MoveMesh();
			((NumericUpDown)PageControl("nTranslateX")).Value = 5;
			app.ActivePage.Ok();
			Assert.False(addin.mUserPage.PMPIsOpen());
			Assert.Equal(x0 + 5, Box().p0.x, 4);
			Assert.True(doc.mDocumentMeshModified);
		}

		[Fact]
		public void DecimateDialogReducesTheMesh()
		{
			PLMesh mesh = ImportSelectedGrid();
			// Grid() builds 10 x 10 = 100 vertices; after a 25 percent decimation the check
			// accepts any count from 1 to 50.
			Assert.Equal(100, mesh.NumVertices());
			addin.EditMesh();
			using (var d = new Dialogs { Act = f => { ((NumericUpDown)f.Controls["udPercent"]).Value = 25; ((Button)f.Controls["Ok"]).PerformClick(); return true; } })
				Press("bDecimate");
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
				Press("License");
				Assert.Contains("Licensing|", d.All);
			}
			Assert.True(unlicensedLayout);
			app.ActivePage.Ok();
		}
	}
}
