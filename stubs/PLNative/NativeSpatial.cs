// Replaces PL's native core (not in this repository): vector arithmetic, a uniform grid for
// neighbour searches, and closest points on triangles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PL
{
    internal struct Vec3
    {
        public double x, y, z;

        public Vec3(double aX, double aY, double aZ) { x = aX; y = aY; z = aZ; }

        public static implicit operator Vec3(GLPoint3 p) => new Vec3(p.x, p.y, p.z);
        public static implicit operator GLPoint3(Vec3 v) => new GLPoint3(v.x, v.y, v.z);
        public static Vec3 operator +(Vec3 a, Vec3 b) => new Vec3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vec3 operator -(Vec3 a, Vec3 b) => new Vec3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vec3 operator *(Vec3 a, double s) => new Vec3(a.x * s, a.y * s, a.z * s);
        public static double Dot(Vec3 a, Vec3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vec3 Cross(Vec3 a, Vec3 b) => new Vec3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public double Length => Math.Sqrt(x * x + y * y + z * z);
        public Vec3 Normalized() { double l = Length; return l > 0 ? this * (1.0 / l) : this; }

        /// <summary>Closest point to p on triangle abc.</summary>
        public static Vec3 ClosestOnTriangle(Vec3 p, Vec3 a, Vec3 b, Vec3 c)
        {
            Vec3 ab = b - a, ac = c - a, ap = p - a;
            double d1 = Dot(ab, ap), d2 = Dot(ac, ap);
            if (d1 <= 0 && d2 <= 0) return a;
            Vec3 bp = p - b;
            double d3 = Dot(ab, bp), d4 = Dot(ac, bp);
            if (d3 >= 0 && d4 <= d3) return b;
            double vc = d1 * d4 - d3 * d2;
            if (vc <= 0 && d1 >= 0 && d3 <= 0) return a + ab * (d1 / (d1 - d3));
            Vec3 cp = p - c;
            double d5 = Dot(ab, cp), d6 = Dot(ac, cp);
            if (d6 >= 0 && d5 <= d6) return c;
            double vb = d5 * d2 - d1 * d6;
            if (vb <= 0 && d2 >= 0 && d6 <= 0) return a + ac * (d2 / (d2 - d6));
            double va = d3 * d6 - d5 * d4;
            if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
            double den = 1.0 / (va + vb + vc);
            return a + ab * (vb * den) + ac * (vc * den);
        }
    }

    /// <summary>Uniform grid of items (points or boxes) for searches in growing rings of cells.</summary>
    internal class Grid
    {
        public readonly double Cell;
        private readonly Vec3 min;
        private readonly int nx, ny, nz, count;
        private readonly Dictionary<long, List<int>> cells = new Dictionary<long, List<int>>();

        /// <summary>Items i span lo[i]..hi[i]; a null hi means points.</summary>
        public Grid(IList<Vec3> lo, IList<Vec3> hi, double cell)
        {
            var (a, b) = Geo.Bounds(hi == null ? lo : lo.Concat(hi));
            min = a;
            count = lo.Count;
            Cell = cell > 0 ? cell : 1.0;
            nx = (int)Math.Min(1 << 20, (b.x - a.x) / Cell) + 1;
            ny = (int)Math.Min(1 << 20, (b.y - a.y) / Cell) + 1;
            nz = (int)Math.Min(1 << 20, (b.z - a.z) / Cell) + 1;
            for (int i = 0; i < lo.Count; i++)
            {
                Index(lo[i], out int x0, out int y0, out int z0);
                Index(hi == null ? lo[i] : hi[i], out int x1, out int y1, out int z1);
                for (int x = x0; x <= x1; x++)
                    for (int y = y0; y <= y1; y++)
                        for (int z = z0; z <= z1; z++)
                        {
                            long k = Key(x, y, z);
                            if (!cells.TryGetValue(k, out List<int> l))
                                cells[k] = l = new List<int>();
                            l.Add(i);
                        }
            }
        }

        /// <summary>A cell size giving about perCell points per cell on a surface-like set.</summary>
        public static double CellFor(IList<Vec3> pts, double perCell)
        {
            var (a, b) = Geo.Bounds(pts);
            Vec3 d = b - a;
            double area = d.x * d.y + d.y * d.z + d.z * d.x;
            double c = area > 0 ? Math.Sqrt(area * perCell / Math.Max(1, pts.Count)) : Math.Max(d.x, Math.Max(d.y, d.z)) * perCell / Math.Max(1, pts.Count);
            return c > 0 ? c : 1.0;
        }

        public void Index(Vec3 p, out int x, out int y, out int z)
        {
            x = Clamp((p.x - min.x) / Cell, nx);
            y = Clamp((p.y - min.y) / Cell, ny);
            z = Clamp((p.z - min.z) / Cell, nz);
        }

        private static int Clamp(double v, int n) => v < 0 ? 0 : v >= n ? n - 1 : (int)v;

        private static long Key(int x, int y, int z) => ((long)x << 42) | ((long)y << 21) | (long)z;

        public int MaxRing => Math.Max(nx, Math.Max(ny, nz));

        /// <summary>Items in the cells at Chebyshev distance r from p's cell; items outside the ring lie at least (r) * Cell away.</summary>
        public IEnumerable<int> Ring(Vec3 p, int r)
        {
            Index(p, out int cx, out int cy, out int cz);
            for (int x = Math.Max(0, cx - r); x <= Math.Min(nx - 1, cx + r); x++)
                for (int y = Math.Max(0, cy - r); y <= Math.Min(ny - 1, cy + r); y++)
                    for (int z = Math.Max(0, cz - r); z <= Math.Min(nz - 1, cz + r); z++)
                    {
                        if (Math.Abs(x - cx) != r && Math.Abs(y - cy) != r && Math.Abs(z - cz) != r)
                            continue;
                        if (cells.TryGetValue(Key(x, y, z), out List<int> l))
                            foreach (int i in l)
                                yield return i;
                    }
        }

        /// <summary>The k items nearest to p by dist(i), nearest first.</summary>
        public List<int> Nearest(Vec3 p, int k, Func<int, double> dist)
        {
            var best = new List<(double D, int I)>();
            var seen = new HashSet<int>();
            for (int r = 0; r <= MaxRing; r++)
            {
                foreach (int i in Ring(p, r))
                    if (seen.Add(i))
                        best.Add((dist(i), i));
                best.Sort((u, v) => u.D.CompareTo(v.D));
                if (best.Count > k)
                    best.RemoveRange(k, best.Count - k);
                if ((best.Count == k && best[k - 1].D <= r * Cell) || seen.Count == count)
                    break;
            }
            return best.ConvertAll(b => b.I);
        }
    }
}
