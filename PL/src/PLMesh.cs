/*
 * Wraps a native mesh and a native renderer so managed callers can drive them. PLMesh holds one
 * GLMesh pointer, either built in its own constructor as a 384-byte block or adopted from a
 * caller. Each PLMesh method hands that pointer to a NativeMethods entry, and most then call
 * GC.KeepAlive. String arguments cross as ANSI HGlobal buffers that are freed right after the
 * native call. PLRender forwards to a GLRender pointer in the same way, covering input, selection,
 * clipping, slicing and progress display, and passes picking events to one managed handler. Meshes
 * reach the renderer and streams only as raw pointers from GetGLMesh, and both types free native
 * memory only through Dispose().
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace PL
{
    /// <summary>
    /// Managed owner of one native GLMesh. Each member forwards to a NativeMethods call on that
    /// pointer, and the instance must be disposed to release the native mesh.
    /// </summary>
    public class PLMesh : IDisposable
    {
        // Pointer to an external unmanaged resource.
        private unsafe GLMesh* glMesh;

        /// <summary>
        /// The wrapper takes ownership of mesh. Dispose runs GLMesh_Destruct and then
        /// OperatorDelete with 384 bytes, so the pointer must be a 384-byte OperatorNew block built
        /// with GLMesh_Construct. It must not also be freed anywhere else.
        /// </summary>
        public unsafe PLMesh(GLMesh *mesh)

        {
            // No null check is made. A null mesh makes every later member forward null to the
            // native side, and Dispose then releases nothing. LoadMeshesFromStream hands pointers
            // over through this constructor.
            glMesh = mesh;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds a fresh native mesh owned by this wrapper. OperatorNew runs before the try block,
        /// so if it throws, nothing has been allocated and the exception simply propagates.
        /// </summary>
        public unsafe PLMesh()
        {
            glMesh = null;
            // The 384-byte size must match the size given to OperatorDelete here and in
            // DestroyGLMesh. Change all three together, or a block is freed with the wrong size.
            GLMesh* ptr = (GLMesh*)NativeMethods.OperatorNew(384UL);
            // Stays false only if GLMesh_Construct throws. In that case the finally block returns
            // the raw 384 bytes, so a failed construction does not leak. On success the block
            // belongs to glMesh from then on.
            bool constructed = false;
            try
            {
                if (ptr != null)
                {
                    // DestroyGLMesh later frees whatever pointer GLMesh_Construct returns, using
                    // the 384-byte size. That return value therefore has to be the same block as
                    // ptr, or the delete acts on a different address from the one OperatorNew
                    // gave.
                    glMesh = NativeMethods.GLMesh_Construct(ptr);
                    constructed = true;
                }
                else
                {
                    // A null allocation leaves glMesh null without throwing, and every later
                    // member then passes a null mesh pointer to the native side.
                    glMesh = null;
                    // Set to true here as well, so the finally block never hands the null pointer
                    // to OperatorDelete.
                    constructed = true;
                }
            }
            finally
            {
                // Only an exception thrown by GLMesh_Construct leaves constructed false. The raw
                // block is freed here and the exception carries on to the caller, so no PLMesh is
                // produced.
                if (!constructed)
                    NativeMethods.OperatorDelete(ptr, 384UL);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// The destructor runs before the memory is returned, because the object must be torn down
        /// while its storage is still valid. The null check lets a mesh whose allocation failed be
        /// disposed, and glMesh is cleared so that a second Dispose releases nothing.
        /// </summary>
        private unsafe void DestroyGLMesh()
        {
            // Read once into a local, so the destruct call, the delete call and the null check all
            // act on the same pointer value.
            GLMesh* mesh = glMesh;
            if (mesh != null)
            {
                NativeMethods.GLMesh_Destruct(mesh);
                NativeMethods.OperatorDelete(mesh, 384UL);
                glMesh = null;
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// The id is read from native memory on every call. The wrapper keeps no copy, so a change
        /// made by SetMeshID or by the native side shows up in the next call.
        /// </summary>
        public unsafe int GetMeshID()
        {
            // GLMesh_MeshID hands back a pointer into the native mesh. It is dereferenced at once,
            // so only the copied int leaves this method.
            int result = *NativeMethods.GLMesh_MeshID(glMesh);
            // Keeps the wrapper reachable until the native call has returned.
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetMeshID(int id)
        {
            // The native bool is returned unchanged. A false result leaves nothing to undo here,
            // since this class stores only the mesh pointer.
            bool result = NativeMethods.GLMesh_SetMeshID(glMesh, id);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ExportMesh(string filePath)
        {
            // StringToHGlobalAnsi converts through the system ANSI code page, so characters it
            // cannot represent do not reach the native exporter intact. A null path becomes a null
            // pointer. The buffer is freed as soon as the native call returns.
            sbyte *ptr = (sbyte*)Marshal.StringToHGlobalAnsi(filePath).ToPointer();
            // The third argument is fixed at true for this export. ExportCompareMesh goes through
            // a separate native entry that takes only the mesh and the path.
            bool result = NativeMethods.GLMesh_Export(glMesh, ptr, true);
            // The buffer is freed as soon as GLMesh_Export returns, so the native exporter must
            // not keep the path pointer past that call.
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ExportCompareMesh(string filePath)
        {
            sbyte *ptr = (sbyte*)Marshal.StringToHGlobalAnsi(filePath).ToPointer();
            // Uses the same path conversion and immediate free as ExportMesh, so the same rule
            // applies: the native side may use the pointer only for the length of the call.
            bool result = NativeMethods.GLMesh_ExportCompare(glMesh, ptr);
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int NumFaces()
        {
            // Counts are fetched from the native mesh each time and nothing is cached here.
            // Calling again after a delete or a decimation asks the native side afresh.
            int result = NativeMethods.GLMesh_NumFaces(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int NumVertices()
        {
            // The native result is cast explicitly to int. In an unchecked context, a count beyond
            // int range would wrap rather than throw.
            int result = (int)NativeMethods.GLMesh_NumVertices(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int NumNormals()
        {
            int result = NativeMethods.GLMesh_NumNormals(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same native call as GetMeshColor, so both return the same value.
        /// </summary>
        public unsafe int MeshColor()
        {
            int result = NativeMethods.GLMesh_GetMeshColor(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetMeshSelect([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            // aValue is marshalled as a one-byte bool, following the U1 convention used for every
            // bool parameter and return in both classes.
            NativeMethods.GLMesh_SetMeshSelect(glMesh, aValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteSelectedFaces()
        {
            // The returned bool is whatever the native delete reports. Call NumFaces or
            // NumVertices afterwards to see what is left.
            bool result = NativeMethods.GLMesh_DeleteSelectedFaces(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteSelectedPoints()
        {
            bool result = NativeMethods.GLMesh_DeleteSelectedPoints(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void DoNormalEstimation()
        {
            // Runs on the calling thread and returns only when the native call does. ImportMesh
            // offers its own doNormalEstimation flag, which is applied during import.
            NativeMethods.GLMesh_DoNormalEstimation(glMesh);
            GC.KeepAlive(this);
        }

        public unsafe void Decimate(float aPercent)
        {
            // aPercent is forwarded without a range check, so any float, including zero, negatives
            // or values above 100, reaches the native decimation as given.
            NativeMethods.GLMesh_Decimate(glMesh, aPercent);
        }

        public unsafe void TransformApply()
        {
            NativeMethods.GLMesh_TransformApply(glMesh);
            GC.KeepAlive(this);
        }

        public unsafe void TransformReset()
        {
            NativeMethods.GLMesh_TransformReset(glMesh);
            GC.KeepAlive(this);
        }

        public unsafe void TransformCenterMesh()
        {
            NativeMethods.GLMesh_TransformCenterMesh(glMesh);
        }

        public unsafe void TransformScale(float aScale)
        {
            // aScale is not checked, so zero or negative scales reach the native transform
            // unchanged.
            NativeMethods.GLMesh_TransformScale(glMesh, aScale);
            GC.KeepAlive(this);
        }

        public unsafe void TransformRotate(Axis aAxis, float aValue)
        {
            // The cast keeps the numeric value, so Axis must give its members the same values as
            // eAxis. The same holds for MeshScale, SelectMode and SegmentType against their native
            // counterparts.
            NativeMethods.GLMesh_TransformRotate(glMesh, (eAxis) aAxis, aValue);
        }

        public unsafe void TransformTranslate(Axis aAxis, float aValue)
        {
            // The Axis-to-eAxis cast follows the same value rule as in TransformRotate.
            NativeMethods.GLMesh_TransformTranslate(glMesh, (eAxis) aAxis, aValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPointCloud()
        {
            bool result = NativeMethods.GLMesh_IsPointCloud(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetDisplayPointCloudNormal([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            NativeMethods.GLMesh_SetDisplayPointCloudNormal(glMesh, aValue);
            GC.KeepAlive(this);
        }

        public unsafe int GetMeshColor()
        {
            int result = NativeMethods.GLMesh_GetMeshColor(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetMeshColor(int c)
        {
            // Any int is forwarded unchanged. PLRender.NextMeshColor returns an int of the same
            // type, so its value can be passed here.
            NativeMethods.GLMesh_SetMeshColor(glMesh, c);
        }

        public unsafe void ClearCompareModel()
        {
            NativeMethods.GLMesh_ClearCompareModel(glMesh);
        }

        public unsafe void SetColorMinMax(
            float aInnerMin,
            float aInnerMax,
            float aMin,
            float aMax)
        {
            // The four bounds are passed in the order inner min, inner max, min, max. No ordering
            // among them is checked on the managed side.
            NativeMethods.GLMesh_SetColorMinMax(glMesh, aInnerMin, aInnerMax, aMin, aMax);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Static: the standalone bar is bound to the given window handle, not to any mesh.
        /// </summary>
        public static unsafe void ShowStandaloneProgressBar(IntPtr wnd)
        {
            // wnd.ToPointer() reinterprets the handle bits as HWND__*, so IntPtr.Zero becomes a
            // null window pointer.
            NativeMethods.ShowStandaloneProgressBar((HWND__*)wnd.ToPointer());
        }

        public static void HideStandaloneProgressBar()
        {
            NativeMethods.HideStandaloneProgressBar();
        }

        public static void UpdateStandaloneProgressBar(int pos)
        {
            // pos is forwarded with no range enforced here. Hide and Update take no handle, so
            // they act on whatever bar the Show call set up.
            NativeMethods.UpdateStandaloneProgressBar(pos);
        }

        /// <summary>
        /// The returned pointer stays owned by this wrapper and must not be used after Dispose.
        /// </summary>
        public unsafe GLMesh* GetGLMesh()
        {
            return this.glMesh;
        }

        /// <summary>
        /// This class declares no finalizer, so the native mesh is released only through Dispose();
        /// Dispose(false) releases nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                this.DestroyGLMesh();
        }

        public void Dispose()
        {
            // Dispose(true) performs the release. SuppressFinalize matters only for a derived type
            // that declares a finalizer.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public unsafe void FineAlignment(ref List<GLPoint3> solidPoints)
        {
            // solidPoints is taken by ref but passed to the native call as a plain reference. The
            // native side therefore cannot replace the caller's list variable, only work with the
            // list object itself.
            NativeMethods.GLMesh_FineAlignment(glMesh, solidPoints);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ImportMesh(string documentGuid, string fileName, float meshScale, [MarshalAs(UnmanagedType.U1)] bool center,
            [MarshalAs(UnmanagedType.U1)] bool doFilter, int filterSpacing, [MarshalAs(UnmanagedType.U1)] bool doNormalEstimation)
        {
            sbyte* guid = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            sbyte* file = (sbyte*)Marshal.StringToHGlobalAnsi(fileName).ToPointer();
            // meshScale, center, doFilter, filterSpacing and doNormalEstimation pass through
            // unchanged. A value from PLRender.GetImportMeshScale has the right type for
            // meshScale.
            bool result = NativeMethods.GLMesh_ImportMesh(glMesh, guid, file, meshScale, center, doFilter, filterSpacing, doNormalEstimation);
            // Both buffers are freed only after GLMesh_ImportMesh returns, so the native importer
            // must not keep either pointer beyond the call.
            Marshal.FreeHGlobal((IntPtr)guid);
            Marshal.FreeHGlobal((IntPtr)file);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe string DocumentGUID()
        {
            string guid = NativeMethods.GLMesh_DocumentGUID(glMesh);
            GC.KeepAlive(this);
            return guid;
        }

        public unsafe RenderMode GetRenderMode()
        {
            // RenderMode and ColorMode are passed with no cast, unlike Axis, so no numeric mapping
            // between managed and native enums happens in this class.
            RenderMode mode = NativeMethods.GLMesh_GetRenderMode(glMesh);
            GC.KeepAlive(this);
            return mode;
        }

        public unsafe void SetRenderMode(RenderMode aMode)
        {
            NativeMethods.GLMesh_SetRenderMode(glMesh, aMode);
            GC.KeepAlive(this);
        }

        public unsafe ColorMode GetColorMode()
        {
            ColorMode mode = NativeMethods.GLMesh_GetColorMode(glMesh);
            GC.KeepAlive(this);
            return mode;
        }

        public unsafe void SetColorMode(ColorMode aMode)
        {
            NativeMethods.GLMesh_SetColorMode(glMesh, aMode);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetDisplayPointCloudNormal()
        {
            bool result = NativeMethods.GLMesh_GetDisplayPointCloudNormal(glMesh);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetCompareModel(ref List<GLPoint3> aPoints, ref List<GLFace> aFaces)
        {
            // Both lists follow the FineAlignment pattern: ref on the managed signature, plain
            // reference to the native call. ClearCompareModel is the separate call that drops a
            // compare model.
            NativeMethods.GLMesh_SetCompareModel(glMesh, aPoints, aFaces);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// aNegative gets the most negative deviation (at most 0), aPositive the most positive (at least 0).
        /// </summary>
        public unsafe void GetCompareStats(ref float aNegative, ref float aPositive)
        {
            // The refs are passed through, so the native call writes straight into the caller's
            // variables. Nothing is reset here first, and the caller's values are still there on
            // entry.
            NativeMethods.GLMesh_GetCompareStats(glMesh, ref aNegative, ref aPositive);
            GC.KeepAlive(this);
        }

        public unsafe void TransformPlane(GLPlane aSource, GLPlane aTarget)
        {
            NativeMethods.GLMesh_TransformPlane(glMesh, aSource, aTarget);
            GC.KeepAlive(this);
        }

        public unsafe void TransformAlt([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            NativeMethods.GLMesh_TransformAlt(glMesh, aValue);
            GC.KeepAlive(this);
        }

        public unsafe void TransformMatrix(GLTransform aTransform, [MarshalAs(UnmanagedType.U1)] bool aReplace, [MarshalAs(UnmanagedType.U1)] bool aUnused)
        {
            // aReplace and aUnused are forwarded exactly as given, and neither is read on the
            // managed side.
            NativeMethods.GLMesh_TransformMatrix(glMesh, aTransform, aReplace, aUnused);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ExportRawMesh(ref List<GLPoint3> aPoints, ref List<GLFace> aFaces, string filePath, float aScale)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(filePath).ToPointer();
            // The path buffer and the two list references follow the same rules as ExportMesh and
            // FineAlignment. aScale is forwarded unchecked.
            bool result = NativeMethods.GLMesh_ExportRaw(glMesh, aPoints, aFaces, ptr, aScale);
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
            return result;
        }

        public static unsafe void SaveMeshesToStream(List<PLMesh> meshes, IStream stream)
        {
            // Each PLMesh becomes its raw pointer in list order. A disposed mesh contributes
            // IntPtr.Zero, a null element throws NullReferenceException inside ConvertAll, and a
            // null list throws before any native call.
            NativeMethods.GLMesh_SaveMeshesToStream(meshes.ConvertAll(m => (IntPtr)m.GetGLMesh()).ToArray(), stream);
            // Keeps the list reachable, and through it every PLMesh, until the native save has
            // returned.
            GC.KeepAlive(meshes);
        }

        /// <summary>
        /// Appends the stored meshes, which get documentGuid. Returns 0 on success, non-zero on bad data (then nothing is added).
        /// </summary>
        public static unsafe int LoadMeshesFromStream(string documentGuid, ref List<PLMesh> meshes, IStream stream)
        {
            sbyte* guid = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            // Filled by the native loader with raw GLMesh pointers. It starts empty, so only
            // pointers from this call are wrapped.
            List<IntPtr> created = new List<IntPtr>();
            int result = NativeMethods.GLMesh_LoadMeshesFromStream(guid, stream, created);
            // The guid buffer is needed only during the native call and is freed before any
            // wrapping starts.
            Marshal.FreeHGlobal((IntPtr)guid);
            // Every pointer in created is wrapped whatever result is. Each new PLMesh takes
            // ownership under the 384-byte rule, so the caller must dispose the added meshes. A
            // null meshes list throws here only if created is not empty.
            foreach (IntPtr p in created)
                meshes.Add(new PLMesh((GLMesh*)p));
            return result;
        }
    }

    public partial class PLRender : IDisposable
    {
        /// <summary>
        /// The one handler OnPicking calls. Null means picking events are dropped, and
        /// SetPickingHandler and RemovePickingHandler are the only writers in this class.
        /// </summary>
        private OnPickingCallback pickingCallbackHandler;
        private OnPickingCallback pickingCallback;
        /// <summary>
        /// Native renderer pointer that every instance method forwards. InitGLWindow,
        /// AttachGLWindow and CleanupGL reinterpret it as GLRenderSystem*, and Dispose(true)
        /// releases it through DeleteGLRender.
        /// </summary>
        private unsafe GLRender* glRender;

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Init()
        {
            // Static and passes no render pointer. ShutDown is the matching static call.
            return NativeMethods.GLRender_Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShutDown()
        {
            return NativeMethods.GLRender_ShutDown();
        }

        public static int NextMeshColor()
        {
            // Static, with no render pointer. Each call returns the int the native side gives
            // next, which matches the parameter type of PLMesh.SetMeshColor.
            return NativeMethods.GLRender_NextMeshColor();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddMesh(PLMesh mesh)
        {
            // A null mesh throws NullReferenceException before any native call is made.
            bool result = NativeMethods.GLRender_AddMesh(this.glRender, mesh.GetGLMesh());
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void DeleteAllMeshes()
        {
            // Does not touch any PLMesh wrapper. Wrappers passed to AddMesh still free their own
            // blocks when disposed.
            NativeMethods.GLRender_DeleteAllMeshes(this.glRender);
        }

        public unsafe void SetImportMeshScale(MeshScale meshScale, float customScale)
        {
            // meshScale is cast to eMeshScale by numeric value, under the same rule as the Axis
            // casts. customScale is forwarded whichever MeshScale value is chosen.
            NativeMethods.GLRender_SetImportMeshScale(this.glRender, (eMeshScale) meshScale, customScale);
        }

        public unsafe float GetImportMeshScale()
        {
            float result = NativeMethods.GLRender_GetImportMeshScale(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetSystemMeshScale(MeshScale meshScale)
        {
            NativeMethods.GLRender_SetSystemMeshScale(this.glRender, (eMeshScale) meshScale);
        }

        public unsafe float GetScaleValue(MeshScale meshScale)
        {
            // Converts the managed MeshScale by numeric cast before asking native for its float
            // value. An undefined enum value is passed through as its number.
            float result = NativeMethods.GLRender_GetScaleValue(this.glRender, (eMeshScale) meshScale);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void ResetNextMeshId()
        {
            // Restarts mesh numbering at 0.
            NativeMethods.GLRender_SetNextMeshId(this.glRender, 0);
        }

        public unsafe void SetNextMeshId(int aValue)
        {
            // Any int is accepted, including negatives. ResetNextMeshId is this same call with 0.
            NativeMethods.GLRender_SetNextMeshId(this.glRender, aValue);
        }

        public unsafe int NumMeshes()
        {
            int result = NativeMethods.GLRender_NumMeshes(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void HideMeshes([MarshalAs(UnmanagedType.U1)] bool aHide)
        {
            NativeMethods.GLRender_HideMeshes(this.glRender, aHide);
        }

        public unsafe void SetMeshSelect([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            // Renderer-wide counterpart of PLMesh.SetMeshSelect: it passes the render pointer
            // instead of a single mesh.
            NativeMethods.GLRender_SetMeshSelect(this.glRender, aValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitGLWindow(IntPtr wnd)
        {
            // The render pointer is reinterpreted as a GLRenderSystem pointer. This relies on the
            // native render object being usable as a GLRenderSystem at the same address, and
            // AttachGLWindow and CleanupGL make the same cast.
            bool result = NativeMethods.GLRenderSystem_InitGLWindow((GLRenderSystem *)this.glRender, (HWND__*)wnd.ToPointer());
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AttachGLWindow(IntPtr wnd)
        {
            // Same reinterpretation as InitGLWindow, and IntPtr.Zero turns into a null HWND__*
            // here too.
            bool result = NativeMethods.GLRenderSystem_AttachGLWindow((GLRenderSystem *)this.glRender, (HWND__*)wnd.ToPointer());
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CleanupGL()
        {
            // Dispose calls only DeleteGLRender, so this call is never made for the caller. It has
            // to be invoked explicitly if the native GL cleanup is wanted.
            bool result = NativeMethods.GLRenderSystem_CleanupGL((GLRenderSystem*)this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int Draw()
        {
            // The native int is returned unchanged, and no meaning is applied to it on the managed
            // side.
            int result = NativeMethods.GLRender_Draw(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void ForceGLMeshRenderUpdates()
        {
            NativeMethods.GLRender_ForceGLMeshRenderUpdates(this.glRender);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDisableTextureColor()
        {
            bool result = NativeMethods.GLRender_IsDisableTextureColor(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DisableTextureColor([MarshalAs(UnmanagedType.U1)] bool disable)
        {
            bool result = NativeMethods.GLRender_DisableTextureColor(this.glRender, disable);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetRenderFastMode([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            // MouseMDown and MouseMUp reach this same native setter. Any of the three can
            // therefore change the fast-mode state the others left.
            bool result = NativeMethods.GLRender_SetRenderFastMode(this.glRender, enable);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseWheel(float delta)
        {
            bool result = NativeMethods.GLRender_MouseWheel(this.glRender, delta);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseMove(int x, int y, int button)
        {
            // Coordinates and button go through unchanged. No pairing of down, move and up events
            // is tracked on the managed side.
            bool result = NativeMethods.GLRender_MouseMove(this.glRender, x, y, button);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseMDown(
            int x,
            int y,
            int button,
            [MarshalAs(UnmanagedType.U1)] bool useFastRendering)
        {
            // Fast mode is switched on only when asked. Otherwise nothing reaches the native side
            // and true is returned, and the coordinates and button are not used in either case.
            if (useFastRendering)
            {
                bool result = NativeMethods.GLRender_SetRenderFastMode(this.glRender, true);
                GC.KeepAlive(this);
                return result;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseMUp(int x, int y, int button)
        {
            // Always turns fast mode off, whether or not the matching MouseMDown turned it on.
            bool result = NativeMethods.GLRender_SetRenderFastMode(this.glRender, false);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseUp(int x, int y, int button)
        {
            bool result = NativeMethods.GLRender_MouseUp(this.glRender, x, y, button);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseDown(int x, int y, int button)
        {
            bool result = NativeMethods.GLRender_MouseDown(this.glRender, x, y, button);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ButtonUp(int button)
        {
            bool result = NativeMethods.GLRender_ButtonUp(this.glRender, button);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ButtonDown(int button)
        {
            bool result = NativeMethods.GLRender_ButtonDown(this.glRender, button);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetSelectMode(SelectMode selectMode)
        {
            // SelectMode becomes eSelectMode by numeric value, so the two enums have to agree
            // member for member.
            bool result = NativeMethods.GLRender_SetSelectMode(this.glRender, (eSelectMode) selectMode);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SelectPlanePreview(
            [MarshalAs(UnmanagedType.U1)] bool planePreview)
        {
            bool result = NativeMethods.GLRender_SelectPlanePreview(this.glRender, planePreview);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SelectPlaneOffset(float aOffset)
        {
            // aOffset is forwarded as given. SelectPlaneRotate uses the same Axis cast rule as the
            // mesh transforms.
            NativeMethods.GLRender_SelectPlaneOffset(this.glRender, aOffset);
            GC.KeepAlive(this);
        }

        public unsafe void SelectPlaneRotate(Axis aAxis, float aValue)
        {
            NativeMethods.GLRender_SelectPlaneRotate(this.glRender, (eAxis) aAxis, aValue);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ClearSelect()
        {
            bool result = NativeMethods.GLRender_ClearSelect(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteLast()
        {
            bool result = NativeMethods.GLRender_DeleteLast(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public List<GLSegment> Slice(GLPlane aPlane)
        {
            // Thin alias: SliceSegments does the work, and its list is returned as is.
            return this.SliceSegments(aPlane);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ClipVolume(
            float radius,
            float x,
            float y,
            float z,
            [MarshalAs(UnmanagedType.U1)] bool center)
        {
            bool result = NativeMethods.GLRender_ClipVolume(this.glRender, radius, x, y, z, center);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void ResetClipVolumes()
        {
            NativeMethods.GLRender_ResetClipVolumes(this.glRender);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ClipCube()
        {
            bool result = NativeMethods.GLRender_ClipCube(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void EraseClippedPoints(
            [MarshalAs(UnmanagedType.U1)] bool recenterAfterDeletion)
        {
            NativeMethods.GLRender_EraseClippedPoints(this.glRender, recenterAfterDeletion);
        }

        public unsafe void ShowProgressBar()
        {
            NativeMethods.GLRender_ShowProgressBar(this.glRender);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// No render pointer is passed, so hiding and updating act on a native bar shared by all
        /// instances rather than on this instance's own.
        /// </summary>
        public void HideProgressBar()
        {
            NativeMethods.GLRender_HideProgressBar();
            GC.KeepAlive(this);
        }

        public void UpdateProgressBar(int tick)
        {
            NativeMethods.GLRender_UpdateProgressBar(tick);
            GC.KeepAlive(this);
        }

        public unsafe void AddMemorySegments()
        {
            NativeMethods.GLRender_AddMemorySegments(this.glRender);
        }

        public unsafe void DeleteSegments(SegmentType aSegmentType)
        {
            // SegmentType becomes eSegmentType by numeric cast, so an undefined value reaches
            // native as its raw number.
            NativeMethods.GLRender_DeleteSegments(this.glRender, (eSegmentType) aSegmentType);
            GC.KeepAlive(this);
        }

        public unsafe void ResetClipCube()
        {
            NativeMethods.GLRender_ResetClipCube(this.glRender);
        }

        public unsafe void MoveClipCubeBottomPlane(float dist)
        {
            // dist is forwarded unchecked. The six MoveClipCube plane calls differ only in which
            // native entry they reach, and ResetClipCube is the separate reset.
            NativeMethods.GLRender_MoveClipCubeBottomPlane(this.glRender, dist);
            GC.KeepAlive(this);
        }

        public unsafe void MoveClipCubeTopPlane(float dist)
        {
            NativeMethods.GLRender_MoveClipCubeTopPlane(this.glRender, dist);
            GC.KeepAlive(this);
        }

        public unsafe void MoveClipCubeFrontPlane(float dist)
        {
            NativeMethods.GLRender_MoveClipCubeFrontPlane(this.glRender, dist);
            GC.KeepAlive(this);
        }

        public unsafe void MoveClipCubeBackPlane(float dist)
        {
            NativeMethods.GLRender_MoveClipCubeBackPlane(this.glRender, dist);
            GC.KeepAlive(this);
        }

        public unsafe void MoveClipCubeLeftPlane(float dist)
        {
            NativeMethods.GLRender_MoveClipCubeLeftPlane(this.glRender, dist);
            GC.KeepAlive(this);
        }

        public unsafe void MoveClipCubeRightPlane(float dist)
        {
            NativeMethods.GLRender_MoveClipCubeRightPlane(this.glRender, dist);
            GC.KeepAlive(this);
        }

        public unsafe void BuildPointSearchTree()
        {
            NativeMethods.GLRender_BuildPointSearchTree(this.glRender);
        }

        public unsafe void SetUsePreviousRendering([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            NativeMethods.GLRender_SetUsePreviousRendering(this.glRender, enable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetUsePreviousRendering()
        {
            bool result = NativeMethods.GLRender_GetUsePreviousRendering(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPointCloudLoaded()
        {
            bool result = NativeMethods.GLRender_IsPointCloudLoaded(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void ClearTempRenderPoints()
        {
            NativeMethods.GLRender_ClearTempRenderPoints(this.glRender);
            GC.KeepAlive(this);
        }

        public unsafe void SetSlicePointWidth(float aPointSnap)
        {
            // The width lives only on the native side. GetSlicePointWidth asks native again and
            // nothing is cached here.
            NativeMethods.GLRender_SetSlicePointWidth(this.glRender, aPointSnap);
        }

        public unsafe float GetSlicePointWidth()
        {
            float result = NativeMethods.GLRender_GetSlicePointWidth(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetClipRadius(float aRadius)
        {
            NativeMethods.GLRender_SetClipRadius(this.glRender, aRadius);
        }

        public unsafe float GetClipRadius()
        {
            float result = NativeMethods.GLRender_GetClipRadius(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetSelectedPointSize(float aPointSize)
        {
            NativeMethods.GLRender_SetSelectedPointSize(this.glRender, aPointSize);
        }

        public unsafe float GetSelectedPointSize()
        {
            float result = NativeMethods.GLRender_GetSelectedPointSize(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetLineWidth(float aLineWidth)
        {
            NativeMethods.GLRender_SetLineWidth(this.glRender, aLineWidth);
        }

        public unsafe float GetLineWidth()
        {
            float result = NativeMethods.GLRender_GetLineWidth(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetPointRenderSize(float aPointSize)
        {
            NativeMethods.GLRender_SetPointRenderSize(this.glRender, aPointSize);
        }

        public unsafe float GetPointRenderSize()
        {
            float result = NativeMethods.GLRender_GetPointRenderSize(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Does nothing when no handler is set. Otherwise the handler runs synchronously on the
        /// calling thread with the given index.
        /// </summary>
        public void OnPicking(int i)
        {
            if (this.pickingCallbackHandler == null)
                return;
            this.pickingCallbackHandler(i);
        }

        public void SetPickingHandler(OnPickingCallback cb)
        {
            // Replaces any earlier handler; only one is held at a time.
            this.pickingCallbackHandler = cb;
        }

        public void RemovePickingHandler()
        {
            // After this call OnPicking returns without doing anything until a new handler is set.
            this.pickingCallbackHandler = null;
        }

        /// <summary>
        /// Releases the native renderer only when called through Dispose().
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                this.DeleteGLRender();
        }

        public void Dispose()
        {
            // Dispose(true) runs DeleteGLRender. As with PLMesh, SuppressFinalize only matters for
            // a derived type that declares a finalizer.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
