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
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Frees the native render; later calls do nothing.
        /// </summary>
        public unsafe void DeleteGLRender()
        {
            if ((IntPtr)glRender != IntPtr.Zero)
                NativeMethods.GLRender_Destruct(glRender);
            glRender = (GLRender*)0;
            GC.KeepAlive((object)this);
        }

        public static string Version()
        {
            return NativeMethods.GLRender_Version();
        }

        public unsafe void SetFilterMode(FilterMode aMode)
        {
            NativeMethods.GLRender_SetFilterMode(this.glRender, aMode);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// p0 gets the minimum and p1 the maximum corner over all meshes as placed; false when there is none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool BoundingBox(ref GLSegment aBox)
        {
            int num1 = NativeMethods.GLRender_BoundingBox(this.glRender, ref aBox) ? 1 : 0;
            GC.KeepAlive((object)this);
            return num1 != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ContainsMesh(int documentId, string documentGuid, int meshId)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            int num1 = NativeMethods.GLRender_ContainsMesh(this.glRender, documentId, ptr, meshId) ? 1 : 0;
            Marshal.FreeHGlobal((IntPtr)(void*)ptr);
            GC.KeepAlive((object)this);
            return num1 != 0;
        }

        public unsafe void DeleteMesh(int documentId, string documentGuid, int meshId)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            NativeMethods.GLRender_DeleteMesh(this.glRender, documentId, ptr, meshId);
            Marshal.FreeHGlobal((IntPtr)(void*)ptr);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Removes this document's meshes whose id is not in referenced and appends their ids to deleted; true if any went.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteUnreferencedMeshes(int documentId, string documentGuid, List<int> referenced, ref List<int> deleted)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            int num1 = NativeMethods.GLRender_DeleteUnreferencedMeshes(this.glRender, documentId, ptr, referenced, deleted) ? 1 : 0;
            Marshal.FreeHGlobal((IntPtr)(void*)ptr);
            GC.KeepAlive((object)this);
            return num1 != 0;
        }

        public unsafe void GetAllMeshIDs(int documentId, string documentGuid, List<int> ids)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            NativeMethods.GLRender_GetAllMeshIDs(this.glRender, documentId, ptr, ids);
            Marshal.FreeHGlobal((IntPtr)(void*)ptr);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Places the mesh for the component instance documentId.
        /// </summary>
        public unsafe void MeshTransform(int documentId, string documentGuid, int meshId, GLTransform aTransform)
        {
            sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(documentGuid).ToPointer();
            NativeMethods.GLRender_MeshTransform(this.glRender, documentId, ptr, meshId, aTransform);
            Marshal.FreeHGlobal((IntPtr)(void*)ptr);
            GC.KeepAlive((object)this);
        }

        public unsafe void SetPointCloudUseMeshColor([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            NativeMethods.GLRender_SetPointCloudUseMeshColor(this.glRender, aValue);
            GC.KeepAlive((object)this);
        }
    }
}
