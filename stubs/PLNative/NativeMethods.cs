// Replaces PL's native core (not in this repository): the NativeMethods entry points for meshes,
// the render registry and settings, storage and the stand-in renderer, which keeps state and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace PL
{
    internal static unsafe partial class NativeMethods
    {
        private static bool initialized;
        private static int colorIndex;
        private static readonly int[] Palette = { 0xC0C0C0, 0x4F81BD, 0xC0504D, 0x9BBB59, 0x8064A2, 0x4BACC6, 0xF79646 };

        private static string Str(sbyte* s) => Marshal.PtrToStringAnsi((IntPtr)s);

        public static void* OperatorNew(ulong size)
        {
            IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)size);
            for (ulong i = 0; i < size; i++)
                ((byte*)p)[i] = 0;
            return (void*)p;
        }

        public static void OperatorDelete(void* p, ulong size) => Marshal.FreeHGlobal((IntPtr)p);

        // ---- GLMesh ----

        public static GLMesh* GLMesh_Construct(GLMesh* m)
        {
            m->Handle = Handles.Add(new MeshData { Color = GLRender_NextMeshColor() });
            return m;
        }

        public static void GLMesh_Destruct(GLMesh* m)
        {
            MeshData d = MeshData.Of(m);
            foreach (object o in Handles.All())
                (o as RenderData)?.Meshes.Remove(d);
            Handles.Remove(m->Handle);
            m->Handle = 0;
        }

        public static int* GLMesh_MeshID(GLMesh* m)
        {
            m->MeshId = MeshData.Of(m).Id;
            return &m->MeshId;
        }

        public static bool GLMesh_SetMeshID(GLMesh* m, int id)
        {
            MeshData.Of(m).Id = m->MeshId = id;
            return true;
        }

        public static bool GLMesh_ImportMesh(GLMesh* m, sbyte* guid, sbyte* file, float scale, bool center, bool filter, int spacing, bool normals)
        {
            MeshData d = MeshData.Of(m);
            d.Guid = Str(guid);
            return MeshIO.Import(d, Str(file), scale, center, filter, spacing, normals);
        }

        public static string GLMesh_DocumentGUID(GLMesh* m) => MeshData.Of(m).Guid;

        public static bool GLMesh_Export(GLMesh* m, sbyte* file, bool withColors)
        {
            MeshData d = MeshData.Of(m);
            return MeshIO.Write(Str(file), d.Vertices, d.Normals, withColors ? d.Colors : null, d.Triangles);
        }

        public static bool GLMesh_ExportCompare(GLMesh* m, sbyte* file)
        {
            MeshData d = MeshData.Of(m);
            if (d.Deviation == null)
                return false;
            return MeshIO.Write(Str(file), d.Vertices, d.Normals, Array.ConvertAll(d.Deviation, d.DeviationColor), d.Triangles);
        }

        public static bool GLMesh_ExportRaw(GLMesh* m, List<GLPoint3> points, List<GLFace> faces, sbyte* file, float scale)
        {
            var t = new List<int>();
            foreach (GLFace f in faces)
                t.AddRange(new[] { f.v0, f.v1, f.v2 });
            return MeshIO.Write(Str(file), points.ConvertAll(p => (GLPoint3)((Vec3)p * (1.0 / scale))), null, null, t);
        }

        public static void GLMesh_SaveMeshesToStream(IntPtr[] meshes, IStream stream)
        {
            MeshIO.Save(new List<IntPtr>(meshes).ConvertAll(p => MeshData.Of((GLMesh*)p)), stream);
        }

        /// <summary>New meshes (OperatorNew + GLMesh_Construct blocks) go to created; 0 on success.</summary>
        public static int GLMesh_LoadMeshesFromStream(sbyte* guid, IStream stream, List<IntPtr> created)
        {
            var loaded = new List<MeshData>();
            int r = MeshIO.Load(stream, Str(guid), loaded);
            foreach (MeshData d in loaded)
            {
                GLMesh* m = (GLMesh*)OperatorNew(384UL);
                m->Handle = Handles.Add(d);
                m->MeshId = d.Id;
                created.Add((IntPtr)m);
            }
            return r;
        }

        public static int GLMesh_NumFaces(GLMesh* m) => MeshData.Of(m).Triangles.Count / 3;
        public static long GLMesh_NumVertices(GLMesh* m) => MeshData.Of(m).Vertices.Count;
        public static int GLMesh_NumNormals(GLMesh* m) => MeshData.Of(m).Normals.Count;
        public static bool GLMesh_IsPointCloud(GLMesh* m) => MeshData.Of(m).IsPointCloud;
        public static int GLMesh_GetMeshColor(GLMesh* m) => MeshData.Of(m).Color;
        public static void GLMesh_SetMeshColor(GLMesh* m, int c) => MeshData.Of(m).Color = c;
        // Selection only changes the drawing (nothing is drawn), so it is not kept.
        public static void GLMesh_SetMeshSelect(GLMesh* m, bool v) { }
        public static void GLMesh_SetDisplayPointCloudNormal(GLMesh* m, bool v) => MeshData.Of(m).ShowNormals = v;
        public static bool GLMesh_GetDisplayPointCloudNormal(GLMesh* m) => MeshData.Of(m).ShowNormals;
        public static RenderMode GLMesh_GetRenderMode(GLMesh* m) => MeshData.Of(m).Render;
        public static void GLMesh_SetRenderMode(GLMesh* m, RenderMode v) => MeshData.Of(m).Render = v;
        public static ColorMode GLMesh_GetColorMode(GLMesh* m) => MeshData.Of(m).ColorMode;
        public static void GLMesh_SetColorMode(GLMesh* m, ColorMode v) => MeshData.Of(m).ColorMode = v;
        public static bool GLMesh_DeleteSelectedFaces(GLMesh* m) => MeshData.Of(m).DeleteSelectedFaces();
        public static bool GLMesh_DeleteSelectedPoints(GLMesh* m) => MeshData.Of(m).DeleteSelectedPoints();
        public static void GLMesh_DoNormalEstimation(GLMesh* m) => MeshData.Of(m).EstimateNormals();
        public static void GLMesh_Decimate(GLMesh* m, float percent) => MeshData.Of(m).Decimate(percent);
        public static void GLMesh_TransformApply(GLMesh* m) => MeshData.Of(m).ApplyPending();
        public static void GLMesh_TransformReset(GLMesh* m) => MeshData.Of(m).Pending = Mat.Identity();
        public static void GLMesh_TransformCenterMesh(GLMesh* m) => MeshData.Of(m).CenterPending();
        public static void GLMesh_TransformScale(GLMesh* m, float s) => MeshData.Of(m).Compose(Mat.Scale(s));
        public static void GLMesh_TransformRotate(GLMesh* m, eAxis axis, float degrees) => MeshData.Of(m).Compose(Mat.Rotation(Unit(axis), degrees));
        public static void GLMesh_TransformTranslate(GLMesh* m, eAxis axis, float value) => MeshData.Of(m).Compose(Mat.Translation(Unit(axis) * value));
        public static void GLMesh_TransformAlt(GLMesh* m, bool show) => MeshData.Of(m).PendingShown = show;
        private static Vec3 Unit(eAxis a) => new Vec3(a == eAxis.X ? 1 : 0, a == eAxis.Y ? 1 : 0, a == eAxis.Z ? 1 : 0);

        /// <summary>replace sets the pending transform to t, otherwise t is composed after it. The last flag is not used by the callers (always false) and has no effect.</summary>
        public static void GLMesh_TransformMatrix(GLMesh* m, GLTransform t, bool replace, bool unused)
        {
            MeshData d = MeshData.Of(m);
            if (replace)
                d.Pending = Mat.Identity();
            d.Compose(Mat.FromTransform(t));
        }

        public static void GLMesh_TransformPlane(GLMesh* m, GLPlane source, GLPlane target)
        {
            Pln s = Geo.FromGL(source), t = Geo.FromGL(target);
            double[] r = Mat.RotationBetween(s.n, t.n);
            MeshData.Of(m).Compose(Mat.Mul(Mat.Translation(t.o - Mat.Apply(r, s.o)), r));
        }

        public static void GLMesh_SetCompareModel(GLMesh* m, List<GLPoint3> points, List<GLFace> faces) => MeshData.Of(m).SetCompare(points, faces);
        public static void GLMesh_ClearCompareModel(GLMesh* m) => MeshData.Of(m).Deviation = null;

        public static void GLMesh_GetCompareStats(GLMesh* m, ref float negative, ref float positive)
        {
            negative = positive = 0;
            foreach (float d in MeshData.Of(m).Deviation ?? new float[0])
            {
                negative = Math.Min(negative, d);
                positive = Math.Max(positive, d);
            }
        }

        public static void GLMesh_SetColorMinMax(GLMesh* m, float innerMin, float innerMax, float min, float max)
        {
            MeshData.Of(m).ColorRange = new[] { innerMin, innerMax, min, max };
        }

        // ---- progress bars (nothing is shown) ----

        public static void ShowStandaloneProgressBar(HWND__* wnd) { }
        public static void HideStandaloneProgressBar() { }
        public static void UpdateStandaloneProgressBar(int pos) { }
        public static void GLRender_ShowProgressBar(GLRender* r) => ShowStandaloneProgressBar((HWND__*)RenderData.Of(r).Window);
        public static void GLRender_HideProgressBar() => HideStandaloneProgressBar();
        public static void GLRender_UpdateProgressBar(int pos) => UpdateStandaloneProgressBar(pos);

        // ---- GLRender ----

        public static bool GLRender_Init() => initialized = true;

        public static bool GLRender_ShutDown()
        {
            bool was = initialized;
            initialized = false;
            return was;
        }

        public static int GLRender_NextMeshColor() => unchecked((int)0xFF000000) | Palette[colorIndex++ % Palette.Length];

        public static string GLRender_Version() => "PL core stand-in " + typeof(NativeMethods).Assembly.GetName().Version;

        public static GLRender* GLRender_Construct(OnPickingCallback picking)
        {
            GLRender* r = (GLRender*)OperatorNew((ulong)sizeof(GLRender));
            r->Handle = Handles.Add(new RenderData { Picking = picking });
            return r;
        }

        public static void GLRender_Destruct(GLRender* r)
        {
            Handles.Remove(r->Handle);
            OperatorDelete(r, (ulong)sizeof(GLRender));
        }

        public static bool GLRender_AddMesh(GLRender* r, GLMesh* m)
        {
            RenderData d = RenderData.Of(r);
            MeshData md = MeshData.Of(m);
            if (d.Meshes.Contains(md))
                return false;
            d.Meshes.Add(md);
            return true;
        }

        private static bool Match(MeshData m, string guid, int meshId) => m.Guid == guid && m.Id == meshId;

        public static void GLRender_DeleteAllMeshes(GLRender* r)
        {
            RenderData d = RenderData.Of(r);
            d.Meshes.Clear();
            d.Placements.Clear();
        }

        public static bool GLRender_ContainsMesh(GLRender* r, int docId, sbyte* guid, int meshId)
        {
            string g = Str(guid);
            return RenderData.Of(r).Meshes.Exists(m => Match(m, g, meshId));
        }

        public static void GLRender_DeleteMesh(GLRender* r, int docId, sbyte* guid, int meshId)
        {
            RenderData d = RenderData.Of(r);
            string g = Str(guid);
            d.Meshes.RemoveAll(m => Match(m, g, meshId));
            foreach (var k in new List<(int DocId, string Guid, int MeshId)>(d.Placements.Keys))
                if (k.Guid == g && k.MeshId == meshId)
                    d.Placements.Remove(k);
        }

        public static bool GLRender_DeleteUnreferencedMeshes(GLRender* r, int docId, sbyte* guid, List<int> referenced, List<int> deleted)
        {
            string g = Str(guid);
            int before = deleted.Count;
            foreach (MeshData m in RenderData.Of(r).Meshes)
                if (m.Guid == g && !referenced.Contains(m.Id))
                    deleted.Add(m.Id);
            for (int i = before; i < deleted.Count; i++)
                GLRender_DeleteMesh(r, docId, guid, deleted[i]);
            return deleted.Count > before;
        }

        public static void GLRender_GetAllMeshIDs(GLRender* r, int docId, sbyte* guid, List<int> ids)
        {
            string g = Str(guid);
            foreach (MeshData m in RenderData.Of(r).Meshes)
                if (m.Guid == g)
                    ids.Add(m.Id);
        }

        public static void GLRender_MeshTransform(GLRender* r, int docId, sbyte* guid, int meshId, GLTransform t)
        {
            RenderData.Of(r).Placements[(docId, Str(guid), meshId)] = t;
        }

        public static bool GLRender_BoundingBox(GLRender* r, ref GLSegment box)
        {
            var (lo, hi) = Geo.Bounds(RenderData.Of(r).Shown(true).SelectMany(s => s.w));
            if (lo.x > hi.x)
                return false;
            box.p0 = lo;
            box.p1 = hi;
            return true;
        }

        public static int GLRender_NumMeshes(GLRender* r) => RenderData.Of(r).Meshes.Count;
        public static bool GLRender_IsPointCloudLoaded(GLRender* r) => RenderData.Of(r).Meshes.Exists(m => m.IsPointCloud);
        public static void GLRender_HideMeshes(GLRender* r, bool hide) => RenderData.Of(r).MeshesHidden = hide;

        // Not kept: selection and point-cloud colouring only change the drawing (nothing is drawn), mesh ids
        // come from GLMesh_SetMeshID and the import filter from GLMesh_ImportMesh's own arguments.
        public static void GLRender_SetMeshSelect(GLRender* r, bool v) { }
        public static void GLRender_SetNextMeshId(GLRender* r, int v) { }
        public static void GLRender_SetFilterMode(GLRender* r, FilterMode v) { }
        public static void GLRender_SetPointCloudUseMeshColor(GLRender* r, bool v) { }

        /// <summary>Metres per unit.</summary>
        public static float GLRender_GetScaleValue(GLRender* r, eMeshScale s)
        {
            switch (s)
            {
                case eMeshScale.Inch: return 0.0254f;
                case eMeshScale.Foot: return 0.3048f;
                case eMeshScale.Micrometer: return 1e-6f;
                case eMeshScale.Millimeter: return 0.001f;
                case eMeshScale.Centimeter: return 0.01f;
                case eMeshScale.Meter: return 1.0f;
                case eMeshScale.Kilometer: return 1000.0f;
                case eMeshScale.Microinch: return 2.54e-8f;
                default: return RenderData.Of(r).CustomScale;
            }
        }

        public static void GLRender_SetImportMeshScale(GLRender* r, eMeshScale s, float custom)
        {
            RenderData d = RenderData.Of(r);
            d.ImportScale = (MeshScale)s;
            d.CustomScale = custom;
        }

        public static float GLRender_GetImportMeshScale(GLRender* r) => GLRender_GetScaleValue(r, (eMeshScale)RenderData.Of(r).ImportScale);
        // Nothing here converts to the system scale, so it is not kept.
        public static void GLRender_SetSystemMeshScale(GLRender* r, eMeshScale s) { }

        public static bool GLRender_DisableTextureColor(GLRender* r, bool v)
        {
            RenderData d = RenderData.Of(r);
            bool changed = d.TextureDisabled != v;
            d.TextureDisabled = v;
            return changed;
        }

        public static bool GLRender_IsDisableTextureColor(GLRender* r) => RenderData.Of(r).TextureDisabled;

        /// <summary>True when the mode changed (the view then redraws).</summary>
        public static bool GLRender_SetRenderFastMode(GLRender* r, bool v)
        {
            RenderData d = RenderData.Of(r);
            bool changed = d.FastMode != v;
            d.FastMode = v;
            return changed;
        }

        public static void GLRender_SetUsePreviousRendering(GLRender* r, bool v) => RenderData.Of(r).UsePreviousRendering = v;
        public static bool GLRender_GetUsePreviousRendering(GLRender* r) => RenderData.Of(r).UsePreviousRendering;
        public static void GLRender_SetSelectedPointSize(GLRender* r, float v) => RenderData.Of(r).SelectedPointSize = v;
        public static float GLRender_GetSelectedPointSize(GLRender* r) => RenderData.Of(r).SelectedPointSize;
        public static void GLRender_SetLineWidth(GLRender* r, float v) => RenderData.Of(r).LineWidth = v;
        public static float GLRender_GetLineWidth(GLRender* r) => RenderData.Of(r).LineWidth;
        public static void GLRender_SetPointRenderSize(GLRender* r, float v) => RenderData.Of(r).PointSize = v;
        public static float GLRender_GetPointRenderSize(GLRender* r) => RenderData.Of(r).PointSize;
        public static void GLRender_ForceGLMeshRenderUpdates(GLRender* r)
        {
            // Nothing is cached for drawing, so there is nothing to refresh.
        }

        /// <summary>Draws nothing; returns the id of a mesh clicked since the last Draw, else -1.</summary>
        public static int GLRender_Draw(GLRender* r)
        {
            RenderData d = RenderData.Of(r);
            int id = d.ClickedMeshId;
            d.ClickedMeshId = -1;
            return id;
        }

        // ---- GLRenderSystem (window state only; a GLRender* is passed in) ----

        public static bool GLRenderSystem_InitGLWindow(GLRenderSystem* s, HWND__* wnd)
        {
            RenderData.Of((GLRender*)s).Window = (IntPtr)wnd;
            return wnd != null;
        }

        public static bool GLRenderSystem_AttachGLWindow(GLRenderSystem* s, HWND__* wnd) => GLRenderSystem_InitGLWindow(s, wnd);

        public static bool GLRenderSystem_CleanupGL(GLRenderSystem* s)
        {
            RenderData d = RenderData.Of((GLRender*)s);
            bool had = d.Window != IntPtr.Zero;
            d.Window = IntPtr.Zero;
            return had;
        }
    }
}
