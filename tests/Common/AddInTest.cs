using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using jallaRen;
using PL;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Base for tests that run a job the way the host does: the host stand-in's application with the add-in
	/// connected and a new part open. Temp files made through TempFile are deleted afterwards. Settings
	/// persist between runs in the user's folder, so each test starts from and leaves the defaults.
	/// </summary>
	public abstract class AddInTest : IDisposable
	{
		protected readonly SldWorks app = new SldWorks();
		protected readonly SwAddin addin = new SwAddin();
		private readonly List<string> files = new List<string>();

		static AddInTest()
		{
			// Mono's file dialog opens in the folder it showed last, kept in the user's folder, and
			// refuses every name while that folder is gone: the tests' dialogs open in the temp folder.
			typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue")
				.Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });
		}

		protected AddInTest()
		{
			Assert.True(addin.ConnectToSW(app, 1));
			addin.mSettings.mS.Reset();
			app.NewPart();
		}

		public virtual void Dispose()
		{
			addin.mSettings.mS.Reset();
			addin.DisconnectFromSW();
			foreach (var f in files) File.Delete(f);
		}

		protected ModelDoc2 Doc => (ModelDoc2)app.ActiveDoc;

		protected string TempFile(string extension, string content = null)
		{
			var f = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N").Substring(0, 8) + extension);
			files.Add(f);
			if (content != null) File.WriteAllText(f, content);
			return f;
		}

		/// <summary>Selects the feature and gives the mesh the add-in finds selected.</summary>
		protected PLMesh SelectFeature(Feature f)
		{
			Doc.Select(f);
			return addin.GetSelectedMesh();
		}

		/// <summary>Imports the file's content as a mesh through the add-in and selects its feature.</summary>
		protected PLMesh Import(string extension, string content)
		{
			var f = TempFile(extension, content);
			addin.LoadMacroFeature(f, Path.GetFileName(f));
			return SelectFeature(Doc.Features.Last());
		}

		/// <summary>A 10 x 10 vertex grid in z = 0 (OBJ, quads), spacing 1.</summary>
		protected static string Grid()
		{
			var s = new System.Text.StringBuilder();
			for (int y = 0; y < 10; y++)
				for (int x = 0; x < 10; x++)
					s.Append("v " + x + " " + y + " 0\n");
			for (int i = 0; i < 89; i++)
				if (i % 10 != 9)
					s.Append("f " + (i + 1) + " " + (i + 2) + " " + (i + 12) + " " + (i + 11) + "\n");
			return s.ToString();
		}

		protected Control PageControl(string name) => addin.mUserPage.mPMPInterface.GetForm().Controls.Find(name, true).First();

		protected void Press(string button) => ((Button)PageControl(button)).PerformClick();

		protected GLSegment Box()
		{
			var b = new GLSegment();
			Assert.True(addin.Render.BoundingBox(ref b));
			return b;
		}

		/// <summary>The host-view pixel of world point (x, y) (pick view: top of stubs/PLNative/Geometry.cs).</summary>
		protected (int x, int y) Pixel(double x, double y)
		{
			var b = Box();
			double s = 1000 / Math.Max(b.p1.x - b.p0.x, b.p1.y - b.p0.y);
			return ((int)Math.Round(500 + (x - (b.p0.x + b.p1.x) / 2) * s), (int)Math.Round(500 - (y - (b.p0.y + b.p1.y) / 2) * s));
		}

		/// <summary>A left click in the host view at world point (x, y).</summary>
		protected void Click(double x, double y)
		{
			var (px, py) = Pixel(x, y);
			var mouse = Doc.ActiveView.Mouse;
			mouse.Press(px, py);
			mouse.Release(px, py);
		}

		/// <summary>Fills the name box of the open/save file dialog and presses Open/Save; false for other dialogs.</summary>
		protected static bool FileDialog(Form f, string names)
		{
			if (f.GetType().Name != "DialogForm") return false;
			f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = names;
			f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
			return true;
		}
	}
}
