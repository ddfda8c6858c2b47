using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PL
{
    public partial class PLRender
    {
        public unsafe PLRender()
        {
            // The native side keeps this delegate and calls it on a pick, which reaches OnPicking
            // and so the handler set through SetPickingHandler.
            pickingCallback = new OnPickingCallback(OnPicking);
            glRender = NativeMethods.GLRender_Construct(pickingCallback);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Frees the native render; later calls do nothing.
        /// </summary>
        public unsafe void DeleteGLRender()
        {
            if ((IntPtr)glRender != IntPtr.Zero)
                NativeMethods.GLRender_Destruct(glRender);
            glRender = (GLRender*)0;
            GC.KeepAlive(this);
        }

        public static string Version()
        {
            return NativeMethods.GLRender_Version();
        }

        public unsafe void SetFilterMode(FilterMode aMode)
        {
            NativeMethods.GLRender_SetFilterMode(this.glRender, aMode);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// p0 gets the minimum and p1 the maximum corner over all meshes as placed; false when there is none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool BoundingBox(ref GLSegment aBox)
        {
            bool result = NativeMethods.GLRender_BoundingBox(this.glRender, ref aBox);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ContainsMesh(int documentId, string documentGuid, int meshId)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            bool result = NativeMethods.GLRender_ContainsMesh(this.glRender, documentId, ptr, meshId);
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void DeleteMesh(int documentId, string documentGuid, int meshId)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            NativeMethods.GLRender_DeleteMesh(this.glRender, documentId, ptr, meshId);
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Removes this document's meshes whose id is not in referenced and appends their ids to deleted; true if any went.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteUnreferencedMeshes(int documentId, string documentGuid, List<int> referenced, ref List<int> deleted)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            bool result = NativeMethods.GLRender_DeleteUnreferencedMeshes(this.glRender, documentId, ptr, referenced, deleted);
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void GetAllMeshIDs(int documentId, string documentGuid, List<int> ids)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            NativeMethods.GLRender_GetAllMeshIDs(this.glRender, documentId, ptr, ids);
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Places the mesh for the component instance documentId.
        /// </summary>
        public unsafe void MeshTransform(int documentId, string documentGuid, int meshId, GLTransform aTransform)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            NativeMethods.GLRender_MeshTransform(this.glRender, documentId, ptr, meshId, aTransform);
            Marshal.FreeHGlobal((IntPtr)ptr);
            GC.KeepAlive(this);
        }

        public unsafe void SetPointCloudUseMeshColor([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            NativeMethods.GLRender_SetPointCloudUseMeshColor(this.glRender, aValue);
            GC.KeepAlive(this);
        }
    }
}
