/*
 * Tests the add-in's life cycle and its document events. Loading builds the command group, tabs
 * and popup item; unloading saves settings and removes the group; a reconnect picks up a document
 * that is already open. Other tests save, close and reopen parts to check that meshes come back by
 * ID, follow suppress, delete and undo, select their feature when clicked, draw at a component's
 * placement in an assembly, and toggle through the popup.
 */
using System.IO;
using System.Linq;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests.Jobs
{
	public class StartAndEventsTests : AddInTest
	{
		/// <summary>
		/// The add-in's tracked state for the host's active document, reached through the static
		/// document manager.
		/// </summary>
		private Document ActiveDocument => SwAddin.mDocumentManager.GetActiveDocument();

		[Fact]
		public void LoadBuildsCommandsTabsAndPopupUnloadSavesSettingsAndRemovesTheGroup()
		{
			Import(".obj", Grid());
			var manager = app.CommandManager(1);
			// Command manager 1 must hold a single group of 21 items; items are checked by index
			// as pairs of callback and enable method names.
			var items = manager.Groups.Values.Single().Items;
			Assert.Equal(21, items.Count);
			Assert.Equal(("ImportMesh", "LicenseEnable"), (items[0].Callback, items[0].Enable));
			Assert.Equal(("UseCoordinateSystem", "MeshSelectedEnable"), (items[6].Callback, items[6].Enable));
			Assert.Equal(("ProjectPoints", "ProjectEnable"), (items[14].Callback, items[14].Enable));
			Assert.Equal(("Settings", ""), (items[20].Callback, items[20].Enable));
			// Every item except the last, Settings, whose enable name is empty, must report
			// disabled.
			Assert.All(items.Take(20), i => Assert.False(i.Enabled()));
			Assert.True(items[20].Enabled());
			// There is one tab for each document type 1, 2 and 3, and each holds all 21 command
			// IDs across its boxes.
			Assert.Equal(new[] { 1, 2, 3 }, manager.Tabs.Select(t => t.DocumentType).OrderBy(t => t));
			Assert.All(manager.Tabs, t => Assert.Equal(21, t.Boxes.Sum(b => b.Ids.Count)));
			Assert.Contains(app.PopupItems, p => p.Hint == "Show / Hide" && p.Callback == "ShowHideMesh" && p.CustomNames == "MacroFeature");

			string settings = Settings.mConfigPath + Settings.mConfigName;
			// The settings file is deleted first, so its presence after disconnect shows that
			// unloading wrote it.
			File.Delete(settings);
			Assert.True(addin.DisconnectFromSW());
			Assert.True(File.Exists(settings));
			Assert.Empty(manager.Groups);

			// A document open before the add-in loads is tracked.
			var again = new SwAddin();
			// A second add-in connecting while Doc is open must register Doc in the document
			// manager.
			Assert.True(again.ConnectToSW(app, 1));
			Assert.True(SwAddin.mDocumentManager.mDocs.ContainsKey(Doc));
			Assert.True(again.DisconnectFromSW());
		}

		[Fact]
		public void MeshesComeBackWhenThePartIsSavedClosedAndOpened()
		{
			Import(".obj", Grid());
			// Two meshes are imported; the second one's ID and its 100 vertices must survive a
			// save and reopen.
			PLMesh mesh = Import(".obj", Grid());
			int id = mesh.GetMeshID();
			string file = TempFile(".prt");
			Assert.True(Doc.Save(file));
			Doc.Close();
			Assert.Null(app.ActiveDoc);

			app.OpenDoc(file);
			PLMesh back = SelectFeature(Doc.Features.Last());
			Assert.Equal(id, back.GetMeshID());
			Assert.Equal(100, back.NumVertices());

			// A mesh deleted after the open stays deleted through the next save and open.
			Doc.Select(Doc.Features.Last());
			// Deleting one of the two and saving must leave a single document mesh after the next
			// reopen.
			Assert.True(Doc.Delete());
			Assert.True(Doc.Save(file));
			Doc.Close();
			app.OpenDoc(file);
			Assert.Single(ActiveDocument.GetDocumentMeshes());

			// In an assembly the component's mesh is drawn at the component's placement (0.5 along x).
			float x0 = Box().p0.x;
			ModelDoc2 part = Doc;
			AssemblyDoc assembly = app.NewAssembly();
			// The part is added to a new assembly with a transform that translates it 0.5 along x;
			// after a repaint, the box's min x must shift by exactly that.
			assembly.AddComponent(part, new MathTransform(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0.5, 0, 0, 1 }));
			((ModelView)assembly.ActiveView).Repaint();
			Assert.Equal(x0 + 0.5, Box().p0.x, 4);
			Assert.Empty(app.EventErrors);
		}

		[Fact]
		public void SuppressHidesDeleteRemovesAndUndoAfterDeleteWarns()
		{
			PLMesh mesh = Import(".obj", Grid());
			Feature feature = Doc.Features.Last();
			// Suppressing must switch the mesh's render mode to Hidden, and unsuppressing must
			// return it to Normal.
			feature.SetSuppressed(true);
			Assert.Equal(RenderMode.Hidden, mesh.GetRenderMode());
			feature.SetSuppressed(false);
			Assert.Equal(RenderMode.Normal, mesh.GetRenderMode());

			Doc.Select(feature);
			// Deleting removes the feature, the document's mesh entry and the render's mesh; undo
			// must then show the warning box.
			Assert.True(Doc.Delete());
			Assert.DoesNotContain(feature, Doc.Features);
			Assert.Empty(ActiveDocument.GetDocumentMeshes());
			Assert.Equal(0, addin.Render.NumMeshes());
			using (var d = new Dialogs())
			{
				Assert.True(Doc.Undo());
				Assert.Contains("Undoing deleted XTract Geometry detected|", d.All);
			}
			Assert.Empty(app.EventErrors);
		}

		[Fact]
		public void ClickOnAMeshInTheViewSelectsItsFeature()
		{
			Import(".obj", Grid());
			Doc.ClearSelection2(true);
			// A click on the grid's corner vertex: (0, 0) in the file, (-4.5, -4.5) once imported (centred).
			ModelView view = Doc.ActiveView;
			Click(-4.5, -4.5);
			view.Repaint();
			// Exactly the mesh's feature must be selected.
			Assert.Equal(new object[] { Doc.Features.Last() }, Doc.Selection);
		}

		[Fact]
		public void ShowHidePopupTogglesTheSelectedMeshOnly()
		{
			PLMesh other = Import(".obj", Grid());
			PLMesh mesh = Import(".obj", Grid());
			// The popup acts only on the selected mesh, the last one imported, and leaves the
			// other Normal; a second run shows it again.
			PopupItem popup = app.PopupItems.Single(p => p.Callback == "ShowHideMesh");
			Assert.True(popup.Enabled());
			popup.Run();
			Assert.Equal(RenderMode.Hidden, mesh.GetRenderMode());
			Assert.Equal(RenderMode.Normal, other.GetRenderMode());
			popup.Run();
			Assert.Equal(RenderMode.Normal, mesh.GetRenderMode());
		}
	}
}
