// Replaces PL's native core (not in this repository): the render's geometry state and work —
// picks, face selection, selection plane, slice previews and stored slices, snap/fit/project,
// point-cloud clipping and alignment. The pick view is described at the top of Geometry.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PL
{
    internal partial class MeshData
    {
        // The points as they were before the first clip; null when nothing is clipped.
        public List<GLPoint3> ClipVertices, ClipNormals;
        public List<int> ClipColors;
    }

    internal partial class RenderData
    {
        public List<GLPoint3> Picks = new List<GLPoint3>();
        public List<GLPoint3> TempPoints = new List<GLPoint3>();
        HashSet<(MeshData, int)> tempFrom = new HashSet<(MeshData, int)>();
        bool pressed;
        int pressX, pressY;

        public Pln? SelectPlane;
        public float SelectOffset, SelectRotX, SelectRotY;

        public bool Preview, SliceUsePointColor;
        public List<Pln> PreviewPlanes = new List<Pln>();
        public List<(Vec3 a, Vec3 b)> RenderSegs = new List<(Vec3 a, Vec3 b)>(), MemorySegs = new List<(Vec3 a, Vec3 b)>();
        public List<Vec3> RenderPts = new List<Vec3>(), MemoryPts = new List<Vec3>();

        public GLPoint3 CubeP1, CubeP2, CubeLength, CubeDepth;
        public double[] CubeMove = new double[6];   // bottom, top, front, back, left, right

        // "Near" for snapping a point: within this share of the meshes' bounding-box diagonal.
        const double PointSnapShare = 0.05;
        // "Near" for fitting: within this share of the entity's size (segment length, radius).
        const double FitShare = 0.2;

        static double Diagonal(List<(MeshData m, Vec3[] w)> shown)
        {
            var all = shown.SelectMany(s => s.w).ToList();
            if (all.Count == 0) return 0;
            var (mn, mx) = Geo.Bounds(all);
            return (mx - mn).Length;
        }

        // ---- picking ----
        (MeshData m, Vec3 p)? Nearest(int x, int y)
        {
            var shown = Shown();
            var view = Geo.View(shown.SelectMany(s => s.w));
            (MeshData m, Vec3 p)? best = null;
            double bestD = 0;
            foreach (var (m, w) in shown)
                foreach (var p in w)
                {
                    double d = Geo.PixelDist(view, p, x, y);
                    if (d > Geo.PickRadius) continue;
                    if (best == null || d < bestD - 1e-9 || (Math.Abs(d - bestD) <= 1e-9 && p.z > best.Value.p.z))
                    {
                        best = (m, p);
                        bestD = d;
                    }
                }
            return best;
        }

        bool SelectFaces(int x, int y)
        {
            var shown = Shown();
            var view = Geo.View(shown.SelectMany(s => s.w));
            bool any = false;
            foreach (var (m, w) in shown)
            {
                var picked = new HashSet<int>(m.IsPointCloud ? m.SelectedPoints : m.SelectedFaces);
                int n = m.IsPointCloud ? w.Length : m.Triangles.Count / 3;
                for (int i = 0; i < n; i++)
                {
                    var c = m.IsPointCloud ? w[i] : (w[m.Triangles[3 * i]] + w[m.Triangles[3 * i + 1]] + w[m.Triangles[3 * i + 2]]) * (1.0 / 3);
                    if (picked.Contains(i) || Geo.PixelDist(view, c, x, y) > Geo.PickRadius) continue;
                    picked.Add(i);
                    (m.IsPointCloud ? m.SelectedPoints : m.SelectedFaces).Add(i);
                    any = true;
                    for (int k = 0; k < (m.IsPointCloud ? 1 : 3); k++)
                    {
                        int v = m.IsPointCloud ? i : m.Triangles[3 * i + k];
                        if (tempFrom.Add((m, v))) TempPoints.Add(w[v]);
                    }
                }
            }
            return any;
        }

        public bool MouseDown(int x, int y, int button)
        {
            if (button != 1) return false;
            pressed = true; pressX = x; pressY = y;
            return Mode == SelectMode.Face && SelectFaces(x, y);
        }

        // button carries the host's key state while moving; 1 = left button held (a drag).
        public bool MouseMove(int x, int y, int button) => (button & 1) != 0 && pressed && Mode == SelectMode.Face && SelectFaces(x, y);

        /// <summary>A click is a left press and release within 3 px of each other.</summary>
        public bool MouseUp(int x, int y, int button)
        {
            bool click = button == 1 && pressed && Math.Abs(x - pressX) <= 3 && Math.Abs(y - pressY) <= 3;
            pressed = false;
            if (!click || Mode == SelectMode.Face) return false;
            var hit = Nearest(x, y);
            if (hit == null) return false;
            if (Mode == SelectMode.None)
            {
                ClickedMeshId = hit.Value.m.Id;
                return true;
            }
            if (Mode == SelectMode.SinglePoint) Picks.Clear();
            Picks.Add(hit.Value.p);
            Picking?.Invoke(Picks.Count);
            return true;
        }

        public bool ClearSelect()
        {
            Picks.Clear();
            foreach (var m in Meshes) { m.SelectedFaces.Clear(); m.SelectedPoints.Clear(); }
            return true;
        }

        public bool DeleteLast()
        {
            if (Picks.Count == 0) return false;
            Picks.RemoveAt(Picks.Count - 1);
            return true;
        }

        public void ClearTempRenderPoints() { TempPoints.Clear(); tempFrom.Clear(); }

        // ---- planes ----
        public bool PlaneFromSelection(GLPlane g)
        {
            Pln? pl = null;
            var shown = Shown();
            var picks = Picks.Select(p => (Vec3)p).ToList();
            if (picks.Count >= 3)
            {
                var f = Geo.FitPlane(picks);
                var turn = Vec3.Cross(picks[1] - picks[0], picks[2] - picks[0]);
                pl = new Pln(f.o, Vec3.Dot(f.n, turn) < 0 ? f.n * -1 : f.n, picks[1] - picks[0]);
            }
            else if (Mode == SelectMode.SinglePoint && picks.Count == 1)
            {
                Vec3 best = new Vec3(), n = new Vec3();
                double bestD = double.MaxValue;
                foreach (var (m, w) in shown)
                    for (int t = 0; t + 2 < m.Triangles.Count; t += 3)
                    {
                        Vec3 a = w[m.Triangles[t]], b = w[m.Triangles[t + 1]], c = w[m.Triangles[t + 2]];
                        double d = (Vec3.ClosestOnTriangle(picks[0], a, b, c) - picks[0]).Length;
                        if (d < bestD) { bestD = d; n = Vec3.Cross(b - a, c - a); }
                    }
                if (bestD < double.MaxValue) pl = new Pln(picks[0], n);
            }
            if (pl == null)
            {
                var pts = new List<Vec3>();
                var turn = new Vec3();
                foreach (var (m, w) in shown)
                    foreach (int f in m.SelectedFaces)
                    {
                        Vec3 a = w[m.Triangles[3 * f]], b = w[m.Triangles[3 * f + 1]], c = w[m.Triangles[3 * f + 2]];
                        pts.Add(a); pts.Add(b); pts.Add(c);
                        turn = turn + Vec3.Cross(b - a, c - a);
                    }
                if (pts.Count >= 3)
                {
                    var f = Geo.FitPlane(pts);
                    pl = new Pln(f.o, Vec3.Dot(f.n, turn) < 0 ? f.n * -1 : f.n, f.u);
                }
            }
            if (pl == null) pl = SelectPlane;
            if (pl == null) return false;
            var p0 = pl.Value;
            // Offset along the normal, then turns about the plane's own X (u) and Y (v) axes.
            var o = p0.o + p0.n * SelectOffset;
            Vec3 n1 = Geo.Rotate(p0.n, p0.u, SelectRotX), v1 = Geo.Rotate(p0.v, p0.u, SelectRotX);
            Vec3 n2 = Geo.Rotate(n1, v1, SelectRotY), u2 = Geo.Rotate(p0.u, v1, SelectRotY);
            var r = new Pln(o, n2, u2);
            double size = Diagonal(shown) / 4;
            Geo.ToThreePoints(r, size > 0 ? size : 1, g);
            return true;
        }

        public void SelectPlaneRotate(eAxis axis, float degrees)
        {
            // A turn about the normal (Z) leaves the plane as it is.
            if (axis == eAxis.X) SelectRotX = degrees;
            else if (axis == eAxis.Y) SelectRotY = degrees;
        }

        public static void PlaneFromPoints(List<GLPoint3> points, GLPlane g)
        {
            var pts = points.Select(p => (Vec3)p).ToList();
            var (mn, mx) = Geo.Bounds(pts);
            Geo.ToThreePoints(Geo.FitPlane(pts), Math.Max((mx - mn).Length / 2, 1e-6), g);
        }

        public static GLPoint3 CenterOnPlaneAndPoints(GLPlane g, List<GLPoint3> points)
        {
            var pl = Geo.FromGL(g);
            return Geo.Centroid(points.Select(p => pl.Project(p)).ToList()).G();
        }

        /// <summary>Centre of the meshes' cut by the plane: length-weighted segment midpoints, else cloud points, else the plane origin.</summary>
        public GLPoint3 CenterOnPlane(GLPlane g)
        {
            var pl = Geo.FromGL(g);
            var shown = Shown();
            var segs = Cut(pl, shown);
            double len = segs.Sum(s => (s.b - s.a).Length);
            if (len > 0)
                return (segs.Aggregate(new Vec3(), (c, s) => c + (s.a + s.b) * (0.5 * (s.b - s.a).Length)) * (1 / len)).G();
            var pts = CloudSlice(pl, shown, SlicePointWidth * Diagonal(shown));
            return (pts.Count > 0 ? Geo.Centroid(pts) : pl.o).G();
        }

        public static GLPoint3 ProjectPointToPlane(GLPoint3 normal, GLPoint3 planePoint, GLPoint3 point)
            => new Pln(planePoint, normal).Project(point);

        // ---- slicing ----
        static List<(Vec3 a, Vec3 b)> Cut(Pln pl, List<(MeshData m, Vec3[] w)> shown)
        {
            var r = new List<(Vec3 a, Vec3 b)>();
            foreach (var (m, w) in shown)
                if (!m.IsPointCloud) r.AddRange(Geo.Cut(pl, w, m.Triangles));
            return r;
        }

        /// <summary>Cloud points within width (SlicePointWidth x the bounding-box diagonal) of the plane, projected onto it.</summary>
        static List<Vec3> CloudSlice(Pln pl, List<(MeshData m, Vec3[] w)> shown, double width)
        {
            return shown.Where(s => s.m.IsPointCloud).SelectMany(s => s.w).Where(p => Math.Abs(pl.Dist(p)) <= width).Select(pl.Project).ToList();
        }

        public List<GLSegment> SliceSegments(GLPlane g) => Cut(Geo.FromGL(g), Shown()).Select(s => new GLSegment { p0 = s.a.G(), p1 = s.b.G() }).ToList();

        public List<GLPoint3> SlicePoints(GLPlane g)
        {
            var shown = Shown();
            return CloudSlice(Geo.FromGL(g), shown, SlicePointWidth * Diagonal(shown)).Select(p => p.G()).ToList();
        }

        /// <summary>Shows the slices of these planes; merge also stores them with the stored slices.</summary>
        public void SetPreviewPlanes(IEnumerable<Pln> planes, bool merge)
        {
            PreviewPlanes = planes.ToList();
            var shown = Shown();
            double width = SlicePointWidth * Diagonal(shown);
            RenderSegs = PreviewPlanes.SelectMany(pl => Cut(pl, shown)).ToList();
            RenderPts = PreviewPlanes.SelectMany(pl => CloudSlice(pl, shown, width)).ToList();
            if (merge) AddMemorySegments();
        }

        public void SliceLinear(GLPlane g, int count, float distance, bool merge)
        {
            var p = Geo.FromGL(g);
            SetPreviewPlanes(Enumerable.Range(0, count).Select(i => new Pln(p.o + p.n * (distance * i), p.n, p.u)), merge);
        }

        public void SliceRotate(GLPlane g, int count, float degrees, GLPoint3 axis, bool merge)
        {
            var p = Geo.FromGL(g);
            Vec3 k = axis;
            SetPreviewPlanes(Enumerable.Range(0, count).Select(i => new Pln(p.o, Geo.Rotate(p.n, k, degrees * i), Geo.Rotate(p.u, k, degrees * i))), merge);
        }

        public void AddMemorySegments() { MemorySegs.AddRange(RenderSegs); MemoryPts.AddRange(RenderPts); }

        public void DeleteSegments(eSegmentType type)
        {
            if (type == eSegmentType.SLICE_MEMORY) { MemorySegs.Clear(); MemoryPts.Clear(); return; }
            RenderSegs.Clear(); RenderPts.Clear(); PreviewPlanes.Clear();
        }

        /// <summary>The plane's extent on the meshes: centre on the plane, width along u, height along v.</summary>
        (Pln p, double w, double h) Extent(Pln pl)
        {
            var (a, b) = Geo.Bounds(Shown().SelectMany(s => s.w).Select(p => { var (u, v) = pl.UV(p); return new Vec3(u, v, 0); }));
            if (a.x > b.x) return (pl, 1, 1);
            return (new Pln(pl.At((a.x + b.x) / 2, (a.y + b.y) / 2), pl.n, pl.u), b.x - a.x, b.y - a.y);
        }

        public bool PlaneFromPreview(ref GLPlane g)
        {
            if (!Preview || PreviewPlanes.Count == 0) return false;
            var e = Extent(PreviewPlanes[0]);
            Geo.ToOriginNormal(PreviewPlanes[0], e.w, e.h, PlaneFormat.Origin_Normal, g);
            return true;
        }

        public void PlaneToPointNormal(GLPlane g)
        {
            var e = Extent(Geo.FromGL(g));
            Geo.ToOriginNormal(e.p, e.w, e.h, PlaneFormat.WithDimensions, g);
        }

        // ---- snap / fit / project ----
        List<Vec3> SlicePts3D() => RenderSegs.Concat(MemorySegs).SelectMany(s => new[] { s.a, s.b }).Concat(RenderPts).Concat(MemoryPts).ToList();

        // tm is Mat.FromTransform of the sketch transform, built once by the caller.
        static Vec3 ToSketch(double[] tm, Vec3 p)
        {
            var q = Mat.Apply(tm, p);
            return new Vec3(q.x, q.y, 0);
        }

        // With a sketch transform t, entities are sketch points: matched in x, y, their z kept.
        static Vec3 In(GLTransform? t, GLPoint3 p) => t == null ? (Vec3)p : new Vec3(p.x, p.y, 0);
        static GLPoint3 Out(GLTransform? t, Vec3 q, GLPoint3 p) => t == null ? q.G() : new GLPoint3(q.x, q.y, p.z);

        List<Vec3> SlicePts2D(GLTransform t)
        {
            var tm = Mat.FromTransform(t);
            return SlicePts3D().Select(p => ToSketch(tm, p)).ToList();
        }

        bool SnapPoints(List<GLPoint3> points, GLTransform? t)
        {
            var tm = t == null ? null : Mat.FromTransform(t.Value);
            var segs = RenderSegs.Concat(MemorySegs).Select(s => t == null ? s : (ToSketch(tm, s.a), ToSketch(tm, s.b))).ToList();
            var pts = RenderPts.Concat(MemoryPts).Select(p => t == null ? p : ToSketch(tm, p)).ToList();
            double tol = PointSnapShare * Diagonal(Shown()) * (t == null || t.Value.scale == 0 ? 1 : Math.Abs(t.Value.scale));
            bool any = false;
            for (int i = 0; i < points.Count; i++)
            {
                var q = In(t, points[i]);
                Vec3 best = q; double bestD = tol;
                foreach (var s in segs) { var c = Geo.ClosestOnSegment(q, s.Item1, s.Item2); if ((c - q).Length <= bestD) { bestD = (c - q).Length; best = c; any = true; } }
                foreach (var c in pts) if ((c - q).Length <= bestD) { bestD = (c - q).Length; best = c; any = true; }
                points[i] = Out(t, best, points[i]);
            }
            return any;
        }

        public bool SnapPoints3D(List<GLPoint3> points) => SnapPoints(points, null);

        public bool SnapPoints2D(GLTransform t, List<GLPoint3> points) => SnapPoints(points, t);

        public bool ProjectPoints3D(List<GLPoint3> points)
        {
            var shown = Shown();
            bool any = false;
            for (int i = 0; i < points.Count; i++)
            {
                Vec3 p = points[i];
                Vec3 best = p; double bestD = double.MaxValue;
                foreach (var (m, w) in shown) any |= Geo.ClosestOnMesh(p, w, m.Triangles, ref best, ref bestD);
                points[i] = best.G();
            }
            return any;
        }

        public bool FitSegment2D(GLTransform t, ref GLSegment seg)
        {
            Vec3 a = In(t, seg.p0), b = In(t, seg.p1);
            double tol = FitShare * (b - a).Length;
            var near = SlicePts2D(t).Where(p => (Geo.ClosestOnSegment(p, a, b) - p).Length <= tol).ToList();
            if (near.Distinct().Count() < 2) return false;
            var f = Geo.FitPlane(near);   // z = 0 points: u is the least-squares line's direction
            Func<GLPoint3, GLPoint3> onLine = p => Out(t, f.o + f.u * Vec3.Dot(In(t, p) - f.o, f.u), p);
            seg.p0 = onLine(seg.p0); seg.p1 = onLine(seg.p1);
            return true;
        }

        /// <summary>
        /// Fits a circle to the slice points within FitShare x radius of the given circle (and,
        /// for an arc, within its sweep from start to end: counter-clockwise in the sketch, the
        /// shorter way round in 3D). In 3D the circle's plane is fitted to those points.
        /// </summary>
        bool FitCircle(GLTransform? t, ref GLPoint3 center, ref float radius, GLPoint3? start, GLPoint3? end, out Pln pl)
        {
            pl = new Pln();
            var c0 = In(t, center);
            double r0 = radius, tol = FitShare * r0;
            var near = (t == null ? SlicePts3D() : SlicePts2D(t.Value)).Where(p => Math.Abs((p - c0).Length - r0) <= tol).ToList();
            if (near.Count < 3) return false;
            pl = t == null ? Geo.FitPlane(near) : new Pln(new Vec3(), new Vec3(0, 0, 1), new Vec3(1, 0, 0));
            pl = new Pln(pl.Project(c0), pl.n, pl.u);
            if (start != null)
            {
                var (sa, sb) = pl.UV(In(t, start.Value));
                var (ea, eb) = pl.UV(In(t, end.Value));
                double a0 = Math.Atan2(sb, sa), sweep = Wrap(Math.Atan2(eb, ea) - a0);
                if (t == null && sweep > Math.PI) { a0 += sweep; sweep = 2 * Math.PI - sweep; }
                var q = pl;
                near = near.Where(p => { var (u, v) = q.UV(p); return Wrap(Math.Atan2(v, u) - a0) <= sweep; }).ToList();
            }
            var fit = pl;
            if (!Geo.FitCircle(near.Select(fit.UV).ToList(), out double cx, out double cy, out double r)) return false;
            pl = new Pln(pl.At(cx, cy), pl.n, pl.u);
            center = Out(t, pl.o, center);
            radius = (float)r;
            return true;
        }

        static double Wrap(double a) { a %= 2 * Math.PI; return a < 0 ? a + 2 * Math.PI : a; }

        public bool FitCircle(GLTransform? t, ref GLCircle circle) => FitCircle(t, ref circle.center, ref circle.radius, null, null, out _);

        public bool FitArc(GLTransform? t, ref GLArc arc)
        {
            if (!FitCircle(t, ref arc.center, ref arc.radius, arc.start, arc.end, out var pl)) return false;
            double r = arc.radius;
            Func<GLPoint3, GLPoint3> onCircle = p => Out(t, pl.o + (pl.Project(In(t, p)) - pl.o).Normalized() * r, p);
            arc.start = onCircle(arc.start); arc.end = onCircle(arc.end);
            return true;
        }

        // ---- clipping (point clouds) ----
        IEnumerable<(MeshData m, Vec3[] w)> Clouds() => Shown().Where(s => s.m.IsPointCloud).GroupBy(s => s.m).Select(g => g.First());

        static void Keep(MeshData m, bool[] keep, bool center)
        {
            if (m.ClipVertices == null)
            {
                m.ClipVertices = new List<GLPoint3>(m.Vertices);
                m.ClipNormals = new List<GLPoint3>(m.Normals);
                m.ClipColors = new List<int>(m.Colors);
            }
            m.RemoveVertices(Array.ConvertAll(keep, k => !k));
            m.SelectedPoints.Clear();
            if (center) Recenter(m);
        }

        static void Recenter(MeshData m)
        {
            var c = Geo.Centroid(m.Pts());
            m.Vertices = m.Vertices.Select(p => ((Vec3)p - c).G()).ToList();
        }

        public bool ClipVolume(float radius, float x, float y, float z, bool center)
        {
            var c = new Vec3(x, y, z);
            bool any = false;
            foreach (var (m, w) in Clouds())
            {
                Keep(m, w.Select(p => (p - c).Length <= radius).ToArray(), center);
                any = true;
            }
            return any;
        }

        public void ResetClipVolumes()
        {
            foreach (var m in Meshes.Where(m => m.ClipVertices != null))
            {
                m.Vertices = m.ClipVertices; m.Normals = m.ClipNormals; m.Colors = m.ClipColors;
                m.ClipVertices = m.ClipNormals = null; m.ClipColors = null;
                m.SelectedPoints.Clear();
            }
        }

        public bool IsClipped() => Meshes.Any(m => m.ClipVertices != null);

        public void EraseClippedPoints(bool recenter)
        {
            foreach (var m in Meshes.Where(m => m.ClipVertices != null))
            {
                m.ClipVertices = m.ClipNormals = null; m.ClipColors = null;
                if (recenter) Recenter(m);
            }
        }

        /// <summary>
        /// The cube: base line p1 -> p2 gives the width axis u; the length point's offset from the
        /// base line (across u) gives the length axis v; the depth point's height over that base
        /// plane gives the depth axis w. Each face moves along its own axis by MoveClipCube*.
        /// </summary>
        public bool ClipCube()
        {
            if ((CubeP1.isZero() && CubeP2.isZero()) || CubeLength.isZero() || CubeDepth.isZero()) return false;
            Vec3 o = CubeP1, u = (Vec3)CubeP2 - o;
            double W = u.Length; u = u.Normalized();
            var lv = (Vec3)CubeLength - o; lv = lv - u * Vec3.Dot(lv, u);
            double L = lv.Length; var v = lv.Normalized();
            var wv = Vec3.Cross(u, v);
            double D = Vec3.Dot((Vec3)CubeDepth - o, wv);
            if (D < 0) { wv = wv * -1; D = -D; }
            double[] lo = { CubeMove[4], CubeMove[2], CubeMove[0] }, hi = { W + CubeMove[5], L + CubeMove[3], D + CubeMove[1] };
            bool any = false;
            foreach (var (m, w) in Clouds())
            {
                Keep(m, w.Select(p =>
                {
                    var d = p - o;
                    double[] c = { Vec3.Dot(d, u), Vec3.Dot(d, v), Vec3.Dot(d, wv) };
                    return Enumerable.Range(0, 3).All(i => c[i] >= lo[i] && c[i] <= hi[i]);
                }).ToArray(), false);
                any = true;
            }
            return any;
        }

        public void ResetClipCube()
        {
            CubeP1 = CubeP2 = CubeLength = CubeDepth = new GLPoint3();
            CubeMove = new double[6];
        }

        // ---- alignment ----
        public static GLTransform AlignThreePoints(List<GLPoint3> meshPts, List<GLPoint3> solidPts)
        {
            int n = Math.Min(3, Math.Min(meshPts.Count, solidPts.Count));
            var M = Geo.Rigid(meshPts.Take(n).Select(p => (Vec3)p).ToList(), solidPts.Take(n).Select(p => (Vec3)p).ToList());
            return new GLTransform
            {
                r0 = new GLPoint3(M[0], M[1], M[2]),
                r1 = new GLPoint3(M[4], M[5], M[6]),
                r2 = new GLPoint3(M[8], M[9], M[10]),
                trans = new GLPoint3(M[3], M[7], M[11]),
                scale = 1
            };
        }

        /// <summary>
        /// Iterative closest point: pairs each solid point (at most 200, evenly taken) with the
        /// closest point of the mesh under its pending transform, drops pairs farther than three
        /// times the median, and composes the best rigid motion into the pending transform; at
        /// most 30 rounds, ending early when the mean distance stops falling.
        /// </summary>
        public static void FineAlignment(MeshData m, List<GLPoint3> solidPoints)
        {
            if (solidPoints.Count == 0 || m.Vertices.Count == 0) return;
            int step = Math.Max(1, solidPoints.Count / 200);
            var solid = solidPoints.Where((p, i) => i % step == 0).Select(p => (Vec3)p).ToList();
            double last = double.MaxValue;
            for (int it = 0; it < 30; it++)
            {
                var w = m.Displayed(true);
                var pairs = solid.Select(s =>
                {
                    Vec3 q = s; double d = double.MaxValue;
                    Geo.ClosestOnMesh(s, w, m.Triangles, ref q, ref d);
                    return (q, s, d);
                }).ToList();
                double median = pairs.Select(p => p.d).OrderBy(d => d).ElementAt(pairs.Count / 2);
                pairs = pairs.Where(p => p.d <= 3 * median + 1e-12).ToList();
                double mean = pairs.Average(p => p.d);
                if (pairs.Count < 3 || mean < 1e-9 || mean > last * (1 - 1e-6)) break;
                last = mean;
                m.Pending = Mat.Mul(Geo.Rigid(pairs.Select(p => p.q).ToList(), pairs.Select(p => p.s).ToList()), m.Pending);
            }
        }
    }
}
