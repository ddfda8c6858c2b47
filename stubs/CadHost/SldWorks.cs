// Part of the CAD host stand-in: the application (documents, events, add-in callbacks), command manager, menus and property pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;

namespace SolidWorks.Interop.sldworks
{
	public interface ISldWorks
	{
		dynamic ActiveDoc { get; }
		object Frame();
		object GetFirstDocument();
		object GetMathUtility();
		object CreatePropertyManagerPage(string Title, int Options, object Handler, ref int Errors);
		int SendMsgToUser2(string Message, int Icon, int Buttons);
		int IsSame(object Object1, object Object2);
		bool SetAddinCallbackInfo(int ModuleHandle, object AddinCallbacks, int Cookie);
		ICommandManager GetCommandManager(int Cookie);
	}

	/// <summary>
	/// The application. Host actions: NewPart, NewAssembly, OpenDoc, ActivateDoc (and on documents Select, Delete,
	/// Undo, Save, Close). Events go to the handlers synchronously; a handler's exception is kept in EventErrors,
	/// as the host goes on without it.
	/// </summary>
	public class SldWorks : ISldWorks
	{
		internal readonly List<ModelDoc2> docs = new List<ModelDoc2>();
		ModelDoc2 active;
		int parts, assemblies;
		readonly int hostThread = Thread.CurrentThread.ManagedThreadId;
		readonly Frame frame;
		readonly MathUtility math = new MathUtility();
		readonly Dictionary<int, object> callbacks = new Dictionary<int, object>();
		readonly Dictionary<int, CommandManager> commandManagers = new Dictionary<int, CommandManager>();
		public readonly List<PropertyManagerPage2> Pages = new List<PropertyManagerPage2>();
		public readonly List<Exception> EventErrors = new List<Exception>();
		/// <summary>The host window's graphics area, if any: views report its handle and post repaints to it.</summary>
		public Control ViewWindow { get; set; }

		public SldWorks() { frame = new Frame { app = this }; }

		public event DSldWorksEvents_ActiveDocChangeNotifyEventHandler ActiveDocChangeNotify;
		public event DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler ActiveModelDocChangeNotify;
		public event DSldWorksEvents_DocumentLoadNotify2EventHandler DocumentLoadNotify2;
		public event DSldWorksEvents_FileOpenPreNotifyEventHandler FileOpenPreNotify;
		public event DSldWorksEvents_FileOpenNotify2EventHandler FileOpenNotify2;
		public event DSldWorksEvents_FileOpenPostNotifyEventHandler FileOpenPostNotify;
		public event DSldWorksEvents_FileNewPreNotifyEventHandler FileNewPreNotify;
		public event DSldWorksEvents_FileNewNotify2EventHandler FileNewNotify2;
		public event DSldWorksEvents_CommandOpenPreNotifyEventHandler CommandOpenPreNotify;

		public dynamic ActiveDoc => active;
		public object Frame() => frame;
		public object GetFirstDocument() => docs.FirstOrDefault();
		public object GetMathUtility() => math;
		/// <summary>
		/// Icon and Buttons are ignored in this stub: a plain OK box is shown and its DialogResult
		/// is returned as a number, unlike SOLIDWORKS, which shows the requested icon and buttons
		/// and answers with its own message-box result values.
		/// </summary>
		public int SendMsgToUser2(string Message, int Icon, int Buttons) => (int)MessageBox.Show(Message, "CAD host");
		public int IsSame(object Object1, object Object2) =>
			(int)(Object1 != null && ReferenceEquals(Object1, Object2) ? swObjectEquality.swObjectSame : swObjectEquality.swObjectNotSame);
		public bool SetAddinCallbackInfo(int ModuleHandle, object AddinCallbacks, int Cookie)
		{
			callbacks[Cookie] = AddinCallbacks;
			return AddinCallbacks != null;
		}
		public ICommandManager GetCommandManager(int Cookie) =>
			commandManagers.TryGetValue(Cookie, out var m) ? m : commandManagers[Cookie] = new CommandManager(this, Cookie);
		/// <summary>
		/// Title and Options are ignored here, and Errors is always set to Okay, whereas SOLIDWORKS
		/// uses them for the page caption and its buttons.
		/// </summary>
		public object CreatePropertyManagerPage(string Title, int Options, object Handler, ref int Errors)
		{
			var page = new PropertyManagerPage2((IPropertyManagerPage2Handler9)Handler);
			Pages.Add(page);
			Errors = (int)swPropertyManagerPageStatus_e.swPropertyManagerPage_Okay;
			return page;
		}

		public PropertyManagerPage2 ActivePage => Pages.FirstOrDefault(p => p.IsShown);
		public CommandManager CommandManager(int cookie) => commandManagers.TryGetValue(cookie, out var m) ? m : null;
		public IReadOnlyList<PopupItem> PopupItems => frame.Items;

		/// <summary>Host action: File, New part (FileNewPreNotify, DocumentLoadNotify2, FileNewNotify2, ActiveDocChangeNotify).</summary>
		public PartDoc NewPart() => (PartDoc)NewDoc(swDocumentTypes_e.swDocPART);
		public AssemblyDoc NewAssembly() => (AssemblyDoc)NewDoc(swDocumentTypes_e.swDocASSEMBLY);
		ModelDoc2 NewDoc(swDocumentTypes_e type)
		{
			Raise(this, nameof(FileNewPreNotify), (int)type, "");
			ModelDoc2 d = type == swDocumentTypes_e.swDocPART ? (ModelDoc2)new PartDoc(this, "Part" + ++parts, true) : new AssemblyDoc(this, "Assem" + ++assemblies, true);
			docs.Add(d);
			active = d;
			Raise(this, nameof(DocumentLoadNotify2), d.GetTitle(), "");
			Raise(this, nameof(FileNewNotify2), d, (int)type, "");
			RaiseActiveChanged();
			return d;
		}

		/// <summary>
		/// Host action: File, Open (FileOpenPreNotify, FileOpenNotify2, DocumentLoadNotify2, LoadFromStorageNotify,
		/// FileOpenPostNotify, ActiveDocChangeNotify). A document open already is activated; one loaded only as a
		/// component is shown with the same notices, except LoadFromStorageNotify, as nothing is read again.
		/// </summary>
		public ModelDoc2 OpenDoc(string file)
		{
			file = Path.GetFullPath(file);
			var d = docs.FirstOrDefault(x => x.path == file);
			if (d != null && !d.Hidden) { ActivateDoc(d); return d; }
			bool load = d == null;
			if (load && (!File.Exists(file) || (d = ModelDoc2.ReadFile(this, file)) == null)) return null;
			Raise(this, nameof(FileOpenPreNotify), file);
			if (load) docs.Add(d);
			d.Hidden = false;
			Raise(this, nameof(FileOpenNotify2), file);
			active = d;
			Raise(this, nameof(DocumentLoadNotify2), d.GetTitle(), file);
			if (load) d.Raise(nameof(PartDoc.LoadFromStorageNotify));
			Raise(this, nameof(FileOpenPostNotify), file);
			RaiseActiveChanged();
			return d;
		}

		/// <summary>Host action: bring an open document to the front (ActiveDocChangeNotify).</summary>
		public void ActivateDoc(ModelDoc2 d)
		{
			if (active == d) return;
			active = d;
			RaiseActiveChanged();
		}

		void RaiseActiveChanged()
		{
			Raise(this, nameof(ActiveDocChangeNotify));
			Raise(this, nameof(ActiveModelDocChangeNotify));
		}

		/// <summary>A part an assembly refers to: the open one, else loaded without events, hidden (found by path, else beside the assembly).</summary>
		internal ModelDoc2 LoadComponent(string file, string assemblyDir)
		{
			if (!File.Exists(file)) file = Path.Combine(assemblyDir, Path.GetFileName(file));
			file = Path.GetFullPath(file);
			var d = docs.FirstOrDefault(x => x.path == file);
			if (d == null && File.Exists(file) && (d = ModelDoc2.ReadFile(this, file)) != null)
			{
				d.Hidden = true;
				docs.Add(d);
			}
			return d;
		}

		internal void Removed(ModelDoc2 d)
		{
			docs.Remove(d);
			if (active != d) return;
			active = docs.FirstOrDefault(x => !x.Hidden);
			RaiseActiveChanged();
		}

		internal object Next(ModelDoc2 d)
		{
			int i = docs.IndexOf(d);
			return i >= 0 && i + 1 < docs.Count ? docs[i + 1] : null;
		}

		internal bool OnHostThread => Thread.CurrentThread.ManagedThreadId == hostThread;

		/// <summary>Calls the handlers of the owner's event one by one; the last non-zero answer is returned.</summary>
		internal int Raise(object owner, string evt, params object[] args)
		{
			var d = (Delegate)owner.GetType().GetField(evt, BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(owner);
			int answer = 0;
			foreach (var h in d?.GetInvocationList() ?? new Delegate[0])
			{
				try
				{
					if (h.DynamicInvoke(args) is int r && r != 0) answer = r;
				}
				catch (TargetInvocationException e)
				{
					EventErrors.Add(e.InnerException);
					Console.Error.WriteLine("CAD host: " + evt + " handler failed: " + e.InnerException);
				}
			}
			return answer;
		}

		/// <summary>Calls a parameterless public method of the add-in's callback object by name, as the host does for commands.</summary>
		public object CallAddin(int cookie, string method)
		{
			var target = callbacks[cookie];
			try
			{
				return target.GetType().GetMethod(method, Type.EmptyTypes).Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>The add-in object registered with SetAddinCallbackInfo that implements the macro feature's ProgId.</summary>
		internal ISwComFeature ComFeature(string progId) =>
			callbacks.Values.OfType<ISwComFeature>().FirstOrDefault(c => c.GetType().FullName == progId);

		/// <summary>Host action: edit a macro feature (calls the add-in's Edit).</summary>
		public object EditFeature(Feature f) =>
			f.definition is MacroFeatureData m ? ComFeature(m.ProgId)?.Edit(this, f.doc, f) : null;
	}

	/// <summary>A command or popup entry whose callback and enable method are called by name on the add-in.</summary>
	public abstract class AddinCall
	{
		internal SldWorks app;
		public int Cookie { get; internal set; }
		public string Callback { get; internal set; }
		public string Enable { get; internal set; }
		/// <summary>No enable method, or one answering true or non-zero.</summary>
		public bool Enabled()
		{
			if (string.IsNullOrEmpty(Enable)) return true;
			object r = app.CallAddin(Cookie, Enable);
			return r is bool b ? b : Convert.ToInt32(r) != 0;
		}
		public void Run() => app.CallAddin(Cookie, Callback);
	}

	public class CommandItem : AddinCall
	{
		public string Tooltip;
		public int Id;
	}

	public class PopupItem : AddinCall
	{
		public int DocumentType, SelectType;
		public string Hint, CustomNames;
	}

	public interface ICommandManager
	{
		dynamic CreateCommandGroup2(int UserID, string Title, string ToolTip, string Hint, int Position, bool IgnorePreviousVersion, ref int Errors);
		CommandTab GetCommandTab(int DocumentType, string Title);
		bool RemoveCommandTab(CommandTab Tab);
		CommandTab AddCommandTab(int DocumentType, string Title);
		int RemoveCommandGroup(int UserID);
	}

	public class CommandManager : ICommandManager
	{
		readonly SldWorks app;
		readonly int cookie;
		internal int lastCommandId;
		public readonly Dictionary<int, CommandGroup> Groups = new Dictionary<int, CommandGroup>();
		public readonly List<CommandTab> Tabs = new List<CommandTab>();
		internal CommandManager(SldWorks app, int cookie) { this.app = app; this.cookie = cookie; }

		public dynamic CreateCommandGroup2(int UserID, string Title, string ToolTip, string Hint, int Position, bool IgnorePreviousVersion, ref int Errors)
		{
			// Errors is always zero here, and Title, ToolTip, Hint and Position are dropped; the
			// new group replaces any group with the same UserID.
			Errors = 0;
			return Groups[UserID] = new CommandGroup(this, app, cookie);
		}
		public CommandTab GetCommandTab(int DocumentType, string Title) => Tabs.FirstOrDefault(t => t.DocumentType == DocumentType && t.Title == Title);
		public bool RemoveCommandTab(CommandTab Tab) => Tabs.Remove(Tab);
		public CommandTab AddCommandTab(int DocumentType, string Title)
		{
			var t = new CommandTab { DocumentType = DocumentType, Title = Title };
			Tabs.Add(t);
			return t;
		}
		public int RemoveCommandGroup(int UserID) => Groups.Remove(UserID) ? 1 : 0;
	}

	public interface ICommandGroup
	{
		string LargeIconList { get; set; }
		string SmallIconList { get; set; }
		string LargeMainIcon { get; set; }
		string SmallMainIcon { get; set; }
		int AddCommandItem2(string Name, int Position, string HintString, string ToolTip, int ImageListIndex, string CallbackFunction, string EnableMethod, int UserID, int MenuTBOption);
		bool HasToolbar { get; set; }
		bool HasMenu { get; set; }
		bool Activate();
		int get_CommandID(int Index);
	}

	public class CommandGroup : ICommandGroup
	{
		readonly CommandManager manager;
		readonly SldWorks app;
		readonly int cookie;
		public readonly List<CommandItem> Items = new List<CommandItem>();
		internal CommandGroup(CommandManager manager, SldWorks app, int cookie) { this.manager = manager; this.app = app; this.cookie = cookie; }
		public string LargeIconList { get; set; }
		public string SmallIconList { get; set; }
		public string LargeMainIcon { get; set; }
		public string SmallMainIcon { get; set; }
		public bool HasToolbar { get; set; }
		public bool HasMenu { get; set; }
		public bool Active { get; private set; }
		public int AddCommandItem2(string Name, int Position, string HintString, string ToolTip, int ImageListIndex, string CallbackFunction, string EnableMethod, int UserID, int MenuTBOption)
		{
			Items.Add(new CommandItem
			{
				app = app, Cookie = cookie, Tooltip = ToolTip, Callback = CallbackFunction, Enable = EnableMethod, Id = ++manager.lastCommandId
			});
			return Items.Count - 1;
		}
		/// <summary>
		/// This only sets a flag in the stub; no menu or toolbar is built, unlike SOLIDWORKS, where
		/// Activate creates the group's user interface.
		/// </summary>
		public bool Activate() => Active = true;
		public int get_CommandID(int Index) => Items[Index].Id;
	}

	public class CommandTab
	{
		public int DocumentType;
		public string Title;
		public readonly List<CommandTabBox> Boxes = new List<CommandTabBox>();
		public CommandTabBox AddCommandTabBox()
		{
			var b = new CommandTabBox();
			Boxes.Add(b);
			return b;
		}
		/// <summary>Splits the box before the command: the command and those after it move to a new box, which is returned.</summary>
		public CommandTabBox AddSeparator(CommandTabBox Box, int ID)
		{
			int i = Box.Ids.IndexOf(ID);
			if (i < 0) return Box;
			var b = new CommandTabBox();
			b.Ids.AddRange(Box.Ids.Skip(i));
			Box.Ids.RemoveRange(i, Box.Ids.Count - i);
			Boxes.Insert(Boxes.IndexOf(Box) + 1, b);
			return b;
		}
	}

	public class CommandTabBox
	{
		public readonly List<int> Ids = new List<int>();
		public bool AddCommands(object CommandIDs, object TextType)
		{
			// TextType is ignored in this stub, so the text display chosen for the commands has no
			// effect.
			Ids.AddRange((int[])CommandIDs);
			return true;
		}
	}

	public class Frame
	{
		internal readonly List<PopupItem> Items = new List<PopupItem>();
		internal SldWorks app;
		public bool AddMenuPopupIcon2(int DocumentType, int SelectType, string HintString, int Identifier, string CallbackFunction, string EnableMethod, string CustomNames, string BitmapFileName)
		{
			// BitmapFileName is ignored here, so no icon is kept for the popup entry.
			Items.Add(new PopupItem { app = app, DocumentType = DocumentType, SelectType = SelectType, Hint = HintString, Cookie = Identifier, Callback = CallbackFunction, Enable = EnableMethod, CustomNames = CustomNames });
			return true;
		}
	}

	public interface IPropertyManagerPage2
	{
		int Show();
		bool EnableButton(int ButtonType, bool Enable);
		void Close(bool Okay);
		object AddControl(short ID, short ControlType, string Caption, short LeftAlign, int Options, string Tip);
	}

	/// <summary>Close(ok), also the host's OK and Cancel, calls the handler's OnClose with the reason and then AfterClose, only while shown.</summary>
	public class PropertyManagerPage2 : IPropertyManagerPage2
	{
		readonly IPropertyManagerPage2Handler9 handler;
		readonly Dictionary<int, bool> buttons = new Dictionary<int, bool>();
		public readonly List<PropertyManagerPageWindowFromHandle> Controls = new List<PropertyManagerPageWindowFromHandle>();
		internal PropertyManagerPage2(IPropertyManagerPage2Handler9 handler) { this.handler = handler; }
		public bool IsShown { get; private set; }
		/// <summary>
		/// Show only marks the page as shown in this stub; the handler's AfterActivation is not
		/// called, as SOLIDWORKS does once the page is displayed.
		/// </summary>
		public int Show() { IsShown = true; return 0; }
		public bool EnableButton(int ButtonType, bool Enable) { buttons[ButtonType] = Enable; return true; }
		public bool ButtonEnabled(int buttonType) => !buttons.TryGetValue(buttonType, out bool e) || e;
		public void Close(bool Okay)
		{
			if (!IsShown) return;
			IsShown = false;
			handler?.OnClose((int)(Okay ? swPropertyManagerPageCloseReasons_e.swPropertyManagerPageClose_Okay : swPropertyManagerPageCloseReasons_e.swPropertyManagerPageClose_Cancel));
			handler?.AfterClose();
		}
		public void Ok() => Close(true);
		public void Cancel() => Close(false);
		public object AddControl(short ID, short ControlType, string Caption, short LeftAlign, int Options, string Tip)
		{
			// Only window-from-handle controls are made in this stub; every other control type
			// gives null, while SOLIDWORKS creates them all.
			if (ControlType != (short)swPropertyManagerPageControlType_e.swControlType_WindowFromHandle) return null;
			var c = new PropertyManagerPageWindowFromHandle();
			Controls.Add(c);
			return c;
		}
	}

	public interface IPropertyManagerPageControl
	{
		int BackgroundColor { get; }
	}

	public interface IPropertyManagerPageWindowFromHandle
	{
		int Height { get; set; }
		bool SetWindowHandle(int Handle);
	}

	public class PropertyManagerPageWindowFromHandle : IPropertyManagerPageControl, IPropertyManagerPageWindowFromHandle
	{
		/// <summary>The page's colour: the host window's page area keeps the system colour.</summary>
		public int BackgroundColor => ColorTranslator.ToWin32(SystemColors.Control);
		public int Height { get; set; }
		/// <summary>The hosted window; the host finds the control with Control.FromHandle.</summary>
		public int Handle { get; private set; }
		public bool SetWindowHandle(int Handle) { this.Handle = Handle; return Handle != 0; }
	}

	/// <summary>Named only by code of the add-in that nothing calls; the stand-in never makes one.</summary>
	public abstract class PropertyManagerPageSelectionbox
	{
		public abstract bool SingleEntityOnly { set; }
		public abstract int Mark { set; }
		public abstract bool SetSelectionFilters(object SelType);
	}
}
