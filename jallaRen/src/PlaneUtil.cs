/*
 * Resolves planes in the active SolidWorks document from the current selection, from the sketch
 * being edited, or from a plane feature's name, and converts them into GLPlane values through
 * MathUtil. It also finds a selected axis or planar face, and creates a fixed reference plane from
 * a three-point GLPlane. Almost every method reads mSwApp.ActiveDoc, so mSwApp must be assigned
 * before any call; GetSelectedAxis goes through SwAddin.I.SwApp instead. GetGLPlane and
 * GetGLPlanes look at the selection first and use the active sketch only when the selection yields
 * no plane.
 */
using PL;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorksTools;
using System.Collections.Generic;

namespace jallaRen
{
    class PlaneUtil
    {
        /// <summary>
        /// Shared application handle used by every method except GetSelectedAxis; it stays null
        /// until assigned, and those methods dereference it without checking.
        /// </summary>
        static public ISldWorks mSwApp;

        /// <summary>
        /// Walks features from FirstFeature through GetNextFeature and returns the first RefPlane
        /// feature whose Name equals aName by exact, case-sensitive comparison; returns null when
        /// the walk ends with no match.
        /// </summary>
        static RefPlane GetPlaneByName(string aName)
        {
            ModelDoc2 doc = (ModelDoc2)mSwApp.ActiveDoc;
            Feature feature = doc.FirstFeature();
            RefPlane refPlane = null;
            while (feature != null)
            {
                if (feature.GetTypeName2() == "RefPlane")
                {
                    // The specific plane is fetched for every plane feature, but it is returned
                    // only when the name matches.
                    refPlane = feature.GetSpecificFeature2();
                    if (feature.Name == aName)
                    {
                        return refPlane;
                    }
                }
                feature = feature.GetNextFeature();
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the first selected datum plane in selection order, or an empty
        /// string when none is selected; selected sketches and faces are not considered here.
        /// </summary>
        public static string GetSelectedPlaneName()
        {
            List<RefPlane> refPlanes = new List<RefPlane>();
            List<string> names = new List<string>();
            if(!GetSelectedPlanes(ref refPlanes, ref names))
            {
                return "";
            }
            return names[0];
        }

        /// <summary>
        /// Uses the first plane GetSelectedPlanes produces from the selection; if there is none, it
        /// tries the active sketch, and the result stays null when that also fails.
        /// </summary>
        public static GLPlane GetGLPlane()
        {
            GLPlane glPlane = null;
            if(!GetSelectedPlane(out glPlane))
            {
                ModelDoc2 doc = (ModelDoc2)mSwApp.ActiveDoc;
                PlaneFromSketch(doc.SketchManager.ActiveSketch, out glPlane);
            }
            return glPlane;
        }
        /// <summary>
        /// Returns every plane the selection yields; the sketch fallback adds at most one entry,
        /// and an empty list means neither source produced a plane.
        /// </summary>
        public static List<GLPlane> GetGLPlanes()
        {
            List<GLPlane> glPlanes = new List<GLPlane>();
            GLPlane glPlane = null;
            if (!GetSelectedPlanes(ref glPlanes))
            {
                ModelDoc2 doc = (ModelDoc2)mSwApp.ActiveDoc;
                if (PlaneFromSketch(doc.SketchManager.ActiveSketch, out glPlane))
                    glPlanes.Add(glPlane);
            }
            return glPlanes;
        }

        /// <summary>
        /// Accepts only a 2D sketch, reads the entity it is drawn on, and converts a reference
        /// plane or a face with at least one tessellation triangle; every other case returns false
        /// with aGlPlane left null.
        /// </summary>
        public static bool PlaneFromSketch(Sketch sketch, out GLPlane aGlPlane)
        {
            aGlPlane = null;
            if (sketch == null || sketch.Is3D())
                return false;
            int returnType = 0;
            // GetReferenceEntity writes the kind of entity into returnType, which selects the
            // conversion below.
            object referenceEntity = sketch.GetReferenceEntity(ref returnType);
            if (referenceEntity == null)
                return false;

            if (returnType == (int)swReferenceEntityType_e.swReferenceEntity_Plane)
            {
                Feature feature = referenceEntity as Feature;
                RefPlane plane = feature.GetSpecificFeature2();
                aGlPlane = new GLPlane();
                MathUtil.RefPlaneToGlPlane(plane, ref aGlPlane);
                return true;
            }
            if (returnType == (int)swReferenceEntityType_e.swReferenceEntity_Face)
            {
                Face face = referenceEntity as Face;
                // A face with no tessellation triangles is not converted, so control falls through
                // to return false.
                if (face.GetTessTriangleCount() >= 1)
                {
                    aGlPlane = new GLPlane();
                    MathUtil.FaceToGlPlane(face, ref aGlPlane);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first list entry comes from the lowest selection index that produced a plane; for a
        /// selection of a face, then a sketch on a plane, then a datum plane, the face is skipped
        /// and the sketch's plane is returned.
        /// </summary>
        static bool GetSelectedPlane(out GLPlane aGlPlane)
        {
            List<GLPlane> planes = new List<GLPlane>();
            bool ret = GetSelectedPlanes(ref planes);
            if(ret)
            {
                aGlPlane = planes[0];
                return ret;
            }
            aGlPlane = null;
            return ret;
        }

        /// <summary>
        /// Returns the first selected item whose type is an axis, together with its RefAxis; both
        /// outputs stay null when nothing matches.
        /// </summary>
        public static bool GetSelectedAxis(out Feature aFeature, out RefAxis aRefAxis)
        {
            ModelDoc2 doc = (ModelDoc2)SwAddin.I.SwApp.ActiveDoc;
            SelectionMgr sel = (SelectionMgr)doc.SelectionManager;
            aFeature = null;
            aRefAxis = null;

            int selectedCount = sel.GetSelectedObjectCount2(-1);
            if (selectedCount == 0)
            {
                return false;
            }
            for (int cnt = 0; cnt < selectedCount; cnt++)
            {
                // Selection indices start at 1, so loop counter 0 maps to index 1.
                if (sel.GetSelectedObjectType3(1 + cnt, -1) == (int)swSelectType_e.swSelAXES)
                {
                    aFeature = (Feature)sel.GetSelectedObject6(1 + cnt, -1);
                    aRefAxis = (RefAxis)aFeature.GetSpecificFeature2();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it and reports success whenever the list
        /// is non-empty after the scan; the callers shown pass an empty list. Only datum planes and
        /// sketches are converted; every other selected type is skipped.
        /// </summary>
        static bool GetSelectedPlanes(ref List<GLPlane> aPlanes)
        {
            GLPlane glPlane = null;
            ModelDoc2 doc = (ModelDoc2)mSwApp.ActiveDoc;
            SelectionMgr sel = (SelectionMgr)doc.SelectionManager;
            int selectedCount = sel.GetSelectedObjectCount2(-1);
            if (selectedCount == 0)
            {
                return false;
            }
            for (int cnt = 0; cnt < selectedCount; cnt++)
            {
                swSelectType_e type = (swSelectType_e)sel.GetSelectedObjectType3(1 + cnt, -1);
                switch (type)
                {
                    case swSelectType_e.swSelDATUMPLANES:
                        Feature feature = (Feature)sel.GetSelectedObject6(1 + cnt, -1);
                        RefPlane plane = (RefPlane)feature.GetSpecificFeature2();
                        glPlane = new GLPlane();
                        MathUtil.RefPlaneToGlPlane(plane, ref glPlane);
                        aPlanes.Add(glPlane);
                        break;
                    case swSelectType_e.swSelSKETCHES:
                        feature = (Feature)sel.GetSelectedObject6(1 + cnt, -1);
                        Sketch sketch = (Sketch)feature.GetSpecificFeature2();
                        // A selected sketch that is 3D or sits on an entity that is neither a
                        // plane nor a usable face adds nothing.
                        if (PlaneFromSketch(sketch, out glPlane))
                            aPlanes.Add(glPlane);
                        break;
                    default:
                        break;
                }
            }
            if(aPlanes.Count > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Fills two parallel lists, so names[i] is the feature name of aPlanes[i]; only datum
        /// planes are collected.
        /// </summary>
        static bool GetSelectedPlanes(ref List<RefPlane> aPlanes, ref List<string> names)
        {
            RefPlane refPlane = null;
            ModelDoc2 doc = (ModelDoc2)mSwApp.ActiveDoc;
            SelectionMgr sel = (SelectionMgr)doc.SelectionManager;
            int selectedCount = sel.GetSelectedObjectCount2(-1);
            if (selectedCount == 0)
            {
                return false;
            }
            for (int cnt = 0; cnt < selectedCount; cnt++)
            {
                if (sel.GetSelectedObjectType3(1 + cnt, -1) == (int)swSelectType_e.swSelDATUMPLANES)
                {
                    Feature feature = (Feature)sel.GetSelectedObject6(1 + cnt, -1);
                    refPlane = (RefPlane)feature.GetSpecificFeature2();
                    aPlanes.Add(refPlane);
                    names.Add(feature.Name);
                }
            }
            if (aPlanes.Count > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Returns the plane of the first selected face that has at least one tessellation
        /// triangle; faces without any are skipped and the scan continues, and null means no face
        /// qualified.
        /// </summary>
        public static GLPlane GetSelectedFacePlane()
        {
            ModelDoc2 doc = (ModelDoc2)mSwApp.ActiveDoc;
            SelectionMgr sel = (SelectionMgr)doc.SelectionManager;
            int selectedCount = sel.GetSelectedObjectCount2(-1);
            if (selectedCount == 0)
            {
                return null;
            }
            for (int cnt = 0; cnt < selectedCount; cnt++)
            {
                if (sel.GetSelectedObjectType3(1 + cnt, -1) == (int)swSelectType_e.swSelFACES)
                {
                    Face face = (Face)sel.GetSelectedObject6(1 + cnt, -1);
                    if (face.GetTessTriangleCount() >= 1)
                    {
                        GLPlane glPlane = new GLPlane();
                        MathUtil.FaceToGlPlane(face, ref glPlane);
                        return glPlane;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks the plane up by feature name and converts it; returns null when no plane feature
        /// has that name.
        /// </summary>
        static public GLPlane GetGLPlane(string aName)
        {
            RefPlane plane = GetPlaneByName(aName);
            if (plane != null)
            {
                GLPlane glPlane = new GLPlane();
                MathUtil.RefPlaneToGlPlane(plane, ref glPlane);
                return glPlane;
            }
            return null;
        }

        static public RefPlane RefPlaneFromGLPlane(GLPlane glPlane)
        {
            RefPlane refPlane = null;
            ModelDoc2 doc = (ModelDoc2)mSwApp.ActiveDoc;
            // Only the ThreePoints format carries the three points needed for a fixed plane; any
            // other format or null returns null without touching the model.
            if (glPlane != null && glPlane.format == PlaneFormat.ThreePoints)
            {
                double[] p1 = new double[3];
                double[] p2 = new double[3];
                double[] p3 = new double[3];
                p1[0] = glPlane.x0;
                p1[1] = glPlane.y0;
                p1[2] = glPlane.z0;
                p2[0] = glPlane.x1;
                p2[1] = glPlane.y1;
                p2[2] = glPlane.z1;
                p3[0] = glPlane.x2;
                p3[1] = glPlane.y2;
                p3[2] = glPlane.z2;
                // The points are taken in the order (x0,y0,z0), (x1,y1,z1), (x2,y2,z2); whatever
                // CreatePlaneFixed2 returns, including null, is passed back to the caller.
                refPlane = doc.CreatePlaneFixed2(p1, p2, p3, false);
                doc.UnBlankRefGeom();
            }
            return refPlane;
        }

    }
}
