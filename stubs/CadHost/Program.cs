// Part of the CAD host stand-in: the host program; it loads the add-in and shows one window.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;

namespace CadHost
{
	/// <summary>
	/// Starts the session, loads the first type marked with SwAddinAttribute that implements
	/// ISwAddin from the given or default DLL, connects it, opens a new part and runs one window.
	/// If the add-in refuses to connect, the window is never shown. Each user action goes through
	/// Act, which shows any exception in a message box and then rebuilds the command buttons,
	/// feature list and property page from the session's current state.
	/// </summary>
	static class Program
	{
		const int Cookie = 1;

		/// <summary>Loads jallaRen.dll from beside the program, or the add-in given as argument.</summary>
		[STAThread]
		static void Main(string[] args)
		{
			var app = new SldWorks();
			string dll = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "jallaRen.dll"));
			var type = Assembly.LoadFrom(dll).GetTypes().First(t => t.IsDefined(typeof(SwAddinAttribute), false) && typeof(ISwAddin).IsAssignableFrom(t));
			var addin = (ISwAddin)Activator.CreateInstance(type);
			var window = new HostWindow(app, addin, Cookie);
			if (!addin.ConnectToSW(app, Cookie))
				return;
			window.Act(() => app.NewPart());
			Application.Run(window);
		}
	}

	/// <summary>Command buttons, the feature list, the property page area and the graphics area of the active document.</summary>
	class HostWindow : Form
	{
		readonly SldWorks app;
		readonly int cookie;
		readonly FlowLayoutPanel commands = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
		readonly ListBox features = new ListBox { Dock = DockStyle.Left, Width = 200, SelectionMode = SelectionMode.MultiExtended };
		readonly Panel page = new Panel { Dock = DockStyle.Right, Width = 320, Visible = false }, pageArea = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
		readonly Button ok = new Button { Text = "OK", Dock = DockStyle.Left }, cancel = new Button { Text = "Cancel", Dock = DockStyle.Right };
		readonly Panel graphics = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
		bool refreshing;

		ModelDoc2 Doc => app.ActiveDoc;
		ModelView View => Doc?.ActiveView;

		public HostWindow(SldWorks app, ISwAddin addin, int cookie)
		{
			this.app = app; this.cookie = cookie;
			Text = "CAD host"; Size = new Size(1100, 700);
			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			page.Controls.AddRange(new Control[] { pageArea, buttons });
			ok.Click += (s, e) => Act(() => app.ActivePage?.Ok());
			cancel.Click += (s, e) => Act(() => app.ActivePage?.Cancel());
			Controls.AddRange(new Control[] { graphics, page, features, commands, Menu() });
			features.SelectedIndexChanged += (s, e) => { if (!refreshing) Act(() => SelectFeatures()); };
			features.DoubleClick += (s, e) => Act(() => { if (features.SelectedItem is Item i) app.EditFeature(i.F); });
			features.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) Popup(e.Location); };
			graphics.MouseDown += (s, e) => Mouse(e, true);
			graphics.MouseUp += (s, e) => Mouse(e, false);
			graphics.MouseMove += (s, e) => View?.Mouse.Move(e.X, e.Y);
			graphics.MouseWheel += (s, e) => View?.Mouse.Wheel(e.X, e.Y, e.Delta);
			graphics.Paint += (s, e) => { View?.Repaint(); e.Graphics.DrawString(Doc?.GetTitle() ?? "", Font, Brushes.Gray, 4, 4); };
			FormClosed += (s, e) => addin.DisconnectFromSW();
			CreateHandle();
			app.ViewWindow = graphics;
		}

		MenuStrip Menu()
		{
			var file = new ToolStripMenuItem("File");
			file.DropDownItems.Add("New Part", null, (s, e) => Act(() => app.NewPart()));
			file.DropDownItems.Add("Open...", null, (s, e) => Act(() => { using (var d = new OpenFileDialog()) if (d.ShowDialog(this) == DialogResult.OK) app.OpenDoc(d.FileName); }));
			file.DropDownItems.Add("Save", null, (s, e) => Act(() =>
			{
				if (Doc == null || Doc.Save()) return;
				using (var d = new SaveFileDialog { FileName = Doc.GetTitle() + ".prt" })
					if (d.ShowDialog(this) == DialogResult.OK) Doc.Save(d.FileName);
			}));
			file.DropDownItems.Add("Close", null, (s, e) => Act(() => Doc?.Close()));
			var edit = new ToolStripMenuItem("Edit");
			edit.DropDownItems.Add("Undo", null, (s, e) => Act(() => Doc?.Undo()));
			edit.DropDownItems.Add("Delete", null, (s, e) => Act(() => Doc?.Delete()));
			edit.DropDownItems.Add("Suppress / Unsuppress", null, (s, e) => Act(() => { foreach (var f in Doc?.Selection.OfType<Feature>() ?? new Feature[0]) f.SetSuppressed(!f.IsSuppressed); }));
			var menu = new MenuStrip();
			menu.Items.AddRange(new ToolStripItem[] { file, edit });
			MainMenuStrip = menu;
			return menu;
		}

		/// <summary>Runs a user action, shows its error, and refreshes the window.</summary>
		public void Act(Action action)
		{
			try { action(); }
			catch (Exception e) { MessageBox.Show(this, e.Message, "CAD host"); }
			RefreshWindow();
		}

		void Mouse(MouseEventArgs e, bool down)
		{
			if (View == null || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Middle)) return;
			bool middle = e.Button == MouseButtons.Middle;
			Act(() => { if (down) View.Mouse.Press(e.X, e.Y, middle); else View.Mouse.Release(e.X, e.Y, middle); });
		}

		void SelectFeatures()
		{
			Doc?.ClearSelection2(true);
			foreach (Item i in features.SelectedItems) Doc.Select(i.F, true);
		}

		void Popup(Point at)
		{
			var menu = new ContextMenuStrip();
			var f = (features.SelectedItem as Item)?.F;
			foreach (var p in app.PopupItems.Where(p => f != null && p.SelectType == f.selType && p.DocumentType == Doc.GetType() && p.CustomNames == f.GetTypeName2()))
				menu.Items.Add(p.Hint, null, (s, e) => Act(p.Run)).Enabled = Try(p.Enabled);
			if (menu.Items.Count > 0) menu.Show(features, at);
		}

		static bool Try(Func<bool> enabled)
		{
			try { return enabled(); } catch (Exception) { return false; }
		}

		/// <summary>Buttons (enabled by their enable methods), the feature list, the shown page, then a repaint.</summary>
		void RefreshWindow()
		{
			refreshing = true;
			var doc = Doc;
			Text = "CAD host - " + (doc?.GetTitle() ?? "no document");
			var items = app.CommandManager(cookie)?.Groups.Values.Where(g => g.Active).SelectMany(g => g.Items).ToList() ?? new System.Collections.Generic.List<CommandItem>();
			if (commands.Controls.Count != items.Count)
			{
				commands.Controls.Clear();
				foreach (var item in items)
				{
					var b = new Button { Text = item.Tooltip, AutoSize = true, Tag = item };
					b.Click += (s, e) => Act(item.Run);
					commands.Controls.Add(b);
				}
			}
			foreach (Button b in commands.Controls) b.Enabled = Try(((CommandItem)b.Tag).Enabled);
			// Read after the enable methods, as one of them may clear the selection.
			var selection = doc?.Selection;
			features.BeginUpdate();
			features.Items.Clear();
			foreach (var f in doc?.Features ?? new System.Collections.Generic.List<Feature>())
			{
				features.Items.Add(new Item { F = f });
				if (selection.Contains(f)) features.SetSelected(features.Items.Count - 1, true);
			}
			features.EndUpdate();
			var shown = app.ActivePage;
			var hosted = shown?.Controls.OfType<PropertyManagerPageWindowFromHandle>().Select(c => Control.FromHandle((IntPtr)c.Handle)).FirstOrDefault(c => c != null);
			if (hosted != null && hosted.Parent != pageArea)
				pageArea.Controls.Add(hosted);
			page.Visible = shown != null;
			cancel.Enabled = shown != null && shown.ButtonEnabled((int)swPropertyManagerPageButtonTypes_e.swPropertyManagerPageButton_Cancel);
			graphics.Invalidate();
			refreshing = false;
		}

		class Item
		{
			public Feature F;
			public override string ToString() => F.Name + (F.IsSuppressed ? " (suppressed)" : "");
		}
	}
}
