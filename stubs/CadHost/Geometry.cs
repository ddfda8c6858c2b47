// Part of the CAD host stand-in: math objects, bodies made of triangles, their faces and tessellation, assembly components.
using System;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
	static class V
	{
		public static double[] Add(double[] a, double[] b) => new[] { a[0] + b[0], a[1] + b[1], a[2] + b[2] };
		public static double[] Sub(double[] a, double[] b) => new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };
		public static double[] Mul(double[] a, double s) => new[] { a[0] * s, a[1] * s, a[2] * s };
		public static double Dot(double[] a, double[] b) => a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
		public static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
		public static double Len(double[] a) => Math.Sqrt(Dot(a, a));
		public static double[] Unit(double[] a) { double l = Len(a); return l < 1e-12 ? null : Mul(a, 1 / l); }
		public static double[] At(double[] a, int i) => new[] { a[i], a[i + 1], a[i + 2] };
	}

	public class MathUtility
	{
		public object CreatePoint(object ArrayDataIn) => new MathPoint((double[])ArrayDataIn);
	}

	public class MathPoint
	{
		internal readonly double[] p;
		public MathPoint(double[] xyz) { p = (double[])xyz.Clone(); }
		public dynamic ArrayData => p.Clone();
		public dynamic MultiplyTransform(object transform) => new MathPoint(((MathTransform)transform).Apply(p));
		public dynamic Subtract(object other) => other is MathVector v ? (object)new MathPoint(V.Sub(p, v.v)) : new MathVector(V.Sub(p, ((MathPoint)other).p));
		public dynamic AddVector(object vector) => new MathPoint(V.Add(p, ((MathVector)vector).v));
		public dynamic ConvertToVector() => new MathVector(p);
	}

	public class MathVector
	{
		internal readonly double[] v;
		public MathVector(double[] xyz) { v = (double[])xyz.Clone(); }
		public dynamic ArrayData => v.Clone();
		public double GetLength() => V.Len(v);
		public dynamic Scale(double factor) => new MathVector(V.Mul(v, factor));
		public dynamic ConvertToPoint() => new MathPoint(v);
	}

	/// <summary>ArrayData: rotation rows 0-8, translation 9-11, scale 12; a point p maps to scale * (R p) + t.</summary>
	public class MathTransform
	{
		internal readonly double[] a;
		/// <summary>
		/// Keeps the 13 values as given, but SolidWorks's ArrayData has 16, the last three unused,
		/// so code that indexes past 12 throws here.
		/// </summary>
		public MathTransform(double[] arrayData) { a = (double[])arrayData.Clone(); }
		public static MathTransform Identity => new MathTransform(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1 });
		public dynamic ArrayData => a.Clone();
		internal double[] Apply(double[] p)
		{
			var r = new double[3];
			for (int i = 0; i < 3; i++)
				r[i] = a[12] * (a[3 * i] * p[0] + a[3 * i + 1] * p[1] + a[3 * i + 2] * p[2]) + a[9 + i];
			return r;
		}
	}

	public class Face
	{
		internal readonly Body2 body;
		internal double[] tris;
		internal Face(Body2 body, double[] triangles) { this.body = body; tris = (double[])triangles.Clone(); }
		public int GetTessTriangleCount() => tris.Length / 9;
		public dynamic GetTessTriangles(bool noConversion) => tris.Select(d => (float)d).ToArray();
	}

	public class Face2 : Face
	{
		internal Face2(Body2 body, double[] triangles) : base(body, triangles) { }
		public dynamic GetNextFace() { int i = body.Faces.IndexOf(this); return i + 1 < body.Faces.Count ? body.Faces[i + 1] : null; }
	}

	/// <summary>A body made of planar triangle faces (9 doubles per triangle).</summary>
	public class Body2
	{
		public readonly List<Face2> Faces = new List<Face2>();
		public bool Hidden { get; internal set; }
		internal Body2(IEnumerable<double[]> faces) { foreach (var f in faces) Faces.Add(new Face2(this, f)); }
		internal Body2 Copy() => new Body2(Faces.Select(f => f.tris)) { Hidden = Hidden };
		/// <summary>
		/// faceList is ignored and the whole body is always tessellated, whereas SolidWorks
		/// tessellates only the listed faces when a list is given.
		/// </summary>
		public dynamic GetTessellation(object faceList) => new Tessellation(this);
		public dynamic GetFirstFace() => Faces.FirstOrDefault();
		public dynamic GetBodyBox()
		{
			var all = Faces.SelectMany(f => f.tris).ToArray();
			var box = new double[] { double.MaxValue, double.MaxValue, double.MaxValue, double.MinValue, double.MinValue, double.MinValue };
			for (int i = 0; i < all.Length; i++)
			{
				box[i % 3] = Math.Min(box[i % 3], all[i]);
				box[3 + i % 3] = Math.Max(box[3 + i % 3], all[i]);
			}
			return all.Length == 0 ? new double[6] : box;
		}
		public bool ApplyTransform(object transform)
		{
			var t = (MathTransform)transform;
			foreach (var f in Faces)
				for (int i = 0; i < f.tris.Length; i += 3)
				{
					var q = t.Apply(V.At(f.tris, i));
					f.tris[i] = q[0]; f.tris[i + 1] = q[1]; f.tris[i + 2] = q[2];
				}
			return true;
		}
	}

	/// <summary>Facets are the body's own planar triangles; vertices shared by equal coordinates; fin k of facet f is 3f+k.</summary>
	public class Tessellation
	{
		readonly Body2 body;
		readonly List<double[]> verts = new List<double[]>();
		readonly List<int> corners = new List<int>();
		readonly Dictionary<Face, List<int>> faceFacets = new Dictionary<Face, List<int>>();
		internal Tessellation(Body2 body) { this.body = body; }
		/// <summary>
		/// These options are stored, but Tessellate reads none of them, so facets are never refined
		/// or merged, whatever the tolerances.
		/// </summary>
		public bool NeedFaceFacetMap { get; set; }
		public bool NeedVertexParams { get; set; }
		public bool NeedVertexNormal { get; set; }
		public bool ImprovedQuality { get; set; }
		public double MaxFacetWidth { get; set; }
		public double SurfacePlaneAngleTolerance { get; set; } = Math.PI / 36;
		public double SurfacePlaneTolerance { get; set; } = 1e-5;

		public bool Tessellate()
		{
			verts.Clear(); corners.Clear(); faceFacets.Clear();
			var index = new Dictionary<Tuple<double, double, double>, int>();
			foreach (var f in body.Faces)
			{
				var facets = faceFacets[f] = new List<int>();
				for (int i = 0; i < f.tris.Length; i += 9)
				{
					facets.Add(corners.Count / 3);
					for (int k = 0; k < 9; k += 3)
					{
						var key = Tuple.Create(f.tris[i + k], f.tris[i + k + 1], f.tris[i + k + 2]);
						if (!index.TryGetValue(key, out int v))
						{
							index[key] = v = verts.Count;
							verts.Add(V.At(f.tris, i + k));
						}
						corners.Add(v);
					}
				}
			}
			return true;
		}
		public int GetVertexCount() => verts.Count;
		public int GetFacetCount() => corners.Count / 3;
		public dynamic GetVertexPoint(int index) => verts[index].Clone();
		public dynamic GetFaceFacets(object face) => faceFacets.TryGetValue((Face)face, out var l) ? l.ToArray() : null;
		public dynamic GetFacetFins(int facet) => new[] { 3 * facet, 3 * facet + 1, 3 * facet + 2 };
		/// <summary>
		/// Fin k of a facet runs from its corner k to corner (k+1) mod 3. Fin 5 is corner 2 of
		/// facet 1, so it gives corners[5] and corners[3].
		/// </summary>
		public dynamic GetFinVertices(int fin) => new[] { corners[fin], corners[fin - fin % 3 + (fin + 1) % 3] };
	}

	public interface IComponent2
	{
		string Name { get; }
		dynamic GetModelDoc2();
		object GetModelDoc();
		int GetID();
		bool IsHidden(bool considerSuppressed);
		MathTransform Transform2 { get; set; }
		dynamic GetBodies2(int bodyType);
	}

	/// <summary>A part placed in an assembly: Transform2 maps part coordinates to assembly coordinates.</summary>
	public class Component2 : IComponent2
	{
		internal readonly AssemblyDoc assembly;
		internal readonly ModelDoc2 model;
		readonly int id;
		internal bool hidden;
		internal Component2(AssemblyDoc assembly, ModelDoc2 model, int id, string name, MathTransform transform)
		{
			this.assembly = assembly; this.model = model; this.id = id; Name = name; Transform2 = transform ?? MathTransform.Identity;
		}
		public string Name { get; }
		public dynamic GetModelDoc2() => model;
		public object GetModelDoc() => model;
		public int GetID() => id;
		/// <summary>
		/// considerSuppressed is ignored and only the hidden flag counts.
		/// </summary>
		public bool IsHidden(bool considerSuppressed) => hidden;
		public MathTransform Transform2 { get; set; }
		/// <summary>Copies of the part's visible bodies, so moving them leaves the part alone.</summary>
		public dynamic GetBodies2(int bodyType)
		{
			// bodyType is ignored: every visible body of a part is copied, and a model that is not
			// a part gives null.
			var bodies = (model as PartDoc)?.Bodies.Where(b => !b.Hidden).Select(b => (object)b.Copy()).ToArray();
			return bodies != null && bodies.Length > 0 ? bodies : null;
		}
		/// <summary>Host action: hide or show the component (raises ComponentDisplayStateChangeNotify).</summary>
		public void SetHidden(bool hide)
		{
			if (hidden == hide) return;
			hidden = hide;
			assembly.Raise(nameof(AssemblyDoc.ComponentDisplayStateChangeNotify), this);
		}
	}
}
