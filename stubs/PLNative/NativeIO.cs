// Replaces PL's native core (not in this repository): mesh import (STL, OBJ, PLY, text point
// clouds), export (STL, PLY, OBJ) and the binary storage format of the document streams.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace PL
{
    internal static class MeshIO
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static bool Import(MeshData m, string file, float scale, bool center, bool filter, int spacing, bool normals)
        {
            try
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".stl")
                    ReadStl(m, File.ReadAllBytes(file));
                else if (ext == ".obj")
                    ReadObj(m, File.ReadAllLines(file));
                else if (ext == ".ply")
                    ReadPly(m, File.ReadAllBytes(file));
                else if (ext == ".asc" || ext == ".csv" || ext == ".pts" || ext == ".txt")
                    ReadText(m, File.ReadAllLines(file));
                else
                    return false;
            }
            catch (Exception)
            {
                m.Vertices.Clear();
            }
            if (m.Vertices.Count == 0)
            {
                m.Normals.Clear();
                m.Colors.Clear();
                m.Triangles.Clear();
                return false;
            }
            for (int i = 0; i < m.Vertices.Count; i++)
                m.Vertices[i] = (Vec3)m.Vertices[i] * scale;
            if (center)
            {
                m.CenterPending();
                m.ApplyPending();
            }
            if (filter)
                m.UniformFilter(spacing);
            if (normals)
                m.EstimateNormals();
            return true;
        }

        private static void ReadStl(MeshData m, byte[] d)
        {
            var index = new Dictionary<(float, float, float), int>();
            void Add(GLPoint3 p)
            {
                if (!index.TryGetValue((p.x, p.y, p.z), out int i))
                {
                    index[(p.x, p.y, p.z)] = i = m.Vertices.Count;
                    m.Vertices.Add(p);
                }
                m.Triangles.Add(i);
            }
            if (d.Length >= 84 && d.Length == 84 + 50 * (long)BitConverter.ToUInt32(d, 80))
            {
                for (int o = 84; o + 50 <= d.Length; o += 50)
                    for (int k = 0; k < 3; k++)
                        Add(new GLPoint3(BitConverter.ToSingle(d, o + 12 + k * 12), BitConverter.ToSingle(d, o + 16 + k * 12), BitConverter.ToSingle(d, o + 20 + k * 12)));
                return;
            }
            foreach (string line in Encoding.ASCII.GetString(d).Split('\n'))
            {
                string[] t = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 4 && t[0] == "vertex")
                    Add(new GLPoint3(double.Parse(t[1], Inv), double.Parse(t[2], Inv), double.Parse(t[3], Inv)));
            }
        }

        private static void ReadObj(MeshData m, string[] lines)
        {
            foreach (string line in lines)
            {
                string[] t = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length >= 4 && t[0] == "v")
                    m.Vertices.Add(new GLPoint3(double.Parse(t[1], Inv), double.Parse(t[2], Inv), double.Parse(t[3], Inv)));
                else if (t.Length >= 4 && t[0] == "f")
                {
                    var f = new List<int>();
                    for (int i = 1; i < t.Length; i++)
                    {
                        int v = int.Parse(t[i].Split('/')[0], Inv);
                        f.Add(v < 0 ? m.Vertices.Count + v : v - 1);
                    }
                    Fan(m, f);
                }
            }
        }

        private static void Fan(MeshData m, List<int> f)
        {
            foreach (int v in f)
                if (v < 0 || v >= m.Vertices.Count)
                    throw new InvalidDataException("face index");
            for (int i = 1; i + 1 < f.Count; i++)
                m.Triangles.AddRange(new[] { f[0], f[i], f[i + 1] });
        }

        private static void ReadPly(MeshData m, byte[] d)
        {
            int pos = 0;
            string Line()
            {
                int e = Array.IndexOf(d, (byte)'\n', pos);
                if (e < 0)
                    throw new InvalidDataException("header");
                string s = Encoding.ASCII.GetString(d, pos, e - pos).Trim();
                pos = e + 1;
                return s;
            }
            if (Line() != "ply")
                throw new InvalidDataException("magic");
            bool binary = false;
            var elements = new List<(string Name, int Count, List<string[]> Props)>();
            for (string l = Line(); l != "end_header"; l = Line())
            {
                string[] t = l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 0)
                    continue;
                if (t[0] == "format")
                    binary = t[1] == "binary_little_endian" ? true : t[1] == "ascii" ? false : throw new InvalidDataException("format");
                else if (t[0] == "element")
                    elements.Add((t[1], int.Parse(t[2], Inv), new List<string[]>()));
                else if (t[0] == "property")
                    elements[elements.Count - 1].Props.Add(t);
            }
            string[] tokens = binary ? null : Encoding.ASCII.GetString(d, pos, d.Length - pos).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int tok = 0;
            double Read(string type)
            {
                if (!binary)
                    return double.Parse(tokens[tok++], Inv);
                int p = pos;
                switch (type)
                {
                    case "char": case "int8": pos += 1; return (sbyte)d[p];
                    case "uchar": case "uint8": pos += 1; return d[p];
                    case "short": case "int16": pos += 2; return BitConverter.ToInt16(d, p);
                    case "ushort": case "uint16": pos += 2; return BitConverter.ToUInt16(d, p);
                    case "int": case "int32": pos += 4; return BitConverter.ToInt32(d, p);
                    case "uint": case "uint32": pos += 4; return BitConverter.ToUInt32(d, p);
                    case "float": case "float32": pos += 4; return BitConverter.ToSingle(d, p);
                    case "double": case "float64": pos += 8; return BitConverter.ToDouble(d, p);
                }
                throw new InvalidDataException("type " + type);
            }
            foreach (var e in elements)
            {
                int Prop(string name) => e.Props.FindIndex(p => p[p.Length - 1] == name);
                int x = Prop("x"), nx = Prop("nx"), red = Prop("red");
                double[] v = new double[e.Props.Count];
                for (int n = 0; n < e.Count; n++)
                {
                    var list = new List<int>();
                    for (int i = 0; i < e.Props.Count; i++)
                    {
                        string[] p = e.Props[i];
                        if (p[1] != "list")
                        {
                            v[i] = Read(p[1]);
                            continue;
                        }
                        int c = (int)Read(p[2]);
                        for (int k = 0; k < c; k++)
                            list.Add((int)Read(p[3]));
                    }
                    if (e.Name == "vertex" && x >= 0)
                    {
                        m.Vertices.Add(new GLPoint3(v[x], v[x + 1], v[x + 2]));
                        if (nx >= 0)
                            m.Normals.Add(new GLPoint3(v[nx], v[nx + 1], v[nx + 2]));
                        if (red >= 0)
                        {
                            double s = e.Props[red][1].StartsWith("float") || e.Props[red][1] == "double" ? 255 : 1;
                            m.Colors.Add(((int)(v[red] * s) << 16) | ((int)(v[red + 1] * s) << 8) | (int)(v[red + 2] * s));
                        }
                    }
                    else if (e.Name == "face")
                        Fan(m, list);
                }
            }
        }

        private static void ReadText(MeshData m, string[] lines)
        {
            char[] sep = { ' ', ',', ';', '\t' };
            foreach (string line in lines)
            {
                string[] t = line.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length >= 3 && double.TryParse(t[0], NumberStyles.Float, Inv, out double x)
                    && double.TryParse(t[1], NumberStyles.Float, Inv, out double y) && double.TryParse(t[2], NumberStyles.Float, Inv, out double z))
                    m.Vertices.Add(new GLPoint3(x, y, z));
            }
        }

        /// <summary>Writes STL (binary), PLY (ASCII, with normals and colours when given) or OBJ by the extension.</summary>
        public static bool Write(string file, IList<GLPoint3> v, IList<GLPoint3> n, IList<int> colors, IList<int> tris)
        {
            try
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".stl")
                {
                    using (var w = new BinaryWriter(File.Create(file)))
                    {
                        w.Write(new byte[80]);
                        w.Write((uint)(tris.Count / 3));
                        for (int f = 0; f + 2 < tris.Count; f += 3)
                        {
                            Vec3 a = v[tris[f]], b = v[tris[f + 1]], c = v[tris[f + 2]];
                            Vec3 nn = Vec3.Cross(b - a, c - a).Normalized();
                            foreach (Vec3 p in new[] { nn, a, b, c })
                            {
                                w.Write((float)p.x);
                                w.Write((float)p.y);
                                w.Write((float)p.z);
                            }
                            w.Write((ushort)0);
                        }
                    }
                    return true;
                }
                var s = new StringBuilder();
                string P(GLPoint3 p) => p.x.ToString("R", Inv) + " " + p.y.ToString("R", Inv) + " " + p.z.ToString("R", Inv);
                if (ext == ".ply")
                {
                    bool hasN = n != null && n.Count == v.Count, hasC = colors != null && colors.Count == v.Count;
                    s.Append("ply\nformat ascii 1.0\nelement vertex " + v.Count + "\nproperty float x\nproperty float y\nproperty float z\n");
                    if (hasN)
                        s.Append("property float nx\nproperty float ny\nproperty float nz\n");
                    if (hasC)
                        s.Append("property uchar red\nproperty uchar green\nproperty uchar blue\n");
                    s.Append("element face " + tris.Count / 3 + "\nproperty list uchar int vertex_indices\nend_header\n");
                    for (int i = 0; i < v.Count; i++)
                        s.Append(P(v[i]) + (hasN ? " " + P(n[i]) : "") + (hasC ? " " + ((colors[i] >> 16) & 255) + " " + ((colors[i] >> 8) & 255) + " " + (colors[i] & 255) : "") + "\n");
                    for (int f = 0; f + 2 < tris.Count; f += 3)
                        s.Append("3 " + tris[f] + " " + tris[f + 1] + " " + tris[f + 2] + "\n");
                }
                else if (ext == ".obj")
                {
                    foreach (GLPoint3 p in v)
                        s.Append("v " + P(p) + "\n");
                    for (int f = 0; f + 2 < tris.Count; f += 3)
                        s.Append("f " + (tris[f] + 1) + " " + (tris[f + 1] + 1) + " " + (tris[f + 2] + 1) + "\n");
                }
                else
                    return false;
                File.WriteAllText(file, s.ToString());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private const int Magic = 0x534D4C50; // "PLMS"

        /// <summary>Stream layout: magic, payload length, then count and per mesh id, colour, render mode, colour mode, normals flag, vertices, normals, colours, triangles.</summary>
        public static void Save(List<MeshData> meshes, IStream stream)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(meshes.Count);
            foreach (MeshData m in meshes)
            {
                w.Write(m.Id);
                w.Write(m.Color);
                w.Write((int)m.Render);
                w.Write((int)m.ColorMode);
                w.Write(m.ShowNormals);
                foreach (List<GLPoint3> l in new[] { m.Vertices, m.Normals })
                {
                    w.Write(l.Count);
                    foreach (GLPoint3 p in l)
                    {
                        w.Write(p.x);
                        w.Write(p.y);
                        w.Write(p.z);
                    }
                }
                foreach (List<int> l in new[] { m.Colors, m.Triangles })
                {
                    w.Write(l.Count);
                    foreach (int i in l)
                        w.Write(i);
                }
            }
            byte[] payload = ms.ToArray();
            byte[] all = new byte[payload.Length + 8];
            BitConverter.GetBytes(Magic).CopyTo(all, 0);
            BitConverter.GetBytes(payload.Length).CopyTo(all, 4);
            payload.CopyTo(all, 8);
            stream.Write(all, all.Length, IntPtr.Zero);
        }

        /// <summary>0 on success; 1 when the stream is short or not this format, 2 when the mesh data is inconsistent.</summary>
        public static unsafe int Load(IStream stream, string guid, List<MeshData> meshes)
        {
            byte[] Take(int n)
            {
                byte[] b = new byte[n];
                int got = 0, read = 0;
                while (got < n)
                {
                    byte[] part = new byte[n - got];
                    stream.Read(part, part.Length, (IntPtr)(&read));
                    if (read <= 0)
                        return null;
                    Array.Copy(part, 0, b, got, read);
                    got += read;
                }
                return b;
            }
            byte[] head = Take(8);
            if (head == null || BitConverter.ToInt32(head, 0) != Magic || BitConverter.ToInt32(head, 4) < 4)
                return 1;
            byte[] payload = Take(BitConverter.ToInt32(head, 4));
            if (payload == null)
                return 1;
            var r = new BinaryReader(new MemoryStream(payload));
            var loaded = new List<MeshData>();
            try
            {
                int count = r.ReadInt32();
                for (int k = 0; k < count; k++)
                {
                    var m = new MeshData { Guid = guid, Id = r.ReadInt32(), Color = r.ReadInt32(), Render = (RenderMode)r.ReadInt32(), ColorMode = (ColorMode)r.ReadInt32(), ShowNormals = r.ReadBoolean() };
                    foreach (List<GLPoint3> l in new[] { m.Vertices, m.Normals })
                        for (int i = Count(r, 12); i > 0; i--)
                            l.Add(new GLPoint3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
                    foreach (List<int> l in new[] { m.Colors, m.Triangles })
                        for (int i = Count(r, 4); i > 0; i--)
                            l.Add(r.ReadInt32());
                    int nv = m.Vertices.Count;
                    if ((uint)m.Render > 3 || (uint)m.ColorMode > 1 || (m.Normals.Count != 0 && m.Normals.Count != nv)
                        || (m.Colors.Count != 0 && m.Colors.Count != nv) || m.Triangles.Count % 3 != 0 || m.Triangles.Exists(i => i < 0 || i >= nv))
                        return 2;
                    loaded.Add(m);
                }
                if (r.BaseStream.Position != payload.Length)
                    return 2;
            }
            catch (EndOfStreamException)
            {
                return 2;
            }
            meshes.AddRange(loaded);
            return 0;
        }

        private static int Count(BinaryReader r, int size)
        {
            int n = r.ReadInt32();
            if (n < 0 || (long)n * size > r.BaseStream.Length - r.BaseStream.Position)
                throw new EndOfStreamException();
            return n;
        }
    }
}
