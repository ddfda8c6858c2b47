// Part of the CAD host stand-in: documents (part, assembly), their selection, storage streams, undo, save and open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
	/// <summary>
	/// Holds one open document's features, selection, undo steps and named storage streams, and
	/// writes and reads that document as a binary file. Host actions such as Select, Delete, Undo
	/// and Save change this state and announce each change through Raise, which passes the event to
	/// the session object. A delete or insert pushes a list of reverse actions, and Undo runs that
	/// list from last to first. A file holds a header string, the document type, integer
	/// preferences, part bodies or assembly component references, features and then streams, and
	/// ReadFile must read them back in that same order. An assembly saves its component parts along
	/// with itself, and on close it closes hidden parts that no other open assembly still uses.
	/// </summary>
	public interface IModelDoc2
	{
		void GraphicsRedraw2();
		int GetType();
		dynamic ActiveView { get; }
		dynamic FeatureManager { get; }
		dynamic Extension { get; }
		dynamic SelectionManager { get; }
		dynamic SketchManager { get; }
		dynamic ModelViewManager { get; }
		dynamic FirstFeature();
		object GetNext();
		string GetTitle();
		string GetPathName();
		void ClearSelection2(bool All);
		void ClearSelection();
		void ViewZoomtofit2();
		void Insert3DSketch2(bool UpdateEditRebuild);
		void InsertSketch2(bool UpdateEditRebuild);
		bool DeleteSelection(bool Confirm);
		void ClearUndoList();
		void SetSaveFlag();
		object IGet3rdPartyStorage(string StreamName, bool IsStoring);
		void IRelease3rdPartyStorage(string StreamName);
		dynamic CreatePlaneFixed2(object P1, object P2, object P3, bool UseGlobal);
		void UnBlankRefGeom();
		bool InsertAxis2(bool AutoSize);
		object GetActiveSketch2();
	}

	/// <summary>One open document. Host actions: Select, Delete, Undo, Save, Close, AddCoordinateSystem.</summary>
	public class ModelDoc2 : IModelDoc2
	{
		internal const double PlaneHalfSize = 0.05;
		// Command ids the host sends with CommandOpenPreNotify.
		public const int UndoCommand = 586, DeleteCommand = 16;
		const string Magic = "CADHOST-DOCUMENT-1";
		internal readonly SldWorks app;
		readonly swDocumentTypes_e type;
		internal string title, path;
		public readonly List<Feature> Features = new List<Feature>();
		internal readonly Dictionary<string, MemoryStream> storage = new Dictionary<string, MemoryStream>();
		readonly Stack<List<Action>> undo = new Stack<List<Action>>();
		readonly Dictionary<string, int> counters = new Dictionary<string, int>();
		internal readonly SelectionMgr sel = new SelectionMgr();
		internal readonly SketchManager sketches;
		internal readonly ModelDocExtension ext;
		readonly FeatureManager features;
		readonly ModelViewManager views = new ModelViewManager();
		internal readonly ModelView view;

		internal ModelDoc2(SldWorks app, swDocumentTypes_e type, string title, bool planes)
		{
			this.app = app; this.type = type; this.title = title;
			sketches = new SketchManager(this); ext = new ModelDocExtension(this); features = new FeatureManager(this); view = new ModelView(this);
			if (!planes) return;
			double[] o = { 0, 0, 0 }, x = { 1, 0, 0 }, y = { 0, 1, 0 }, z = { 0, 0, -1 };
			foreach (var p in new[] { ("Front Plane", x, y), ("Top Plane", x, z), ("Right Plane", z, y) })
				Features.Add(new Feature(this, p.Item1, "RefPlane", swSelectType_e.swSelDATUMPLANES, RefPlane.FromFrame(o, p.Item2, p.Item3, PlaneHalfSize)));
		}

		public bool Dirty { get; internal set; }
		/// <summary>Loaded only as a component of an assembly.</summary>
		public bool Hidden { get; internal set; }
		public object[] Selection => sel.items.Select(i => i.obj).ToArray();

		public void GraphicsRedraw2() => view.GraphicsRedraw(null);
		public new int GetType() => (int)type;
		public dynamic ActiveView => view;
		public dynamic FeatureManager => features;
		public dynamic Extension => ext;
		public dynamic SelectionManager => sel;
		public dynamic SketchManager => sketches;
		public dynamic ModelViewManager => views;
		public dynamic FirstFeature() => Features.FirstOrDefault();
		public object GetNext() => app.Next(this);
		public string GetTitle() => title;
		public string GetPathName() => path ?? "";
		public dynamic FeatureByName(string Name) => Features.FirstOrDefault(f => f.Name == Name);
		public void ClearSelection2(bool All)
		{
			if (sel.items.Count == 0) return;
			sel.items.Clear();
			Raise(nameof(PartDoc.NewSelectionNotify));
		}
		public void ClearSelection() => ClearSelection2(true);
		public void ViewZoomtofit2() { } // the stand-in has no camera
		public void Insert3DSketch2(bool UpdateEditRebuild) => sketches.Insert3DSketch(UpdateEditRebuild);
		public void InsertSketch2(bool UpdateEditRebuild) => sketches.InsertSketch(UpdateEditRebuild);
		public object GetActiveSketch2() => sketches.active;
		public void SetSaveFlag() => Dirty = true;
		public void ClearUndoList() => undo.Clear();
		public void UnBlankRefGeom() { } // the stand-in never blanks reference geometry

		/// <summary>Storing gives a fresh empty stream under the name; reading gives the stored one, or null.</summary>
		public object IGet3rdPartyStorage(string StreamName, bool IsStoring)
		{
			if (IsStoring)
				storage[StreamName] = new MemoryStream();
			return storage.TryGetValue(StreamName, out var s) ? new ComStream(s) : null;
		}
		public void IRelease3rdPartyStorage(string StreamName) { } // memory streams hold nothing to release

		public dynamic CreatePlaneFixed2(object P1, object P2, object P3, bool UseGlobal)
		{
			double[] a = (double[])P1, b = (double[])P2, c = (double[])P3;
			var x = V.Unit(V.Sub(b, a));
			var n = x == null ? null : V.Unit(V.Cross(x, V.Sub(c, a)));
			if (n == null) return null;
			var y = V.Cross(n, x);
			var uv = new[] { a, b, c }.Select(p => new[] { V.Dot(V.Sub(p, a), x), V.Dot(V.Sub(p, a), y) }).ToList();
			double u0 = uv.Min(q => q[0]), u1 = uv.Max(q => q[0]), v0 = uv.Min(q => q[1]), v1 = uv.Max(q => q[1]);
			double[] At(double u, double v) => V.Add(a, V.Add(V.Mul(x, u), V.Mul(y, v)));
			return AddPlane(new RefPlane(new[] { At(u0, v0), At(u1, v0), At(u1, v1), At(u0, v1) }));
		}

		/// <summary>An axis through the two selected sketch points.</summary>
		public bool InsertAxis2(bool AutoSize)
		{
			// AutoSize is ignored, and only a pair of selected sketch points yields an axis here;
			// SolidWorks also builds an axis from other selections, such as an edge or two planes.
			var pts = sel.items.Select(i => i.obj).OfType<SketchPoint>().Take(2).Select(p => p.Model()).ToList();
			if (pts.Count < 2 || V.Len(V.Sub(pts[1], pts[0])) < 1e-12) return false;
			AddFeature(new Feature(this, UniqueName("Axis", true), "RefAxis", swSelectType_e.swSelAXES, new RefAxis(pts[0].Concat(pts[1]).ToArray())));
			return true;
		}

		/// <summary>
		/// Confirm is ignored, so no confirmation dialog ever appears; SolidWorks asks the user
		/// before deleting when Confirm is true.
		/// </summary>
		public bool DeleteSelection(bool Confirm)
		{
			var step = new List<Action>();
			int entity = (int)swNotifyEntityType_e.swNotifyFeature;
			foreach (var obj in Selection)
			{
				if (obj is Feature f && f.doc.Features.Contains(f))
				{
					var owner = f.doc;
					if (owner.Raise(nameof(PartDoc.DeleteItemPreNotify), entity, f.Name) != 0) continue;
					int i = owner.Features.IndexOf(f);
					owner.Features.RemoveAt(i);
					if (owner.sketches.active == f) owner.sketches.active = null;
					step.Add(() => owner.Features.Insert(Math.Min(i, owner.Features.Count), f));
					owner.Dirty = true;
					owner.Raise(nameof(PartDoc.DeleteItemNotify), entity, f.Name);
				}
				else if (obj is SketchSegment s && s.sketch.Segments.Remove(s))
					step.Add(() => s.sketch.Segments.Add(s));
				else if (obj is SketchPoint p && p.sketch.Points.Remove(p))
					step.Add(() => p.sketch.Points.Add(p));
			}
			ClearSelection2(true);
			if (step.Count > 0) { undo.Push(step); Dirty = true; }
			return step.Count > 0;
		}

		/// <summary>Host action: select an object (a feature, also of another document, a sketch point or segment, a face).</summary>
		public bool Select(object obj, bool append = false, int mark = 0)
		{
			int t = SelectionMgr.TypeOf(obj);
			if (t == 0) return false;
			if (!append) sel.items.Clear();
			sel.items.RemoveAll(i => i.obj == obj);
			sel.items.Add(new SelectionMgr.Item { obj = obj, type = t, mark = mark });
			Raise(nameof(PartDoc.NewSelectionNotify));
			return true;
		}

		/// <summary>Host action: the user's Delete command (CommandOpenPreNotify may refuse it).</summary>
		public bool Delete() => app.Raise(app, nameof(SldWorks.CommandOpenPreNotify), DeleteCommand, 0) == 0 && DeleteSelection(true);

		/// <summary>Host action: the user's Undo command; reverts the last insert or delete, then UndoPostNotify.</summary>
		public bool Undo()
		{
			if (app.Raise(app, nameof(SldWorks.CommandOpenPreNotify), UndoCommand, 0) != 0 || undo.Count == 0) return false;
			var step = undo.Pop();
			for (int i = step.Count - 1; i >= 0; i--) step[i]();
			Dirty = true;
			Raise(nameof(PartDoc.UndoPostNotify));
			return true;
		}

		/// <summary>Host helper: a coordinate system feature with the given transform.</summary>
		public Feature AddCoordinateSystem(MathTransform transform) =>
			AddFeature(new Feature(this, UniqueName("Coordinate System", true), "CoordSys", swSelectType_e.swSelCOORDSYS, null, new CoordinateSystemFeatureData(transform)));

		/// <summary>Host action: SaveToStorageNotify, then the document (an assembly first writes its component parts) goes to the file.</summary>
		public bool Save(string file = null)
		{
			file = file ?? path;
			if (string.IsNullOrEmpty(file)) return false;
			file = Path.GetFullPath(file);
			Raise(nameof(PartDoc.SaveToStorageNotify));
			if (this is AssemblyDoc a)
				foreach (var m in a.Components.Select(c => c.model).Distinct())
					m.WriteFile(m.path ?? Path.Combine(Path.GetDirectoryName(file), m.title + ".prt"));
			WriteFile(file);
			return true;
		}

		/// <summary>Host action: DestroyNotify2 on the view and the document, then the document leaves the session.</summary>
		public void Close()
		{
			if (!app.docs.Contains(this)) return;
			int destroy = (int)swDestroyNotifyType_e.swDestroyNotifyDestroy;
			app.Raise(view, nameof(ModelView.DestroyNotify2), destroy);
			Raise(nameof(PartDoc.DestroyNotify2), destroy);
			app.Removed(this);
			if (this is AssemblyDoc a)
				foreach (var m in a.Components.Select(c => c.model).Distinct().ToList())
					if (m.Hidden && !app.docs.OfType<AssemblyDoc>().Any(d => d.Components.Any(c => c.model == m)))
						m.Close();
		}

		internal int Raise(string evt, params object[] args) => app.Raise(this, evt, args);

		internal Feature AddFeature(Feature f)
		{
			Features.Add(f);
			undo.Push(new List<Action> { () => Features.Remove(f) });
			Dirty = true;
			return f;
		}

		internal RefPlane AddPlane(RefPlane p)
		{
			AddFeature(new Feature(this, UniqueName("Plane", true), "RefPlane", swSelectType_e.swSelDATUMPLANES, p));
			return p;
		}

		internal string UniqueName(string name, bool numbered)
		{
			string s = name;
			int n = counters.TryGetValue(name, out int c) ? c : 0;
			while (numbered || Features.Any(f => f.Name == s)) { s = name + ++n; numbered = false; }
			counters[name] = n;
			return s;
		}

		#region File format: preferences, bodies or components, features, storage streams
		internal void WriteFile(string file)
		{
			file = Path.GetFullPath(file);
			using (var w = new BinaryWriter(File.Create(file)))
			{
				w.Write(Magic);
				w.Write((int)type);
				w.Write(ext.prefs.Count);
				foreach (var kv in ext.prefs) { w.Write(kv.Key); w.Write(kv.Value); }
				WriteContent(w);
				w.Write(Features.Count);
				foreach (var f in Features) WriteFeature(w, f);
				w.Write(storage.Count);
				foreach (var kv in storage) { w.Write(kv.Key); var b = kv.Value.ToArray(); w.Write(b.Length); w.Write(b); }
			}
			path = file;
			title = Path.GetFileNameWithoutExtension(file);
			Dirty = false;
		}

		internal static ModelDoc2 ReadFile(SldWorks app, string file)
		{
			using (var r = new BinaryReader(File.OpenRead(file)))
			{
				if (r.ReadString() != Magic) return null;
				var type = (swDocumentTypes_e)r.ReadInt32();
				string title = Path.GetFileNameWithoutExtension(file);
				ModelDoc2 d = type == swDocumentTypes_e.swDocASSEMBLY ? (ModelDoc2)new AssemblyDoc(app, title, false) : new PartDoc(app, title, false);
				d.path = file;
				for (int n = r.ReadInt32(); n > 0; n--) d.ext.prefs[r.ReadInt32()] = r.ReadInt32();
				d.ReadContent(r, file);
				for (int n = r.ReadInt32(); n > 0; n--) d.Features.Add(d.ReadFeature(r));
				for (int n = r.ReadInt32(); n > 0; n--)
				{
					var s = d.storage[r.ReadString()] = new MemoryStream();
					var b = r.ReadBytes(r.ReadInt32());
					s.Write(b, 0, b.Length);
				}
				return d;
			}
		}

		internal virtual void WriteContent(BinaryWriter w) { }
		internal virtual void ReadContent(BinaryReader r, string file) { }

		internal static void WriteD(BinaryWriter w, IEnumerable<double> d)
		{
			var a = d.ToArray();
			w.Write(a.Length);
			foreach (var x in a) w.Write(x);
		}
		internal static double[] ReadD(BinaryReader r) => Enumerable.Range(0, r.ReadInt32()).Select(i => r.ReadDouble()).ToArray();

		void WriteFeature(BinaryWriter w, Feature f)
		{
			w.Write(f.GetTypeName2()); w.Write(f.Name); w.Write(f.IsSuppressed);
			switch (f.specific ?? f.definition)
			{
				case RefPlane p: WriteD(w, p.c.SelectMany(q => q)); break;
				case RefAxis a: WriteD(w, a.ends); break;
				case CoordinateSystemFeatureData c: WriteD(w, c.transform.a); break;
				case MacroFeatureData m:
					w.Write(m.ProgId ?? ""); w.Write(m.Names.Length);
					for (int i = 0; i < m.Names.Length; i++) { w.Write(m.Names[i]); w.Write(m.Types[i]); w.Write(m.Values[i]); }
					break;
				case Sketch s:
					WriteD(w, s.o.Concat(s.x).Concat(s.y));
					w.Write(s.reference is Feature rf ? rf.Name : "");
					var face = s.reference as Face2;
					w.Write(face == null ? -1 : ((PartDoc)this).Bodies.IndexOf(face.body));
					w.Write(face == null ? -1 : face.body.Faces.IndexOf(face));
					w.Write(s.Points.Count);
					foreach (var p in s.Points) WriteD(w, new[] { p.X, p.Y, p.Z });
					w.Write(s.Segments.Count);
					foreach (var g in s.Segments)
					{
						w.Write(g.GetType()); w.Write(g.ConstructionGeometry); w.Write((g as SketchArc)?.dir ?? 0);
						WriteD(w, g.Points.SelectMany(p => new[] { p.X, p.Y, p.Z }));
					}
					break;
			}
		}

		Feature ReadFeature(BinaryReader r)
		{
			string kind = r.ReadString(), name = r.ReadString();
			bool suppressed = r.ReadBoolean();
			Feature f;
			switch (kind)
			{
				case "RefPlane":
					var c = ReadD(r);
					f = new Feature(this, name, kind, swSelectType_e.swSelDATUMPLANES, new RefPlane(new[] { 0, 3, 6, 9 }.Select(i => V.At(c, i)).ToArray()));
					break;
				case "RefAxis": f = new Feature(this, name, kind, swSelectType_e.swSelAXES, new RefAxis(ReadD(r))); break;
				case "CoordSys": f = new Feature(this, name, kind, swSelectType_e.swSelCOORDSYS, null, new CoordinateSystemFeatureData(new MathTransform(ReadD(r)))); break;
				case "MacroFeature":
					string progId = r.ReadString();
					int n = r.ReadInt32();
					string[] names = new string[n], values = new string[n];
					int[] types = new int[n];
					for (int i = 0; i < n; i++) { names[i] = r.ReadString(); types[i] = r.ReadInt32(); values[i] = r.ReadString(); }
					f = new Feature(this, name, kind, swSelectType_e.swSelBODYFEATURES, null, new MacroFeatureData(progId, names, types, values));
					break;
				default:
					var b = ReadD(r);
					string plane = r.ReadString();
					int bi = r.ReadInt32(), fi = r.ReadInt32();
					object reference = plane != "" ? Features.FirstOrDefault(x => x.Name == plane) : bi >= 0 ? ((PartDoc)this).Bodies[bi].Faces[fi] : null;
					var s = new Sketch(this, name, kind == "3DSketch", reference, V.At(b, 0), V.At(b, 3), V.At(b, 6));
					for (int k = r.ReadInt32(); k > 0; k--) { var p = ReadD(r); s.Points.Add(new SketchPoint(s, p[0], p[1], p[2])); }
					for (int k = r.ReadInt32(); k > 0; k--)
					{
						var t = (swSketchSegments_e)r.ReadInt32();
						bool construction = r.ReadBoolean();
						int dir = r.ReadInt32();
						var p = ReadD(r);
						SketchSegment g = t == swSketchSegments_e.swSketchLINE ? new SketchLine(s, V.At(p, 0), V.At(p, 3))
							: t == swSketchSegments_e.swSketchARC ? new SketchArc(s, V.At(p, 0), V.At(p, 3), V.At(p, 6), dir)
							: (SketchSegment)new SketchSpline(s, p);
						g.ConstructionGeometry = construction;
						s.Segments.Add(g);
					}
					f = s;
					break;
			}
			f.IsSuppressed = suppressed;
			return f;
		}
		#endregion
	}

	public class PartDoc : ModelDoc2
	{
		public readonly List<Body2> Bodies = new List<Body2>();
		internal PartDoc(SldWorks app, string title, bool planes) : base(app, swDocumentTypes_e.swDocPART, title, planes) { }

		public event DPartDocEvents_NewSelectionNotifyEventHandler NewSelectionNotify;
		public event DPartDocEvents_UndoPostNotifyEventHandler UndoPostNotify;
		public event DPartDocEvents_DeleteItemNotifyEventHandler DeleteItemNotify;
		public event DPartDocEvents_DeleteItemPreNotifyEventHandler DeleteItemPreNotify;
		public event DPartDocEvents_SuppressionStateChangeNotifyEventHandler SuppressionStateChangeNotify;
		public event DPartDocEvents_ActiveViewChangeNotifyEventHandler ActiveViewChangeNotify;
		public event DPartDocEvents_DestroyNotify2EventHandler DestroyNotify2;
		public event DPartDocEvents_SaveToStorageNotifyEventHandler SaveToStorageNotify;
		public event DPartDocEvents_LoadFromStorageNotifyEventHandler LoadFromStorageNotify;

		/// <summary>
		/// BodyType is ignored here, so sheet and solid bodies are returned alike; SolidWorks
		/// returns only bodies of the requested type.
		/// </summary>
		public dynamic GetBodies2(int BodyType, bool BVisibleOnly)
		{
			var b = Bodies.Where(x => !BVisibleOnly || !x.Hidden).Cast<object>().ToArray();
			return b.Length > 0 ? b : null;
		}

		/// <summary>Host helper: a body whose faces are given as triangle lists (9 doubles per triangle).</summary>
		public Body2 AddBody(params double[][] faceTriangles)
		{
			var b = new Body2(faceTriangles);
			Bodies.Add(b);
			Dirty = true;
			return b;
		}

		internal override void WriteContent(BinaryWriter w)
		{
			w.Write(Bodies.Count);
			foreach (var b in Bodies)
			{
				w.Write(b.Hidden); w.Write(b.Faces.Count);
				foreach (var f in b.Faces) WriteD(w, f.tris);
			}
		}
		internal override void ReadContent(BinaryReader r, string file)
		{
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				bool hidden = r.ReadBoolean();
				Bodies.Add(new Body2(Enumerable.Range(0, r.ReadInt32()).Select(i => ReadD(r)).ToList()) { Hidden = hidden });
			}
		}
	}

	public class AssemblyDoc : ModelDoc2
	{
		public readonly List<Component2> Components = new List<Component2>();
		int lastId;
		internal AssemblyDoc(SldWorks app, string title, bool planes) : base(app, swDocumentTypes_e.swDocASSEMBLY, title, planes) { }

		public event DAssemblyDocEvents_NewSelectionNotifyEventHandler NewSelectionNotify;
		public event DAssemblyDocEvents_UndoPostNotifyEventHandler UndoPostNotify;
		public event DAssemblyDocEvents_DeleteItemNotifyEventHandler DeleteItemNotify;
		public event DAssemblyDocEvents_DeleteItemPreNotifyEventHandler DeleteItemPreNotify;
		public event DAssemblyDocEvents_SuppressionStateChangeNotifyEventHandler SuppressionStateChangeNotify;
		public event DAssemblyDocEvents_ActiveViewChangeNotifyEventHandler ActiveViewChangeNotify;
		public event DAssemblyDocEvents_DestroyNotify2EventHandler DestroyNotify2;
		public event DAssemblyDocEvents_SaveToStorageNotifyEventHandler SaveToStorageNotify;
		public event DAssemblyDocEvents_LoadFromStorageNotifyEventHandler LoadFromStorageNotify;
		public event DAssemblyDocEvents_AddItemNotifyEventHandler AddItemNotify;
		public event DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler ComponentStateChangeNotify2;
		public event DAssemblyDocEvents_ComponentStateChangeNotifyEventHandler ComponentStateChangeNotify;
		public event DAssemblyDocEvents_ComponentDisplayStateChangeNotifyEventHandler ComponentDisplayStateChangeNotify;
		public event DAssemblyDocEvents_ComponentVisualPropertiesChangeNotifyEventHandler ComponentVisualPropertiesChangeNotify;

		public int GetComponentCount(bool TopLevelOnly) => Components.Count;
		public dynamic GetComponents(bool TopLevelOnly) => Components.Count > 0 ? Components.Cast<object>().ToArray() : null;

		/// <summary>Host action: place an open part (raises AddItemNotify).</summary>
		public Component2 AddComponent(ModelDoc2 model, MathTransform transform = null)
		{
			var c = new Component2(this, model, ++lastId, model.GetTitle() + "-" + (Components.Count(x => x.model == model) + 1), transform);
			Components.Add(c);
			Dirty = true;
			Raise(nameof(AddItemNotify), (int)swNotifyEntityType_e.swNotifyComponent, c.Name);
			return c;
		}

		internal override void WriteContent(BinaryWriter w)
		{
			w.Write(Components.Count);
			foreach (var c in Components)
			{
				w.Write(c.model.GetPathName()); w.Write(c.GetID()); w.Write(c.Name); w.Write(c.hidden);
				WriteD(w, c.Transform2.a);
			}
		}
		internal override void ReadContent(BinaryReader r, string file)
		{
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				string part = r.ReadString();
				int id = r.ReadInt32();
				string name = r.ReadString();
				bool hidden = r.ReadBoolean();
				var t = new MathTransform(ReadD(r));
				var model = app.LoadComponent(part, Path.GetDirectoryName(file));
				if (model != null) Components.Add(new Component2(this, model, id, name, t) { hidden = hidden });
				lastId = Math.Max(lastId, id);
			}
		}
	}

	public class DrawingDoc : ModelDoc2
	{
		DrawingDoc(SldWorks app) : base(app, swDocumentTypes_e.swDocDRAWING, "", false) { }
	}

	public class ModelDocExtension
	{
		readonly ModelDoc2 doc;
		// 0 = millimetre and 5 = MMGS in the add-in's unit tables.
		internal readonly Dictionary<int, int> prefs = new Dictionary<int, int> { [(int)swUserPreferenceIntegerValue_e.swUnitsLinear] = 0, [(int)swUserPreferenceIntegerValue_e.swUnitSystem] = 5 };
		internal ModelDocExtension(ModelDoc2 doc) { this.doc = doc; }
		/// <summary>Min corner then max corner, or null.</summary>
		public double[] VisibleBox { get; private set; }
		public int GetUserPreferenceInteger(int UserPreferenceValue, int UserPreferenceOption) => prefs.TryGetValue(UserPreferenceValue, out int v) ? v : 0;
		/// <summary>Host helper: set a preference (e.g. the length unit).</summary>
		public bool SetUserPreferenceInteger(int UserPreferenceValue, int UserPreferenceOption, int Value) { prefs[UserPreferenceValue] = Value; doc.Dirty = true; return true; }
		/// <summary>
		/// Only swMoveToEnd is handled, and MoveLocationFeature is ignored; any other location
		/// returns false. SolidWorks can also move a feature before or after the named feature.
		/// </summary>
		public bool ReorderFeature(string FeatureToMove, string MoveLocationFeature, int MoveLocation)
		{
			Feature f = doc.FeatureByName(FeatureToMove);
			if (f == null || MoveLocation != (int)swMoveLocation_e.swMoveToEnd) return false;
			doc.Features.Remove(f);
			doc.Features.Add(f);
			return true;
		}
		public void SetVisibleBox(MathPoint P1, MathPoint P2) => VisibleBox = P1.p.Concat(P2.p).ToArray();
		public void RemoveVisibleBox() => VisibleBox = null;
	}

	/// <summary>Selected objects in order, each with its swSelectType_e and mark; indices are 1-based, mark -1 means any.</summary>
	public class SelectionMgr
	{
		internal class Item { public object obj; public int type, mark; }
		internal readonly List<Item> items = new List<Item>();
		Item At(int index, int mark) => items.Where(i => mark == -1 || i.mark == mark).ElementAtOrDefault(index - 1);
		public int GetSelectedObjectCount2(int Mark) => items.Count(i => Mark == -1 || i.mark == Mark);
		public int GetSelectedObjectType3(int Index, int Mark) => At(Index, Mark)?.type ?? 0;
		public dynamic GetSelectedObject6(int Index, int Mark) => At(Index, Mark)?.obj;
		internal static int TypeOf(object o) => o is Feature f ? f.selType
			: (int)(o is SketchPoint ? swSelectType_e.swSelSKETCHPOINTS : o is SketchSegment ? swSelectType_e.swSelSKETCHSEGS : o is Face ? swSelectType_e.swSelFACES : 0);
	}

	/// <summary>A COM stream over one of the document's memory streams, with its own seek position.</summary>
	class ComStream : IStream
	{
		readonly MemoryStream s;
		long pos;
		internal ComStream(MemoryStream s) { this.s = s; }
		static void Put(IntPtr p, int v) { if (p != IntPtr.Zero) Marshal.WriteInt32(p, v); }
		static void Put(IntPtr p, long v) { if (p != IntPtr.Zero) Marshal.WriteInt64(p, v); }
		public void Read(byte[] pv, int cb, IntPtr pcbRead) { s.Position = pos; int n = s.Read(pv, 0, Math.Min(cb, pv.Length)); pos = s.Position; Put(pcbRead, n); }
		public void Write(byte[] pv, int cb, IntPtr pcbWritten) { s.Position = pos; s.Write(pv, 0, cb); pos = s.Position; Put(pcbWritten, cb); }
		public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) { s.Position = pos; pos = s.Seek(dlibMove, (SeekOrigin)dwOrigin); Put(plibNewPosition, pos); }
		public void SetSize(long libNewSize) => s.SetLength(libNewSize);
		public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
		{
			var b = new byte[Math.Max(0, Math.Min(cb, s.Length - pos))];
			Read(b, b.Length, IntPtr.Zero);
			pstm.Write(b, b.Length, IntPtr.Zero);
			Put(pcbRead, (long)b.Length); Put(pcbWritten, (long)b.Length);
		}
		public void Commit(int grfCommitFlags) { }
		public void Revert() { }
		public void LockRegion(long libOffset, long cb, int dwLockType) { }
		public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
		public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatflag) => pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { cbSize = s.Length, type = 2 };
		public void Clone(out IStream ppstm) => ppstm = new ComStream(s) { pos = pos };
	}
}
