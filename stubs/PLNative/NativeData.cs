// Replaces PL's native core (not in this repository): the native handle structs, the managed mesh
// and render data a handle finds, and the matrix helpers.
using System;
using System.Collections.Generic;

namespace PL
{
    /// <summary>Native mesh block (OperatorNew, 384 bytes); Handle finds its MeshData.</summary>
    public struct GLMesh
    {
        public int Handle;
        public int MeshId;
    }

    /// <summary>Native render; a GLRender* is also passed as a GLRenderSystem*, which the stand-in casts back.</summary>
    public struct GLRender
    {
        public int Handle;
    }

    public struct GLRenderSystem
    {
    }

    public struct HWND__
    {
    }

    /// <summary>Finds the managed data behind a native handle.</summary>
    internal static class Handles
    {
        private static readonly Dictionary<int, object> map = new Dictionary<int, object>();
        private static int next = 1;

        public static int Add(object o)
        {
            lock (map) { map[next] = o; return next++; }
        }

        public static object Get(int h)
        {
            lock (map) { return map.TryGetValue(h, out object o) ? o : null; }
        }

        public static List<object> All()
        {
            lock (map) { return new List<object>(map.Values); }
        }

        public static void Remove(int h)
        {
            lock (map) { map.Remove(h); }
        }
    }

    internal partial class MeshData
    {
        public int Id;
        public string Guid = "";
        public int Color;
        public RenderMode Render = RenderMode.Normal;
        public ColorMode ColorMode = ColorMode.PerMesh;
        public bool ShowNormals;
        public List<GLPoint3> Vertices = new List<GLPoint3>();
        public List<GLPoint3> Normals = new List<GLPoint3>();     // empty or one per vertex
        public List<int> Colors = new List<int>();               // empty or one per vertex, 0xRRGGBB
        public List<int> Triangles = new List<int>();            // 3 vertex indices per face
        public bool IsPointCloud => Triangles.Count == 0;
        public double[] Pending = Mat.Identity();                // row-major 4x4, shown until applied
        public bool PendingShown = true;
        public List<int> SelectedFaces = new List<int>();
        public List<int> SelectedPoints = new List<int>();
        public float[] Deviation;                                // signed distance per vertex, or null
        public float[] ColorRange = new float[4];                // inner min, inner max, min, max

        public static unsafe MeshData Of(GLMesh* m) => (MeshData)Handles.Get(m->Handle);

        /// <summary>Vertices with the pending transform: while PendingShown (as displayed), or always.</summary>
        public Vec3[] Displayed(bool always = false)
        {
            Vec3[] r = Pts();
            if (PendingShown || always)
                for (int i = 0; i < r.Length; i++)
                    r[i] = Mat.Apply(Pending, r[i]);
            return r;
        }
    }

    internal partial class RenderData
    {
        public List<MeshData> Meshes = new List<MeshData>();     // added without a document id: every id
        public Dictionary<(int DocId, string Guid, int MeshId), GLTransform> Placements =
            new Dictionary<(int DocId, string Guid, int MeshId), GLTransform>();
        public bool MeshesHidden;
        public float PointSize = 1.0f, LineWidth = 1.0f, SlicePointWidth = 0.0005f, ClipRadius = 1.0f, SelectedPointSize = 5.0f;
        public bool TextureDisabled, FastMode, UsePreviousRendering;
        public MeshScale ImportScale = MeshScale.Millimeter;
        public float CustomScale = 1.0f;
        public SelectMode Mode = SelectMode.None;
        public IntPtr Window;
        public int ClickedMeshId = -1;
        public OnPickingCallback Picking;

        public static unsafe RenderData Of(GLRender* r) => (RenderData)Handles.Get(r->Handle);

        /// <summary>Every drawn mesh (all meshes when all) with its vertices in world space, once per placement.</summary>
        public List<(MeshData m, Vec3[] w)> Shown(bool all = false)
        {
            var r = new List<(MeshData m, Vec3[] w)>();
            if (MeshesHidden && !all)
                return r;
            foreach (MeshData m in Meshes)
            {
                if (m.Render == RenderMode.Hidden && !all)
                    continue;
                Vec3[] local = m.Displayed();
                bool placed = false;
                foreach (var p in Placements)
                {
                    if (p.Key.Guid != m.Guid || p.Key.MeshId != m.Id)
                        continue;
                    double[] t = Mat.FromTransform(p.Value);
                    Vec3[] w = new Vec3[local.Length];
                    for (int i = 0; i < w.Length; i++)
                        w[i] = Mat.Apply(t, local[i]);
                    r.Add((m, w));
                    placed = true;
                }
                if (!placed)
                    r.Add((m, local));
            }
            return r;
        }
    }

    /// <summary>Row-major 4x4 affine matrices as double[16].</summary>
    internal static class Mat
    {
        public static double[] Identity() => new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        public static double[] Mul(double[] a, double[] b)
        {
            double[] r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
            return r;
        }

        public static Vec3 Apply(double[] m, Vec3 p) => new Vec3(
            m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3],
            m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7],
            m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);

        /// <summary>A direction through the linear part, normalised (rigid or uniformly scaled matrices).</summary>
        public static Vec3 ApplyDir(double[] m, Vec3 n) => (Apply(m, n) - Apply(m, new Vec3())).Normalized();

        public static double[] Translation(Vec3 v) => new double[] { 1, 0, 0, v.x, 0, 1, 0, v.y, 0, 0, 1, v.z, 0, 0, 0, 1 };

        public static double[] Scale(double s) => new double[] { s, 0, 0, 0, 0, s, 0, 0, 0, 0, s, 0, 0, 0, 0, 1 };

        /// <summary>Rotation by degrees about the axis k through the origin (Rodrigues).</summary>
        public static double[] Rotation(Vec3 k, double degrees)
        {
            k = k.Normalized();
            double c = Math.Cos(degrees * Math.PI / 180.0), s = Math.Sin(degrees * Math.PI / 180.0), t = 1 - c;
            return new double[] {
                c + k.x * k.x * t, k.x * k.y * t - k.z * s, k.x * k.z * t + k.y * s, 0,
                k.y * k.x * t + k.z * s, c + k.y * k.y * t, k.y * k.z * t - k.x * s, 0,
                k.z * k.x * t - k.y * s, k.z * k.y * t + k.x * s, c + k.z * k.z * t, 0,
                0, 0, 0, 1 };
        }

        /// <summary>Rotation taking direction a onto direction b (half a turn about a perpendicular when opposite).</summary>
        public static double[] RotationBetween(Vec3 a, Vec3 b)
        {
            Vec3 k = Vec3.Cross(a.Normalized(), b.Normalized());
            return Rotation(k.Length < 1e-12 ? Geo.AnyPerp(a) : k, Math.Atan2(k.Length, Vec3.Dot(a.Normalized(), b.Normalized())) * 180.0 / Math.PI);
        }

        /// <summary>p -> scale * (r0·p, r1·p, r2·p) + trans; a zero scale counts as 1.</summary>
        public static double[] FromTransform(GLTransform t)
        {
            double s = t.scale == 0.0f ? 1.0 : t.scale;
            return new double[] {
                s * t.r0.x, s * t.r0.y, s * t.r0.z, t.trans.x,
                s * t.r1.x, s * t.r1.y, s * t.r1.z, t.trans.y,
                s * t.r2.x, s * t.r2.y, s * t.r2.z, t.trans.z,
                0, 0, 0, 1 };
        }
    }
}
