// Replaces PL's native core (not in this repository): the geometry entry points, each handing
// over to the render's or mesh's data (GeometryRender.cs).
using System.Collections.Generic;

namespace PL
{
    internal static unsafe partial class NativeMethods
    {
        static RenderData R(GLRender* r) => RenderData.Of(r);

        // ---- called by PLMesh.cs ----
        public static bool GLRender_MouseDown(GLRender* r, int x, int y, int button) => R(r).MouseDown(x, y, button);
        public static bool GLRender_MouseMove(GLRender* r, int x, int y, int button) => R(r).MouseMove(x, y, button);
        public static bool GLRender_MouseUp(GLRender* r, int x, int y, int button) => R(r).MouseUp(x, y, button);
        // The stand-in view is fixed (Geometry.cs), so wheel and keys change nothing.
        public static bool GLRender_MouseWheel(GLRender* r, float delta) => false;
        public static bool GLRender_ButtonDown(GLRender* r, int button) => false;
        public static bool GLRender_ButtonUp(GLRender* r, int button) => false;
        public static bool GLRender_SetSelectMode(GLRender* r, eSelectMode mode) { R(r).Mode = (SelectMode)mode; return true; }
        public static bool GLRender_ClearSelect(GLRender* r) => R(r).ClearSelect();
        public static bool GLRender_DeleteLast(GLRender* r) => R(r).DeleteLast();
        // Nothing is drawn, so showing or hiding the selection plane changes nothing.
        public static bool GLRender_SelectPlanePreview(GLRender* r, bool show) => true;
        public static void GLRender_SelectPlaneOffset(GLRender* r, float offset) => R(r).SelectOffset = offset;
        public static void GLRender_SelectPlaneRotate(GLRender* r, eAxis axis, float degrees) => R(r).SelectPlaneRotate(axis, degrees);
        public static bool GLRender_ClipVolume(GLRender* r, float radius, float x, float y, float z, bool center) => R(r).ClipVolume(radius, x, y, z, center);
        public static void GLRender_ResetClipVolumes(GLRender* r) => R(r).ResetClipVolumes();
        public static void GLRender_EraseClippedPoints(GLRender* r, bool recenter) => R(r).EraseClippedPoints(recenter);
        public static bool GLRender_ClipCube(GLRender* r) => R(r).ClipCube();
        public static void GLRender_ResetClipCube(GLRender* r) => R(r).ResetClipCube();
        public static void GLRender_MoveClipCubeBottomPlane(GLRender* r, float d) => R(r).CubeMove[0] += d;
        public static void GLRender_MoveClipCubeTopPlane(GLRender* r, float d) => R(r).CubeMove[1] += d;
        public static void GLRender_MoveClipCubeFrontPlane(GLRender* r, float d) => R(r).CubeMove[2] += d;
        public static void GLRender_MoveClipCubeBackPlane(GLRender* r, float d) => R(r).CubeMove[3] += d;
        public static void GLRender_MoveClipCubeLeftPlane(GLRender* r, float d) => R(r).CubeMove[4] += d;
        public static void GLRender_MoveClipCubeRightPlane(GLRender* r, float d) => R(r).CubeMove[5] += d;
        // Searches run straight over the (small) meshes, so there is no tree to build.
        public static void GLRender_BuildPointSearchTree(GLRender* r) { }
        public static void GLRender_ClearTempRenderPoints(GLRender* r) => R(r).ClearTempRenderPoints();
        public static void GLRender_AddMemorySegments(GLRender* r) => R(r).AddMemorySegments();
        public static void GLRender_DeleteSegments(GLRender* r, eSegmentType type) => R(r).DeleteSegments(type);
        public static void GLRender_SetClipRadius(GLRender* r, float radius) => R(r).ClipRadius = radius;
        public static float GLRender_GetClipRadius(GLRender* r) => R(r).ClipRadius;
        public static void GLRender_SetSlicePointWidth(GLRender* r, float width) => R(r).SlicePointWidth = width;
        public static float GLRender_GetSlicePointWidth(GLRender* r) => R(r).SlicePointWidth;

        // ---- called by PLRenderGeometry.cs ----
        public static bool GLRender_IsPreview(GLRender* r) => R(r).Preview;
        public static void GLRender_SetPreview(GLRender* r, bool preview) => R(r).Preview = preview;
        public static bool GLRender_SnapPoints3D(GLRender* r, List<GLPoint3> points) => R(r).SnapPoints3D(points);
        public static bool GLRender_SnapPoints2D(GLRender* r, GLTransform t, List<GLPoint3> points) => R(r).SnapPoints2D(t, points);
        public static bool GLRender_ProjectPoints3D(GLRender* r, List<GLPoint3> points) => R(r).ProjectPoints3D(points);
        public static bool GLRender_FitSegment2D(GLRender* r, GLTransform t, ref GLSegment seg) => R(r).FitSegment2D(t, ref seg);
        public static bool GLRender_SnapCircle3D(GLRender* r, ref GLCircle c) => R(r).FitCircle(null, ref c);
        public static bool GLRender_SnapCircle2D(GLRender* r, GLTransform t, ref GLCircle c) => R(r).FitCircle(t, ref c);
        public static bool GLRender_FitCircle2D(GLRender* r, GLTransform t, ref GLCircle c) => R(r).FitCircle(t, ref c);
        public static bool GLRender_SnapArc3D(GLRender* r, ref GLArc a) => R(r).FitArc(null, ref a);
        public static bool GLRender_SnapArc2D(GLRender* r, GLTransform t, ref GLArc a) => R(r).FitArc(t, ref a);
        public static bool GLRender_PlaneFromPreview(GLRender* r, ref GLPlane plane) => R(r).PlaneFromPreview(ref plane);
        public static void GLRender_PlaneToPointNormal(GLRender* r, GLPlane plane) => R(r).PlaneToPointNormal(plane);
        public static bool GLRender_IsClipped(GLRender* r) => R(r).IsClipped();
        public static bool GLRender_GetPoints(GLRender* r, ref List<GLPoint3> points)
        {
            points = new List<GLPoint3>(R(r).Picks);
            return points.Count > 0;
        }
        public static void GLRender_SetClipCubeBaseLine(GLRender* r, GLPoint3 p1, GLPoint3 p2) { R(r).CubeP1 = p1; R(r).CubeP2 = p2; }
        public static void GLRender_SetClipCubePlaneHeight(GLRender* r, GLPoint3 p) => R(r).CubeLength = p;
        public static void GLRender_SetClipCubeCubeHeight(GLRender* r, GLPoint3 p) => R(r).CubeDepth = p;
        public static void GLRender_GetClipCubeBaseLine(GLRender* r, ref GLPoint3 p1, ref GLPoint3 p2) { p1 = R(r).CubeP1; p2 = R(r).CubeP2; }
        public static void GLRender_GetClipCubePlaneHeight(GLRender* r, ref GLPoint3 p) => p = R(r).CubeLength;
        public static void GLRender_GetClipCubeCubeHeight(GLRender* r, ref GLPoint3 p) => p = R(r).CubeDepth;
        // Display only (nothing is drawn): the clip previews are not kept.
        public static void GLRender_SetShowClipCubePreview(GLRender* r, bool show) { }
        public static void GLRender_SetShowClipPreview(GLRender* r, bool show) { }
        public static void GLRender_ProjectPointToPlane(GLRender* r, GLPoint3 normal, GLPoint3 planePoint, GLPoint3 point, ref GLPoint3 result)
            => result = RenderData.ProjectPointToPlane(normal, planePoint, point);
        public static void GLRender_AddTempRenderPoints(GLRender* r, List<GLPoint3> points) => R(r).TempPoints.AddRange(points);
        public static void GLRender_GetTempRenderPoints(GLRender* r, ref List<GLPoint3> points) => points = new List<GLPoint3>(R(r).TempPoints);
        public static void GLRender_PlaneFromPoints(GLRender* r, List<GLPoint3> points, GLPlane plane) => RenderData.PlaneFromPoints(points, plane);
        public static void GLRender_FindCenterPointOnPlaneAndPoints(GLRender* r, GLPlane plane, List<GLPoint3> points, ref GLPoint3 center)
            => center = RenderData.CenterOnPlaneAndPoints(plane, points);
        public static void GLRender_FindCenterPointOnPlane(GLRender* r, GLPlane plane, ref GLPoint3 center) => center = R(r).CenterOnPlane(plane);
        public static void GLRender_SetSelectPlane(GLRender* r, GLPlane plane) => R(r).SelectPlane = Geo.FromGL(plane);
        public static bool GLRender_PlaneFromSelection(GLRender* r, GLPlane plane) => R(r).PlaneFromSelection(plane);
        public static bool GLRender_IsSliceUsePointColor(GLRender* r) => R(r).SliceUsePointColor;
        public static void GLRender_SetSliceUsePointColor(GLRender* r, bool value) => R(r).SliceUsePointColor = value;
        // Display only (nothing is drawn): the preview direction is not kept.
        public static void GLRender_SetPreviewDirection(GLRender* r, int direction) { }
        public static void GLRender_SlicePreview(GLRender* r, GLPlane plane) => R(r).SetPreviewPlanes(new[] { Geo.FromGL(plane) }, false);
        public static void GLRender_SliceMultiplePreview(GLRender* r, List<GLPlane> planes) => R(r).SetPreviewPlanes(planes.ConvertAll(Geo.FromGL), false);
        public static void GLRender_SliceLinearPreview(GLRender* r, GLPlane plane, int count, float distance, bool merge) => R(r).SliceLinear(plane, count, distance, merge);
        public static void GLRender_SliceRotatePreview(GLRender* r, GLPlane plane, int count, float degrees, GLPoint3 axis, bool merge) => R(r).SliceRotate(plane, count, degrees, axis, merge);
        public static List<GLPoint3> GLRender_SlicePoints(GLRender* r, GLPlane plane) => R(r).SlicePoints(plane);
        public static List<GLSegment> GLRender_SliceSegments(GLRender* r, GLPlane plane) => R(r).SliceSegments(plane);
        // Display only (nothing is drawn): the clip plane that follows the dragged slice arrow is not kept.
        public static void GLRender_ClipPlane(GLRender* r, GLPlane plane) { }
        public static void GLRender_AlignThreePoints(GLRender* r, List<GLPoint3> meshPoints, List<GLPoint3> solidPoints, ref GLTransform t)
            => t = RenderData.AlignThreePoints(meshPoints, solidPoints);

        // ---- called by PLMesh.FineAlignment ----
        public static void GLMesh_FineAlignment(GLMesh* m, List<GLPoint3> solidPoints) => RenderData.FineAlignment(MeshData.Of(m), solidPoints);
    }
}
