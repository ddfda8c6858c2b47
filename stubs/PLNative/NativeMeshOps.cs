// Replaces PL's native core (not in this repository): mesh operations (transforms, normal
// estimation, filtering, decimation, deletion, deviation against a compare model).
using System;
using System.Collections.Generic;

namespace PL
{
    internal partial class MeshData
    {
        public Vec3[] Pts() => Vertices.ConvertAll(v => (Vec3)v).ToArray();

        /// <summary>Composes a further pending transform (Pending = m · Pending) and shows it.</summary>
        public void Compose(double[] m)
        {
            Pending = Mat.Mul(m, Pending);
            PendingShown = true;
        }

        public void ApplyPending()
        {
            for (int i = 0; i < Vertices.Count; i++)
                Vertices[i] = Mat.Apply(Pending, Vertices[i]);
            for (int i = 0; i < Normals.Count; i++)
                Normals[i] = Mat.ApplyDir(Pending, Normals[i]);
            Pending = Mat.Identity();
        }

        /// <summary>Pending translation moving the bounding-box centre (pending included) to the origin.</summary>
        public void CenterPending()
        {
            var (lo, hi) = Geo.Bounds(Displayed(true));
            if (lo.x <= hi.x)
                Compose(Mat.Translation((lo + hi) * -0.5));
        }

        /// <summary>One normal per vertex: the best-fit plane of its 10 nearest neighbours, turned away from the centroid.</summary>
        public void EstimateNormals()
        {
            Vec3[] p = Pts();
            Normals = new List<GLPoint3>(p.Length);
            if (p.Length == 0)
                return;
            Grid g = new Grid(p, null, Grid.CellFor(p, 4));
            Vec3 centre = Geo.Centroid(p);
            int k = Math.Min(10, p.Length);
            for (int i = 0; i < p.Length; i++)
            {
                Vec3 q = p[i];
                List<int> nb = g.Nearest(q, k, j => (p[j] - q).Length);
                Vec3 n = Geo.FitPlane(nb.ConvertAll(j => p[j])).n;
                Normals.Add(Vec3.Dot(n, q - centre) < 0 ? n * -1 : n);
            }
        }

        /// <summary>Mean distance from a point to its nearest neighbour (sampled on large clouds).</summary>
        public double MeanSpacing()
        {
            Vec3[] p = Pts();
            if (p.Length < 2)
                return 0;
            Grid g = new Grid(p, null, Grid.CellFor(p, 4));
            int step = Math.Max(1, p.Length / 2000), n = 0;
            double sum = 0;
            for (int i = 0; i < p.Length; i += step, n++)
            {
                Vec3 q = p[i];
                List<int> nb = g.Nearest(q, 2, j => (p[j] - q).Length);
                sum += (p[nb[nb.Count - 1]] - q).Length;
            }
            return sum / n;
        }

        /// <summary>Uniform filter of a point cloud: keeps the first point of each cube of spacing × mean point spacing.</summary>
        public void UniformFilter(int spacing)
        {
            if (!IsPointCloud)
                return;
            double c = spacing * MeanSpacing();
            if (c <= 0)
                return;
            int[] to = new int[Vertices.Count];
            Cluster(c, to);
            var seen = new HashSet<int>();
            RemoveVertices(Array.ConvertAll(to, j => !seen.Add(j)));
        }

        /// <summary>Drops the flagged vertices with their per-vertex data and every face using one; remaps the rest.</summary>
        public bool RemoveVertices(bool[] drop)
        {
            int[] map = new int[drop.Length];
            int n = 0;
            for (int i = 0; i < drop.Length; i++)
                map[i] = drop[i] ? -1 : n++;
            if (n == drop.Length)
                return false;
            Vertices = Keep(Vertices, drop);
            Normals = Normals.Count == drop.Length ? Keep(Normals, drop) : Normals;
            Colors = Colors.Count == drop.Length ? Keep(Colors, drop) : Colors;
            if (Deviation != null)
                Deviation = Keep(new List<float>(Deviation), drop).ToArray();
            var t = new List<int>();
            for (int f = 0; f + 2 < Triangles.Count; f += 3)
                if (map[Triangles[f]] >= 0 && map[Triangles[f + 1]] >= 0 && map[Triangles[f + 2]] >= 0)
                    t.AddRange(new[] { map[Triangles[f]], map[Triangles[f + 1]], map[Triangles[f + 2]] });
            Triangles = t;
            return true;
        }

        private static List<T> Keep<T>(List<T> l, bool[] drop)
        {
            var r = new List<T>();
            for (int i = 0; i < l.Count; i++)
                if (!drop[i])
                    r.Add(l[i]);
            return r;
        }

        public bool DeleteSelectedFaces()
        {
            if (IsPointCloud)
                return DeleteSelectedPoints();
            if (SelectedFaces.Count == 0)
                return false;
            var gone = new HashSet<int>(SelectedFaces);
            var t = new List<int>();
            for (int f = 0; f * 3 + 2 < Triangles.Count; f++)
                if (!gone.Contains(f))
                    t.AddRange(Triangles.GetRange(f * 3, 3));
            Triangles = t;
            SelectedFaces.Clear();
            bool[] unused = new bool[Vertices.Count];
            for (int i = 0; i < unused.Length; i++)
                unused[i] = true;
            foreach (int i in Triangles)
                unused[i] = false;
            RemoveVertices(unused);
            return true;
        }

        public bool DeleteSelectedPoints()
        {
            bool[] drop = new bool[Vertices.Count];
            foreach (int i in SelectedPoints)
                if (i >= 0 && i < drop.Length)
                    drop[i] = true;
            SelectedPoints.Clear();
            return RemoveVertices(drop);
        }

        /// <summary>Vertex clustering: the cube size is searched so that about percent % of the vertices remain, each cube's vertices merge into their mean.</summary>
        public void Decimate(float percent)
        {
            int target = (int)Math.Round(Vertices.Count * percent / 100.0);
            if (percent >= 100 || target < 1)
                return;
            var (lo, hi) = Geo.Bounds(Pts());
            double a = 0, b = (hi - lo).Length + 1e-9, best = b;
            int bestCount = 1;
            for (int it = 0; it < 40; it++)
            {
                double c = (a + b) / 2;
                int count = Cluster(c, null);
                if (Math.Abs(count - target) < Math.Abs(bestCount - target))
                {
                    best = c;
                    bestCount = count;
                }
                if (count > target)
                    a = c;
                else
                    b = c;
            }
            int[] to = new int[Vertices.Count];
            Cluster(best, to);
            int n = bestCount;
            double[] sum = new double[n * 7];
            for (int i = 0; i < to.Length; i++)
            {
                GLPoint3 v = Vertices[i];
                int o = to[i] * 7;
                sum[o] += v.x; sum[o + 1] += v.y; sum[o + 2] += v.z; sum[o + 6] += 1;
                if (Colors.Count == to.Length)
                {
                    sum[o + 3] += (Colors[i] >> 16) & 255; sum[o + 4] += (Colors[i] >> 8) & 255; sum[o + 5] += Colors[i] & 255;
                }
            }
            var verts = new List<GLPoint3>();
            var cols = new List<int>();
            for (int j = 0; j < n; j++)
            {
                double w = sum[j * 7 + 6];
                verts.Add(new GLPoint3(sum[j * 7] / w, sum[j * 7 + 1] / w, sum[j * 7 + 2] / w));
                cols.Add(((int)(sum[j * 7 + 3] / w) << 16) | ((int)(sum[j * 7 + 4] / w) << 8) | (int)(sum[j * 7 + 5] / w));
            }
            var tris = new List<int>();
            var seen = new HashSet<(int, int, int)>();
            for (int f = 0; f + 2 < Triangles.Count; f += 3)
            {
                int i0 = to[Triangles[f]], i1 = to[Triangles[f + 1]], i2 = to[Triangles[f + 2]];
                int[] s = { i0, i1, i2 };
                Array.Sort(s);
                if (i0 != i1 && i1 != i2 && i0 != i2 && seen.Add((s[0], s[1], s[2])))
                    tris.AddRange(new[] { i0, i1, i2 });
            }
            bool hadNormals = Normals.Count == Vertices.Count;
            Vertices = verts;
            Colors = Colors.Count == to.Length ? cols : new List<int>();
            Triangles = tris;
            Normals = new List<GLPoint3>();
            Deviation = null;
            SelectedFaces.Clear();
            SelectedPoints.Clear();
            if (hadNormals)
                EstimateNormals();
        }

        /// <summary>Number of occupied cubes of size c; fills to[i] with vertex i's cluster when given.</summary>
        private int Cluster(double c, int[] to)
        {
            var map = new Dictionary<(long, long, long), int>();
            for (int i = 0; i < Vertices.Count; i++)
            {
                GLPoint3 v = Vertices[i];
                var k = ((long)Math.Floor(v.x / c), (long)Math.Floor(v.y / c), (long)Math.Floor(v.z / c));
                if (!map.TryGetValue(k, out int j))
                    map[k] = j = map.Count;
                if (to != null)
                    to[i] = j;
            }
            return map.Count;
        }

        /// <summary>Signed distance of each vertex to the closest compare triangle, positive on the side its normal faces.</summary>
        public void SetCompare(List<GLPoint3> pts, List<GLFace> faces)
        {
            Deviation = null;
            if (faces.Count == 0)
                return;
            var lo = new List<Vec3>();
            var hi = new List<Vec3>();
            double extent = 0;
            foreach (GLFace f in faces)
            {
                var (l, h) = Geo.Bounds(new Vec3[] { pts[f.v0], pts[f.v1], pts[f.v2] });
                lo.Add(l);
                hi.Add(h);
                extent += Math.Max(h.x - l.x, Math.Max(h.y - l.y, h.z - l.z)) / faces.Count;
            }
            var (a, b) = Geo.Bounds(pts.ConvertAll(p => (Vec3)p));
            Grid g = new Grid(lo, hi, Math.Max(extent, (b - a).Length / 200));
            Deviation = new float[Vertices.Count];
            for (int i = 0; i < Vertices.Count; i++)
            {
                Vec3 p = Vertices[i];
                double best = double.MaxValue, sign = 1;
                for (int r = 0; r <= g.MaxRing && best > (r - 1) * g.Cell; r++)
                    foreach (int t in g.Ring(p, r))
                    {
                        Vec3 p0 = pts[faces[t].v0], p1 = pts[faces[t].v1], p2 = pts[faces[t].v2];
                        Vec3 q = Vec3.ClosestOnTriangle(p, p0, p1, p2);
                        double d = (p - q).Length;
                        if (d < best)
                        {
                            best = d;
                            sign = Vec3.Dot(p - q, Vec3.Cross(p1 - p0, p2 - p0)) < 0 ? -1 : 1;
                        }
                    }
                Deviation[i] = (float)(sign * best);
            }
        }

        /// <summary>Deviation colour: green inside the inner band, towards blue below it and red above it, full at the outer limits.</summary>
        public int DeviationColor(float d)
        {
            float innerMin = ColorRange[0], innerMax = ColorRange[1], min = ColorRange[2], max = ColorRange[3];
            if (d >= innerMin && d <= innerMax)
                return 0x00FF00;
            bool low = d < innerMin;
            double span = low ? innerMin - min : max - innerMax;
            double t = span > 0 ? Math.Min(1, (low ? innerMin - d : d - innerMax) / span) : 1;
            int g = (int)(255 * (1 - t)), e = (int)(255 * t);
            return low ? (g << 8) | e : (e << 16) | (g << 8);
        }
    }
}
