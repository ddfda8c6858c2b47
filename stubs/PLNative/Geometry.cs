// Stand-in for PL's native core: the geometry algorithms behind picking, planes, slicing,
// snap/fit, clipping and alignment, on Vec3 (NativeSpatial.cs).
//
// Pick view (the stand-in renderer has no camera): the view looks down -Z at the X/Y bounding box
// of the shown meshes, fitted and centred in a 1000 x 1000-pixel viewport, pixel y growing
// downward:  s = 1000 / max(width, height),  px = 500 + (x - cx) * s,  py = 500 - (y - cy) * s,
// where (cx, cy) is the centre of the box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PL
{
    /// <summary>A plane as origin, unit normal and unit in-plane axes u, v with u x v = n.</summary>
    internal struct Pln
    {
        public Vec3 o, n, u, v;
        public Pln(Vec3 o, Vec3 n, Vec3 uHint)
        {
            this.o = o; this.n = n.Normalized();
            u = (uHint - this.n * Vec3.Dot(uHint, this.n)).Normalized();
            if (u.Length < 0.5) u = Geo.AnyPerp(this.n);
            v = Vec3.Cross(this.n, u);
        }
        public Pln(Vec3 o, Vec3 n) : this(o, n, Geo.AnyPerp(n)) { }
        public double Dist(Vec3 p) => Vec3.Dot(p - o, n);
        public Vec3 Project(Vec3 p) => p - n * Dist(p);
        public (double, double) UV(Vec3 p) => (Vec3.Dot(p - o, u), Vec3.Dot(p - o, v));
        public Vec3 At(double a, double b) => o + u * a + v * b;
    }

    internal static class Geo
    {
        public const double PickRadius = 10;

        public static GLPoint3 G(this Vec3 v) => v;

        // ---- pick view ----
        public static (double cx, double cy, double s) View(IEnumerable<Vec3> pts)
        {
            var (a, b) = Bounds(pts);
            if (a.x > b.x) return (0, 0, 1);
            double size = Math.Max(b.x - a.x, b.y - a.y);
            return ((a.x + b.x) / 2, (a.y + b.y) / 2, size > 0 ? 1000 / size : 1);
        }
        public static (double px, double py) ToPixel((double cx, double cy, double s) view, Vec3 p)
            => (500 + (p.x - view.cx) * view.s, 500 - (p.y - view.cy) * view.s);
        public static double PixelDist((double cx, double cy, double s) view, Vec3 p, double x, double y)
        {
            var (px, py) = ToPixel(view, p);
            return Math.Sqrt((px - x) * (px - x) + (py - y) * (py - y));
        }

        // ---- small vector helpers ----
        public static Vec3 AnyPerp(Vec3 n)
        {
            var a = Math.Abs(n.x) < 0.9 ? new Vec3(1, 0, 0) : new Vec3(0, 1, 0);
            return (a - n.Normalized() * Vec3.Dot(a, n.Normalized())).Normalized();
        }
        public static Vec3 Centroid(IList<Vec3> pts)
        {
            var c = new Vec3();
            foreach (var p in pts) c = c + p;
            return pts.Count > 0 ? c * (1.0 / pts.Count) : c;
        }
        public static (Vec3 min, Vec3 max) Bounds(IEnumerable<Vec3> pts)
        {
            var min = new Vec3(double.MaxValue, double.MaxValue, double.MaxValue);
            var max = min * -1;
            foreach (var p in pts)
            {
                min = new Vec3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vec3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }
        /// <summary>Rotates p about the axis through the origin.</summary>
        public static Vec3 Rotate(Vec3 p, Vec3 axis, double degrees) => Mat.Apply(Mat.Rotation(axis, degrees), p);

        // ---- eigen decomposition of a symmetric matrix (cyclic Jacobi); columns of vecs ----
        public static void Eigen(double[,] m, out double[] vals, out double[,] vecs)
        {
            int n = m.GetLength(0);
            var a = (double[,])m.Clone();
            vecs = new double[n, n];
            for (int i = 0; i < n; i++) vecs[i, i] = 1;
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = 0;
                for (int p = 0; p < n; p++) for (int q = p + 1; q < n; q++) off += a[p, q] * a[p, q];
                if (off < 1e-30) break;
                for (int p = 0; p < n; p++)
                    for (int q = p + 1; q < n; q++)
                    {
                        if (Math.Abs(a[p, q]) < 1e-300) continue;
                        double th = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = Math.Sign(th == 0 ? 1 : th) / (Math.Abs(th) + Math.Sqrt(th * th + 1));
                        double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < n; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - s * akq; a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk; a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double vkp = vecs[k, p], vkq = vecs[k, q];
                            vecs[k, p] = c * vkp - s * vkq; vecs[k, q] = s * vkp + c * vkq;
                        }
                    }
            }
            vals = new double[n];
            for (int i = 0; i < n; i++) vals[i] = a[i, i];
        }

        /// <summary>Least-squares plane: centroid and the direction of least spread.</summary>
        public static Pln FitPlane(IList<Vec3> pts)
        {
            var c = Centroid(pts);
            var m = new double[3, 3];
            foreach (var p in pts)
            {
                var d = p - c;
                double[] e = { d.x, d.y, d.z };
                for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) m[i, j] += e[i] * e[j];
            }
            Eigen(m, out var vals, out var vecs);
            int lo = 0, hi = 0;
            for (int i = 1; i < 3; i++) { if (vals[i] < vals[lo]) lo = i; if (vals[i] > vals[hi]) hi = i; }
            return new Pln(c, new Vec3(vecs[0, lo], vecs[1, lo], vecs[2, lo]), new Vec3(vecs[0, hi], vecs[1, hi], vecs[2, hi]));
        }

        // ---- GLPlane formats (ThreePoints: three points; Origin_Normal / WithDimensions: origin, normal) ----
        public static Pln FromGL(GLPlane g)
        {
            var p0 = new Vec3(g.x0, g.y0, g.z0);
            var p1 = new Vec3(g.x1, g.y1, g.z1);
            if (g.format != PlaneFormat.ThreePoints) return new Pln(p0, p1);
            var p2 = new Vec3(g.x2, g.y2, g.z2);
            return new Pln(p0, Vec3.Cross(p1 - p0, p2 - p0), p1 - p0);
        }
        /// <summary>Writes ThreePoints: origin, origin + u * size, origin + v * size.</summary>
        public static void ToThreePoints(Pln p, double size, GLPlane g)
        {
            Vec3 a = p.o, b = p.o + p.u * size, c = p.o + p.v * size;
            g.x0 = (float)a.x; g.y0 = (float)a.y; g.z0 = (float)a.z;
            g.x1 = (float)b.x; g.y1 = (float)b.y; g.z1 = (float)b.z;
            g.x2 = (float)c.x; g.y2 = (float)c.y; g.z2 = (float)c.z;
            g.format = PlaneFormat.ThreePoints;
        }
        /// <summary>Writes origin and unit normal with the sizes in x2, y2 (Origin_Normal or WithDimensions).</summary>
        public static void ToOriginNormal(Pln p, double w, double h, PlaneFormat format, GLPlane g)
        {
            g.x0 = (float)p.o.x; g.y0 = (float)p.o.y; g.z0 = (float)p.o.z;
            g.x1 = (float)p.n.x; g.y1 = (float)p.n.y; g.z1 = (float)p.n.z;
            g.x2 = (float)w; g.y2 = (float)h; g.z2 = 0;
            g.format = format;
        }

        // ---- slicing ----
        /// <summary>
        /// Cuts triangles (world vertices, 3 indices each) by the plane. A vertex on the plane
        /// counts as above it, so a face lying in the plane gives nothing and a shared edge in the
        /// plane is given once. Collinear pieces meeting end to end are merged.
        /// </summary>
        public static List<(Vec3 a, Vec3 b)> Cut(Pln pl, IList<Vec3> w, IList<int> tris)
        {
            var segs = new List<(Vec3 a, Vec3 b)>();
            var d = new double[w.Count];
            for (int i = 0; i < w.Count; i++) d[i] = pl.Dist(w[i]);
            for (int t = 0; t + 2 < tris.Count; t += 3)
            {
                var pts = new List<Vec3>(2);
                for (int e = 0; e < 3; e++)
                {
                    int i = tris[t + e], j = tris[t + (e + 1) % 3];
                    if ((d[i] >= 0) != (d[j] >= 0))
                        pts.Add(w[i] + (w[j] - w[i]) * (d[i] / (d[i] - d[j])));
                }
                if (pts.Count == 2 && (pts[0] - pts[1]).Length > 0) segs.Add((pts[0], pts[1]));
            }
            return Merge(segs);
        }

        static List<(Vec3 a, Vec3 b)> Merge(List<(Vec3 a, Vec3 b)> segs)
        {
            if (segs.Count < 2) return segs;
            var all = segs.SelectMany(s => new[] { s.a, s.b }).ToList();
            var (mn, mx) = Bounds(all);
            double q = Math.Max((mx - mn).Length, 1e-12) * 1e-7;
            Func<Vec3, (long, long, long)> key = p => ((long)Math.Round(p.x / q), (long)Math.Round(p.y / q), (long)Math.Round(p.z / q));
            var s = segs.ToArray();
            var alive = Enumerable.Repeat(true, s.Length).ToArray();
            var ends = new Dictionary<(long, long, long), List<int>>();
            for (int i = 0; i < s.Length; i++)
                foreach (var p in new[] { s[i].a, s[i].b })
                {
                    if (!ends.TryGetValue(key(p), out var l)) ends[key(p)] = l = new List<int>();
                    l.Add(i);
                }
            foreach (var k in ends.Keys.ToList())
            {
                var l = ends[k];
                if (l.Count != 2 || l[0] == l[1]) continue;
                int i = l[0], j = l[1];
                Vec3 oi = key(s[i].a).Equals(k) ? s[i].b : s[i].a;
                Vec3 oj = key(s[j].a).Equals(k) ? s[j].b : s[j].a;
                Vec3 m = key(s[i].a).Equals(k) ? s[i].a : s[i].b;
                Vec3 di = (oi - m).Normalized(), dj = (oj - m).Normalized();
                if (Vec3.Dot(di, dj) > -1 + 1e-9) continue;
                s[i] = (oi, oj); alive[j] = false;
                var lj = ends[key(oj)];
                lj[lj.IndexOf(j)] = i;
                l.Clear();
            }
            return s.Where((x, i) => alive[i]).ToList();
        }

        // ---- closest points ----
        public static Vec3 ClosestOnSegment(Vec3 p, Vec3 a, Vec3 b)
        {
            var ab = b - a;
            double l2 = Vec3.Dot(ab, ab);
            double t = l2 > 0 ? Math.Max(0, Math.Min(1, Vec3.Dot(p - a, ab) / l2)) : 0;
            return a + ab * t;
        }
        /// <summary>Closest point of a mesh surface (or of a cloud when tris is empty); false when empty.</summary>
        public static bool ClosestOnMesh(Vec3 p, IList<Vec3> w, IList<int> tris, ref Vec3 best, ref double bestD)
        {
            bool found = false;
            if (tris.Count == 0)
                foreach (var q in w)
                {
                    double dd = (q - p).Length;
                    if (dd < bestD) { bestD = dd; best = q; found = true; }
                }
            for (int t = 0; t + 2 < tris.Count; t += 3)
            {
                var q = Vec3.ClosestOnTriangle(p, w[tris[t]], w[tris[t + 1]], w[tris[t + 2]]);
                double dd = (q - p).Length;
                if (dd < bestD) { bestD = dd; best = q; found = true; }
            }
            return found;
        }

        // ---- fits (2D in plane coordinates) ----
        /// <summary>Algebraic (Kasa) circle fit: least squares of x^2 + y^2 + Dx + Ey + F.</summary>
        public static bool FitCircle(IList<(double x, double y)> pts, out double cx, out double cy, out double r)
        {
            cx = cy = r = 0;
            if (pts.Count < 3) return false;
            var a = new double[3, 3]; var b = new double[3];
            foreach (var (x, y) in pts)
            {
                double[] row = { x, y, 1 }; double rhs = -(x * x + y * y);
                for (int i = 0; i < 3; i++) { b[i] += row[i] * rhs; for (int j = 0; j < 3; j++) a[i, j] += row[i] * row[j]; }
            }
            var s = Solve3(a, b);
            if (s == null) return false;
            cx = -s[0] / 2; cy = -s[1] / 2;
            double r2 = cx * cx + cy * cy - s[2];
            if (r2 <= 0) return false;
            r = Math.Sqrt(r2);
            return true;
        }
        static double[] Solve3(double[,] a, double[] b)
        {
            double det = Det3(a);
            if (Math.Abs(det) < 1e-300) return null;
            var x = new double[3];
            for (int k = 0; k < 3; k++)
            {
                var m = (double[,])a.Clone();
                for (int i = 0; i < 3; i++) m[i, k] = b[i];
                x[k] = Det3(m) / det;
            }
            return x;
        }
        static double Det3(double[,] m) =>
            m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0]) + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);

        // ---- rigid alignment ----
        /// <summary>
        /// Least-squares rigid motion (Horn's quaternion method) taking each from[i] onto to[i],
        /// as a Mat matrix.
        /// </summary>
        public static double[] Rigid(IList<Vec3> from, IList<Vec3> to)
        {
            Vec3 ca = Centroid(from), cb = Centroid(to);
            var S = new double[3, 3];
            for (int k = 0; k < from.Count; k++)
            {
                var a = from[k] - ca; var b = to[k] - cb;
                double[] av = { a.x, a.y, a.z }, bv = { b.x, b.y, b.z };
                for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) S[i, j] += av[i] * bv[j];
            }
            double xx = S[0, 0], xy = S[0, 1], xz = S[0, 2], yx = S[1, 0], yy = S[1, 1], yz = S[1, 2], zx = S[2, 0], zy = S[2, 1], zz = S[2, 2];
            var N = new double[,] {
                { xx + yy + zz, yz - zy, zx - xz, xy - yx },
                { yz - zy, xx - yy - zz, xy + yx, zx + xz },
                { zx - xz, xy + yx, -xx + yy - zz, yz + zy },
                { xy - yx, zx + xz, yz + zy, -xx - yy + zz } };
            Eigen(N, out var vals, out var vecs);
            int m = 0;
            for (int i = 1; i < 4; i++) if (vals[i] > vals[m]) m = i;
            double w = vecs[0, m], x = vecs[1, m], y = vecs[2, m], z = vecs[3, m];
            var M = new double[] {
                w * w + x * x - y * y - z * z, 2 * (x * y - w * z), 2 * (x * z + w * y), 0,
                2 * (x * y + w * z), w * w - x * x + y * y - z * z, 2 * (y * z - w * x), 0,
                2 * (x * z - w * y), 2 * (y * z + w * x), w * w - x * x - y * y + z * z, 0,
                0, 0, 0, 1 };
            Vec3 t = cb - Mat.Apply(M, ca);
            M[3] = t.x; M[7] = t.y; M[11] = t.z;
            return M;
        }
    }
}
