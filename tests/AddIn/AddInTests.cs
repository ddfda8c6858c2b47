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
