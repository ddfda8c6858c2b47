// Part of the CAD host stand-in: features (reference planes, axes, coordinate systems, macro features, sketches) and sketch entities.
using System;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
	public interface IFeature
	{
		string Name { get; }
		string GetTypeName2();
		dynamic GetDefinition();
		dynamic GetNextFeature();
		dynamic GetSpecificFeature2();
		bool Select(bool append);
	}

	public class Feature : IFeature
	{
		internal readonly ModelDoc2 doc;
		readonly string typeName;
		internal readonly int selType;
		internal object specific, definition;
		internal Feature(ModelDoc2 doc, string name, string typeName, swSelectType_e selType, object specific = null, object definition = null)
		{
			this.doc = doc; Name = name; this.typeName = typeName; this.selType = (int)selType; this.specific = specific; this.definition = definition;
		}
		public string Name { get; internal set; }
		public bool IsSuppressed { get; internal set; }
		public string GetTypeName2() => typeName;
		public dynamic GetDefinition() => definition;
		public dynamic GetSpecificFeature2() => specific;
		public dynamic GetNextFeature() { int i = doc.Features.IndexOf(this); return i >= 0 && i + 1 < doc.Features.Count ? doc.Features[i + 1] : null; }
		public bool Select(bool append) => doc.Select(this, append);

		/// <summary>Host action: suppress or unsuppress (raises SuppressionStateChangeNotify on the document).</summary>
		public void SetSuppressed(bool suppress)
		{
			if (IsSuppressed == suppress) return;
			IsSuppressed = suppress;
			doc.Dirty = true;
			int now = (int)(suppress ? swFeatureSuppressionAction_e.swSuppressFeature : swFeatureSuppressionAction_e.swUnSuppressFeature);
			int was = (int)(suppress ? swFeatureSuppressionAction_e.swUnSuppressFeature : swFeatureSuppressionAction_e.swSuppressFeature);
			doc.Raise(nameof(PartDoc.SuppressionStateChangeNotify), this, now, was, 1, null);
		}
	}

	/// <summary>A rectangle given by its corners in order; its sketch frame: origin at the centre, x = c0→c1, y = c0→c3.</summary>
	public class RefPlane
	{
		internal readonly double[][] c;
		internal RefPlane(double[][] corners) { c = corners; }
		internal static RefPlane FromFrame(double[] o, double[] x, double[] y, double half) =>
			new RefPlane(new[] { -1, 1, 1, -1 }.Zip(new[] { -1, -1, 1, 1 }, (u, v) => V.Add(o, V.Add(V.Mul(x, u * half), V.Mul(y, v * half)))).ToArray());
		public object CornerPoints => c.Select(p => (object)new MathPoint(p)).ToArray();
		internal double[] Origin => V.Mul(V.Add(c[0], c[2]), 0.5);
		internal double[] X => V.Unit(V.Sub(c[1], c[0]));
		internal double[] Y => V.Unit(V.Sub(c[3], c[0]));
	}

	public class RefAxis
	{
		internal readonly double[] ends;
		internal RefAxis(double[] ends) { this.ends = ends; }
		public dynamic GetRefAxisParams() => ends.Clone();
	}

	public class MacroFeatureData
	{
		public readonly string ProgId;
		public readonly string[] Names, Values;
		public readonly int[] Types;
		internal MacroFeatureData(string progId, string[] names, int[] types, string[] values) { ProgId = progId; Names = names; Types = types; Values = values; }
		/// <summary>Gives -1 when no integer parameter has that name.</summary>
		public void GetIntegerByName(string name, out int value)
		{
			int i = Array.IndexOf(Names, name);
			// This stub sets value and returns nothing, but the SolidWorks method also returns a
			// bool that tells whether the parameter was found.
			value = i >= 0 && Types[i] == (int)swMacroFeatureParamType_e.swMacroFeatureParamTypeInteger && int.TryParse(Values[i], out int v) ? v : -1;
		}
	}

	public class CoordinateSystemFeatureData
	{
		internal MathTransform transform;
		internal CoordinateSystemFeatureData(MathTransform t) { transform = t; }
		public dynamic Transform => transform;
	}

	public interface IFeatureManager
	{
		dynamic InsertMacroFeature3(string BaseName, string ProgId, object MacroMethods, object ParamNames, object ParamTypes, object ParamValues, object DimTypes, object DimValues, object EditBodies, object IconFiles, int Options);
		void HideBodies();
		void ShowBodies();
		void UpdateFeatureTree();
		dynamic InsertRefPlane(int FirstConstraint, double FirstConstraintValue, int SecondConstraint, double SecondConstraintValue, int ThirdConstraint, double ThirdConstraintValue);
	}

	public class FeatureManager : IFeatureManager
	{
		// Reference constraints as the add-in passes them: plane normal along the curve's tangent, plane through the point.
		const int Perpendicular = 2, Coincident = 4;
		readonly ModelDoc2 doc;
		internal FeatureManager(ModelDoc2 doc) { this.doc = doc; }

		public dynamic InsertMacroFeature3(string BaseName, string ProgId, object MacroMethods, object ParamNames, object ParamTypes, object ParamValues, object DimTypes, object DimValues, object EditBodies, object IconFiles, int Options)
		{
			// Only ProgId and the parameter names, types and values are kept. Methods, dimensions,
			// edit bodies, icons and options are ignored, and no rebuild method of ProgId is
			// called, as SolidWorks would do on insertion.
			var data = new MacroFeatureData(ProgId, (string[])ParamNames ?? new string[0], (int[])ParamTypes ?? new int[0], (string[])ParamValues ?? new string[0]);
			return doc.AddFeature(new Feature(doc, doc.UniqueName(BaseName, false), "MacroFeature", swSelectType_e.swSelBODYFEATURES, null, data));
		}
		public void HideBodies() => ShowBodies(true);
		public void ShowBodies() => ShowBodies(false);
		void ShowBodies(bool hide) { if (doc is PartDoc p) foreach (var b in p.Bodies) b.Hidden = hide; }
		/// <summary>
		/// The body is empty, so nothing is refreshed, unlike SolidWorks, which updates the
		/// FeatureManager design tree.
		/// </summary>
		public void UpdateFeatureTree() { }

		/// <summary>Makes a plane through a selected sketch point (Coincident) whose normal is the tangent of a selected line or spline (Perpendicular); references are taken by selection mark 0, 1, 2.</summary>
		public dynamic InsertRefPlane(int FirstConstraint, double FirstConstraintValue, int SecondConstraint, double SecondConstraintValue, int ThirdConstraint, double ThirdConstraintValue)
		{
			// Only a Coincident point with a Perpendicular line or spline is built, and the three
			// constraint values are ignored. Any other mix of constraints gives null, while
			// SolidWorks supports many more kinds of reference and constraint.
			var cons = new[] { FirstConstraint, SecondConstraint, ThirdConstraint };
			var refs = Enumerable.Range(0, 3).Select(m => doc.sel.items.FirstOrDefault(i => i.mark == m)?.obj).ToArray();
			object Ref(int c) { int k = Array.IndexOf(cons, c); return k >= 0 ? refs[k] : null; }
			var point = (Ref(Coincident) as SketchPoint)?.Model();
			object curve = Ref(Perpendicular);
			if (point == null || curve == null) return null;
			double[] n = null;
			if (curve is SketchLine l)
				n = V.Sub(l.end.Model(), l.start.Model());
			else if (curve is SketchSpline s && s.points.Count > 1)
			{
				var pts = s.points.Select(q => q.Model()).ToList();
				// The tangent is a central difference around the spline point nearest the chosen
				// point, clamped at the ends, rather than the curve's exact tangent. With four
				// points and the nearest at index 0, n = pts[1] - pts[0]; at index 2, n = pts[3] -
				// pts[1].
				int i = pts.IndexOf(pts.OrderBy(q => V.Len(V.Sub(q, point))).First());
				n = V.Sub(pts[Math.Min(i + 1, pts.Count - 1)], pts[Math.Max(i - 1, 0)]);
			}
			n = n == null ? null : V.Unit(n);
			if (n == null) return null;
			var a = Math.Abs(n[0]) < 0.9 ? new double[] { 1, 0, 0 } : new double[] { 0, 1, 0 };
			var x = V.Unit(V.Cross(a, n));
			return doc.AddPlane(RefPlane.FromFrame(point, x, V.Cross(n, x), ModelDoc2.PlaneHalfSize));
		}
	}

	public class SketchPoint
	{
		internal readonly Sketch sketch;
		internal SketchPoint(Sketch sketch, double x, double y, double z) { this.sketch = sketch; X = x; Y = y; Z = z; }
		/// <summary>Sketch coordinates (model coordinates in a 3D sketch).</summary>
		public double X { get; private set; }
		public double Y { get; private set; }
		public double Z { get; private set; }
		public bool SetCoords(double x, double y, double z) { X = x; Y = y; Z = z; return true; }
		public bool Select(bool append) => sketch.doc.Select(this, append);
		public bool Select2(bool append, int mark) => sketch.doc.Select(this, append, mark);
		internal double[] Model() => sketch.ToModel(new[] { X, Y, Z });
	}

	public interface ISketchSegment
	{
		int GetType();
		bool Select2(bool append, int mark);
		bool ConstructionGeometry { get; set; }
	}

	public abstract class SketchSegment : ISketchSegment
	{
		internal readonly Sketch sketch;
		readonly swSketchSegments_e type;
		internal SketchSegment(Sketch sketch, swSketchSegments_e type) { this.sketch = sketch; this.type = type; }
		public new int GetType() => (int)type;
		public bool Select2(bool append, int mark) => sketch.doc.Select(this, append, mark);
		public bool ConstructionGeometry { get; set; }
		internal abstract IEnumerable<SketchPoint> Points { get; }
	}

	public class SketchLine : SketchSegment
	{
		internal readonly SketchPoint start, end;
		internal SketchLine(Sketch s, double[] a, double[] b) : base(s, swSketchSegments_e.swSketchLINE)
		{ start = new SketchPoint(s, a[0], a[1], a[2]); end = new SketchPoint(s, b[0], b[1], b[2]); }
		public dynamic GetStartPoint2() => start;
		public dynamic GetEndPoint2() => end;
		internal override IEnumerable<SketchPoint> Points => new[] { start, end };
	}

	public class SketchArc : SketchSegment
	{
		internal readonly SketchPoint center, start, end;
		internal readonly int dir;
		readonly bool circle;
		internal SketchArc(Sketch s, double[] c, double[] a, double[] b, int direction) : base(s, swSketchSegments_e.swSketchARC)
		{
			center = new SketchPoint(s, c[0], c[1], c[2]); start = new SketchPoint(s, a[0], a[1], a[2]); end = new SketchPoint(s, b[0], b[1], b[2]);
			dir = direction; circle = V.Len(V.Sub(a, b)) < 1e-12;
		}
		public int IsCircle() => circle ? 1 : 0;
		public dynamic GetCenterPoint2() => center;
		public dynamic GetStartPoint2() => start;
		public dynamic GetEndPoint2() => end;
		public int GetRotationDir() => dir;
		double[] C => new[] { center.X, center.Y, center.Z };
		public double GetRadius() => V.Len(V.Sub(new[] { start.X, start.Y, start.Z }, C));
		/// <summary>Moves the start and end points along their radii.</summary>
		public bool SetRadius(double radius)
		{
			foreach (var p in new[] { start, end })
			{
				var u = V.Unit(V.Sub(new[] { p.X, p.Y, p.Z }, C));
				if (u == null) return false;
				var q = V.Add(C, V.Mul(u, radius));
				p.SetCoords(q[0], q[1], q[2]);
			}
			return true;
		}
		internal override IEnumerable<SketchPoint> Points => new[] { center, start, end };
	}

	public class SketchSpline : SketchSegment
	{
		internal readonly List<SketchPoint> points = new List<SketchPoint>();
		internal SketchSpline(Sketch s, double[] xyz) : base(s, swSketchSegments_e.swSketchSPLINE)
		{ for (int i = 0; i + 2 < xyz.Length; i += 3) points.Add(new SketchPoint(s, xyz[i], xyz[i + 1], xyz[i + 2])); }
		public int GetPointCount() => points.Count;
		public dynamic GetPoints2() => points.Cast<object>().ToArray();
		internal override IEnumerable<SketchPoint> Points => points;
	}

	/// <summary>A sketch feature. A 2D sketch keeps its entities in the frame of its plane or face.</summary>
	public class Sketch : Feature
	{
		readonly bool is3D;
		internal readonly double[] o, x, y, n;
		internal readonly object reference;
		public readonly List<SketchPoint> Points = new List<SketchPoint>();
		public readonly List<SketchSegment> Segments = new List<SketchSegment>();
		internal Sketch(ModelDoc2 doc, string name, bool is3D, object reference, double[] o, double[] x, double[] y)
			: base(doc, name, is3D ? "3DSketch" : "Sketch", swSelectType_e.swSelSKETCHES)
		{
			specific = this; this.reference = reference; this.is3D = is3D;
			this.o = o ?? new double[3]; this.x = x ?? new double[] { 1, 0, 0 }; this.y = y ?? new double[] { 0, 1, 0 }; n = V.Cross(this.x, this.y);
		}
		public bool Is3D() => is3D;
		public dynamic ModelToSketchTransform
		{
			get
			{
				var t = new double[13];
				for (int i = 0; i < 3; i++) { t[i] = x[i]; t[3 + i] = y[i]; t[6 + i] = n[i]; }
				t[9] = -V.Dot(x, o); t[10] = -V.Dot(y, o); t[11] = -V.Dot(n, o); t[12] = 1;
				return new MathTransform(t);
			}
		}
		public object GetReferenceEntity(ref int LType)
		{
			LType = reference is Face ? (int)swReferenceEntityType_e.swReferenceEntity_Face : reference != null ? (int)swReferenceEntityType_e.swReferenceEntity_Plane : 0;
			return reference;
		}
		internal double[] ToModel(double[] p) => V.Add(o, V.Add(V.Mul(x, p[0]), V.Add(V.Mul(y, p[1]), V.Mul(n, p[2]))));
	}

	public class SketchManager
	{
		readonly ModelDoc2 doc;
		internal Sketch active;
		internal SketchManager(ModelDoc2 doc) { this.doc = doc; }
		public dynamic ActiveSketch => active;
		/// <summary>
		/// Both flags are only stored and no creation call here reads them, while in SolidWorks
		/// they control snapping and the display of new entities.
		/// </summary>
		public bool AddToDB { get; set; }
		public bool DisplayWhenAdded { get; set; } = true;

		/// <summary>Closes the open sketch; else edits the selected 3D sketch; else starts a new one.</summary>
		public void Insert3DSketch(bool UpdateEditRebuild)
		{
			// UpdateEditRebuild is ignored, so closing a sketch never rebuilds the model, as
			// SolidWorks does when it is true.
			if (active != null) { active = null; return; }
			active = doc.sel.items.Select(i => i.obj).OfType<Sketch>().FirstOrDefault(s => s.Is3D())
				?? (Sketch)doc.AddFeature(new Sketch(doc, doc.UniqueName("3DSketch", true), true, null, null, null, null));
		}

		/// <summary>Closes the open sketch; else edits the selected 2D sketch; else starts one on the selected plane or face.</summary>
		public void InsertSketch(bool UpdateEditRebuild)
		{
			if (active != null) { active = null; return; }
			var first = doc.sel.items.FirstOrDefault()?.obj;
			if (first is Sketch s && !s.Is3D())
				active = s;
			else if (first is Feature f && f.specific is RefPlane p)
				active = (Sketch)doc.AddFeature(new Sketch(doc, doc.UniqueName("Sketch", true), false, f, p.Origin, p.X, p.Y));
			else if (first is Face face && face.tris.Length >= 9)
			{
				double[] a = V.At(face.tris, 0), ax = V.Unit(V.Sub(V.At(face.tris, 3), a)), nn = V.Unit(V.Cross(ax, V.Sub(V.At(face.tris, 6), a)));
				if (ax != null && nn != null)
					active = (Sketch)doc.AddFeature(new Sketch(doc, doc.UniqueName("Sketch", true), false, face, a, ax, V.Cross(nn, ax)));
			}
		}

		public dynamic CreatePoint(double X, double Y, double Z)
		{
			if (active == null) return null;
			var p = new SketchPoint(active, X, Y, Z);
			active.Points.Add(p);
			return p;
		}
		public dynamic CreateLine(double X1, double Y1, double Z1, double X2, double Y2, double Z2) =>
			Add(active == null ? null : new SketchLine(active, new[] { X1, Y1, Z1 }, new[] { X2, Y2, Z2 }));
		/// <summary>
		/// SimulateNaturalEnds is ignored and the given points are stored as the spline's points. A
		/// trailing partial triple in PointData is dropped.
		/// </summary>
		public object CreateSpline2(object PointData, bool SimulateNaturalEnds) =>
			Add(active == null ? null : new SketchSpline(active, (double[])PointData));
		/// <summary>Host helper: an arc (a circle when start equals end) in the open sketch; direction 1 or -1.</summary>
		public SketchArc AddArc(double[] center, double[] start, double[] end, int direction) =>
			(SketchArc)Add(active == null ? null : new SketchArc(active, center, start, end, direction));
		SketchSegment Add(SketchSegment s)
		{
			if (s != null) { s.sketch.Segments.Add(s); doc.Dirty = true; }
			return s;
		}
	}
}
