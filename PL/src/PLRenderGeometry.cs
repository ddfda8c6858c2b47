/*
 * Wraps the native render's geometry queries and edits. Each method passes glRender and its
 * arguments on and returns what comes back, whether a bool, a list or values written into ref
 * parameters. Many come in pairs: a setter and getter for preview, clip cube and slice settings,
 * or a 3D and 2D variant where the 2D form also takes a model-to-sketch GLTransform. None of them
 * checks glRender, so after DeleteGLRender every call hands a zero pointer to the native side. The
 * KeepAlive after each call keeps this instance reachable until the call returns, and with it the
 * picking delegate it holds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PL
{
    /// <summary>
    /// PLRender's geometry members: picking results, selection planes, slicing, snap/fit/project,
    /// clipping and alignment. Each forwards to one NativeMethods call on the render pointer.
    /// </summary>
    public partial class PLRender
    {
        /// <summary>
        /// Returns the native result as is, with no cached copy on this side. MarshalAs(U1) on the
        /// return only takes effect when the method is reached through interop; managed callers get
        /// a plain bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPreview()
        {
            bool result = NativeMethods.GLRender_IsPreview(this.glRender);
            // This sits after the native call so the instance cannot be collected while native
            // code still works with glRender. Moving it above the call would drop that guarantee.
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetPreview([MarshalAs(UnmanagedType.U1)] bool aPreview)
        {
            NativeMethods.GLRender_SetPreview(this.glRender, aPreview);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The native bool comes back unchanged. The 2D variant below differs only in also taking
        /// aModelToSketch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SnapPoints3D(ref List<GLPoint3> aPoints)
        {
            bool result = NativeMethods.GLRender_SnapPoints3D(this.glRender, aPoints);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// With r0..r2 set to identity rows, scale 1 and trans zero, aModelToSketch maps each point
        /// to itself. For example, (2,3,4) stays (2,3,4).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SnapPoints2D(GLTransform aModelToSketch, ref List<GLPoint3> aPoints)
        {
            bool result = NativeMethods.GLRender_SnapPoints2D(this.glRender, aModelToSketch, aPoints);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same shape as SnapPoints3D: the list goes to the native call and its bool is returned
        /// untouched.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ProjectPoints3D(ref List<GLPoint3> aPoints)
        {
            bool result = NativeMethods.GLRender_ProjectPoints3D(this.glRender, aPoints);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// aSegment is passed by ref, so any p0 and p1 the native call writes into it are what the
        /// caller sees afterwards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FitSegment2D(GLTransform aModelToSketch, ref GLSegment aSegment)
        {
            bool result = NativeMethods.GLRender_FitSegment2D(this.glRender, aModelToSketch, ref aSegment);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The circle's center and radius go in and come back through the same ref. SnapCircle2D
        /// and FitCircle2D take the same circle plus the sketch transform.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SnapCircle3D(ref GLCircle aCircle)
        {
            bool result = NativeMethods.GLRender_SnapCircle3D(this.glRender, ref aCircle);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SnapCircle2D(GLTransform aModelToSketch, ref GLCircle aCircle)
        {
            bool result = NativeMethods.GLRender_SnapCircle2D(this.glRender, aModelToSketch, ref aCircle);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FitCircle2D(GLTransform aModelToSketch, ref GLCircle aCircle)
        {
            bool result = NativeMethods.GLRender_FitCircle2D(this.glRender, aModelToSketch, ref aCircle);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// GLArc's center, start, end and radius are all read and written through this one ref.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SnapArc3D(ref GLArc aArc)
        {
            bool result = NativeMethods.GLRender_SnapArc3D(this.glRender, ref aArc);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SnapArc2D(GLTransform aModelToSketch, ref GLArc aArc)
        {
            bool result = NativeMethods.GLRender_SnapArc2D(this.glRender, aModelToSketch, ref aArc);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Fills aPlane through ref; how its nine floats are read depends on its format field.
        /// Check the returned bool before using the plane.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PlaneFromPreview(ref GLPlane aPlane)
        {
            bool result = NativeMethods.GLRender_PlaneFromPreview(this.glRender, ref aPlane);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void PlaneToPointNormal(ref GLPlane aPlane)
        {
            NativeMethods.GLRender_PlaneToPointNormal(this.glRender, aPlane);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Queried from the native side on each call; nothing is stored here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsClipped()
        {
            bool result = NativeMethods.GLRender_IsClipped(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Unlike SnapPoints3D, the list reference itself goes by ref, so the caller's variable can
        /// hold a different list afterwards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetPoints(ref List<GLPoint3> aPoints)
        {
            bool result = NativeMethods.GLRender_GetPoints(this.glRender, ref aPoints);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The clip cube is set in three parts: a base line between two points, a point for the
        /// plane height and a point for the cube height. Each GetClipCube method below has the
        /// matching ref form.
        /// </summary>
        public unsafe void SetClipCubeBaseLine(GLPoint3 aP1, GLPoint3 aP2)
        {
            NativeMethods.GLRender_SetClipCubeBaseLine(this.glRender, aP1, aP2);
            GC.KeepAlive(this);
        }

        public unsafe void SetClipCubePlaneHeight(GLPoint3 aPoint)
        {
            NativeMethods.GLRender_SetClipCubePlaneHeight(this.glRender, aPoint);
            GC.KeepAlive(this);
        }

        public unsafe void SetClipCubeCubeHeight(GLPoint3 aPoint)
        {
            NativeMethods.GLRender_SetClipCubeCubeHeight(this.glRender, aPoint);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Both points go by ref, so their current values are passed in as well as read back.
        /// </summary>
        public unsafe void GetClipCubeBaseLine(ref GLPoint3 aP1, ref GLPoint3 aP2)
        {
            NativeMethods.GLRender_GetClipCubeBaseLine(this.glRender, ref aP1, ref aP2);
            GC.KeepAlive(this);
        }

        public unsafe void GetClipCubePlaneHeight(ref GLPoint3 aPoint)
        {
            NativeMethods.GLRender_GetClipCubePlaneHeight(this.glRender, ref aPoint);
            GC.KeepAlive(this);
        }

        public unsafe void GetClipCubeCubeHeight(ref GLPoint3 aPoint)
        {
            NativeMethods.GLRender_GetClipCubeCubeHeight(this.glRender, ref aPoint);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each switch is forwarded on its own; neither method touches the other's setting on this
        /// side.
        /// </summary>
        public unsafe void SetShowClipCubePreview([MarshalAs(UnmanagedType.U1)] bool aShow)
        {
            NativeMethods.GLRender_SetShowClipCubePreview(this.glRender, aShow);
            GC.KeepAlive(this);
        }

        public unsafe void SetShowClipPreview([MarshalAs(UnmanagedType.U1)] bool aShow)
        {
            NativeMethods.GLRender_SetShowClipPreview(this.glRender, aShow);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The plane is given as a normal and a point on it, not as a GLPlane. aPoint is a struct
        /// passed by value and stays unchanged for the caller; the result arrives only in aResult.
        /// </summary>
        public unsafe void ProjectPointToPlane(GLPoint3 aNormal, GLPoint3 aPlanePoint, GLPoint3 aPoint, ref GLPoint3 aResult)
        {
            NativeMethods.GLRender_ProjectPointToPlane(this.glRender, aNormal, aPlanePoint, aPoint, ref aResult);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// AddTempRenderPoints passes a list in, while GetTempRenderPoints below takes the list by
        /// ref.
        /// </summary>
        public unsafe void AddTempRenderPoints(List<GLPoint3> aPoints)
        {
            NativeMethods.GLRender_AddTempRenderPoints(this.glRender, aPoints);
            GC.KeepAlive(this);
        }

        public unsafe void GetTempRenderPoints(ref List<GLPoint3> aPoints)
        {
            NativeMethods.GLRender_GetTempRenderPoints(this.glRender, ref aPoints);
            GC.KeepAlive(this);
        }

        public unsafe void PlaneFromPoints(List<GLPoint3> aPoints, GLPlane aPlane)
        {
            NativeMethods.GLRender_PlaneFromPoints(this.glRender, aPoints, aPlane);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// FindCenterPointOnPlaneAndPoints uses the plane and a point list, FindCenterPointOnPlane
        /// only the plane. Both write the center through ref aCenter.
        /// </summary>
        public unsafe void FindCenterPointOnPlaneAndPoints(GLPlane aPlane, List<GLPoint3> aPoints, ref GLPoint3 aCenter)
        {
            NativeMethods.GLRender_FindCenterPointOnPlaneAndPoints(this.glRender, aPlane, aPoints, ref aCenter);
            GC.KeepAlive(this);
        }

        public unsafe void FindCenterPointOnPlane(GLPlane aPlane, ref GLPoint3 aCenter)
        {
            NativeMethods.GLRender_FindCenterPointOnPlane(this.glRender, aPlane, ref aCenter);
            GC.KeepAlive(this);
        }

        public unsafe void SetSelectPlane(GLPlane aPlane)
        {
            NativeMethods.GLRender_SetSelectPlane(this.glRender, aPlane);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the native bool; the plane is passed the same way as in SetSelectPlane.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PlaneFromSelection(GLPlane aPlane)
        {
            bool result = NativeMethods.GLRender_PlaneFromSelection(this.glRender, aPlane);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsSliceUsePointColor()
        {
            bool result = NativeMethods.GLRender_IsSliceUsePointColor(this.glRender);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetSliceUsePointColor([MarshalAs(UnmanagedType.U1)] bool aValue)
        {
            NativeMethods.GLRender_SetSliceUsePointColor(this.glRender, aValue);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// aDirection is forwarded as a plain int with no range check here.
        /// </summary>
        public unsafe void SetPreviewDirection(int aDirection)
        {
            NativeMethods.GLRender_SetPreviewDirection(this.glRender, aDirection);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// SlicePreview takes one plane and SliceMultiplePreview a list. The linear and rotate
        /// forms take a start plane, a count and a step.
        /// </summary>
        public unsafe void SlicePreview(GLPlane aPlane)
        {
            NativeMethods.GLRender_SlicePreview(this.glRender, aPlane);
            GC.KeepAlive(this);
        }

        public unsafe void SliceMultiplePreview(List<GLPlane> aPlanes)
        {
            NativeMethods.GLRender_SliceMultiplePreview(this.glRender, aPlanes);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// aCount and aDistance are not checked: a count of 0 or below, or a negative distance,
        /// reaches the native side as given. For example, 4 and 2.5 arrive as 4 and 2.5f.
        /// </summary>
        public unsafe void SliceLinearPreview(GLPlane aPlane, int aCount, float aDistance, [MarshalAs(UnmanagedType.U1)] bool aMerge)
        {
            NativeMethods.GLRender_SliceLinearPreview(this.glRender, aPlane, aCount, aDistance, aMerge);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// aDegrees is a float in degrees. aMerge is marshaled as a one-byte bool, the same as in
        /// SliceLinearPreview.
        /// </summary>
        public unsafe void SliceRotatePreview(GLPlane aPlane, int aCount, float aDegrees, GLPoint3 aAxis, [MarshalAs(UnmanagedType.U1)] bool aMerge)
        {
            NativeMethods.GLRender_SliceRotatePreview(this.glRender, aPlane, aCount, aDegrees, aAxis, aMerge);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the list the native call produces as it is; this side neither copies it nor
        /// checks it for null.
        /// </summary>
        public unsafe List<GLPoint3> SlicePoints(GLPlane aPlane)
        {
            List<GLPoint3> result = NativeMethods.GLRender_SlicePoints(this.glRender, aPlane);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same as SlicePoints, but each entry is a GLSegment with endpoints p0 and p1.
        /// </summary>
        public unsafe List<GLSegment> SliceSegments(GLPlane aPlane)
        {
            List<GLSegment> result = NativeMethods.GLRender_SliceSegments(this.glRender, aPlane);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void ClipPlane(GLPlane aPlane)
        {
            NativeMethods.GLRender_ClipPlane(this.glRender, aPlane);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The mesh points come first, then the solid points. The outcome is written into
        /// aTransform, in the scale, rows and trans form of GLTransform.
        /// </summary>
        public unsafe void AlignThreePoints(ref List<GLPoint3> aMeshPoints, ref List<GLPoint3> aSolidPoints, ref GLTransform aTransform)
        {
            NativeMethods.GLRender_AlignThreePoints(this.glRender, aMeshPoints, aSolidPoints, ref aTransform);
            GC.KeepAlive(this);
        }
    }
}
