using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace PL
{
    public partial class PLMesh
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ImportMesh(string documentGuid, string fileName, float meshScale, [MarshalAs(UnmanagedType.U1)] bool center,
            [MarshalAs(UnmanagedType.U1)] bool doFilter, int filterSpacing, [MarshalAs(UnmanagedType.U1)] bool doNormalEstimation)
        {
            sbyte* guid = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            sbyte* file = (sbyte*)Marshal.StringToHGlobalAnsi(fileName).ToPointer();
            int num1 = NativeMethods.GLMesh_ImportMesh(glMesh, guid, file, meshScale, center, doFilter, filterSpacing, doNormalEstimation) ? 1 : 0;
            Marshal.FreeHGlobal((IntPtr)(void*)guid);
            Marshal.FreeHGlobal((IntPtr)(void*)file);
            GC.KeepAlive((object)this);
            return num1 != 0;
        }

        public unsafe string DocumentGUID()
        {
            string guid = NativeMethods.GLMesh_DocumentGUID(glMesh);
            GC.KeepAlive((object)this);
            return guid;
        }

        public unsafe RenderMode GetRenderMode()
        {
            RenderMode mode = NativeMethods.GLMesh_GetRenderMode(glMesh);
            GC.KeepAlive((object)this);
            return mode;
        }

        public unsafe void SetRenderMode(RenderMode aMode)
        {
            NativeMethods.GLMesh_SetRenderMode(glMesh, aMode);
            GC.KeepAlive((object)this);
        }

        public unsafe ColorMode GetColorMode()
        {
            ColorMode mode = NativeMethods.GLMesh_GetColorMode(glMesh);
            GC.KeepAlive((object)this);
            return mode;
        }

        public unsafe void SetColorMode(ColorMode aMode)
        {
            NativeMethods.GLMesh_SetColorMode(glMesh, aMode);
            GC.KeepAlive((object)this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetDisplayPointCloudNormal()
        {
            int num1 = NativeMethods.GLMesh_GetDisplayPointCloudNormal(glMesh) ? 1 : 0;
            GC.KeepAlive((object)this);
            return num1 != 0;
        }

        public unsafe void SetCompareModel(ref List<GLPoint3> aPoints, ref List<GLFace> aFaces)
        {
            NativeMethods.GLMesh_SetCompareModel(glMesh, aPoints, aFaces);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// aNegative gets the most negative deviation (at most 0), aPositive the most positive (at least 0).
        /// </summary>
        public unsafe void GetCompareStats(ref float aNegative, ref float aPositive)
        {
            NativeMethods.GLMesh_GetCompareStats(glMesh, ref aNegative, ref aPositive);
            GC.KeepAlive((object)this);
        }

        public unsafe void TransformPlane(GLPlane aSource, GLPlane aTarget)
        {
            NativeMethods.GLMesh_TransformPlane(glMesh, aSource, aTarget);
            GC.KeepAlive((object)this);
        }

        public unsafe void TransformAlt([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            NativeMethods.GLMesh_TransformAlt(glMesh, aValue);
            GC.KeepAlive((object)this);
        }

        public unsafe void TransformMatrix(GLTransform aTransform, [MarshalAs(UnmanagedType.U1)] bool aReplace, [MarshalAs(UnmanagedType.U1)] bool aUnused)
        {
            NativeMethods.GLMesh_TransformMatrix(glMesh, aTransform, aReplace, aUnused);
            GC.KeepAlive((object)this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ExportRawMesh(ref List<GLPoint3> aPoints, ref List<GLFace> aFaces, string filePath, float aScale)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(filePath).ToPointer();
            int num1 = NativeMethods.GLMesh_ExportRaw(glMesh, aPoints, aFaces, ptr, aScale) ? 1 : 0;
            Marshal.FreeHGlobal((IntPtr)(void*)ptr);
            GC.KeepAlive((object)this);
            return num1 != 0;
        }

        public static unsafe void SaveMeshesToStream(List<PLMesh> meshes, IStream stream)
        {
            NativeMethods.GLMesh_SaveMeshesToStream(meshes.ConvertAll(m => (IntPtr)m.GetGLMesh()).ToArray(), stream);
            GC.KeepAlive((object)meshes);
        }

        /// <summary>
        /// Appends the stored meshes, which get documentGuid. Returns 0 on success, non-zero on bad data (then nothing is added).
        /// </summary>
        public static unsafe int LoadMeshesFromStream(string documentGuid, ref List<PLMesh> meshes, IStream stream)
        {
            sbyte* guid = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            List<IntPtr> created = new List<IntPtr>();
            int num = NativeMethods.GLMesh_LoadMeshesFromStream(guid, stream, created);
            Marshal.FreeHGlobal((IntPtr)(void*)guid);
            if (meshes == null)
                meshes = new List<PLMesh>();
            foreach (IntPtr p in created)
                meshes.Add(new PLMesh((GLMesh*)p));
            return num;
        }
    }
}
