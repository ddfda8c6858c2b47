/*
 * Converts geometry between SolidWorks math objects and the GL point, transform and plane types
 * from PL. Every point transform goes through MPFromReal, which builds a MathPoint using the
 * static mSwApp, so that field must be set before any such call. The point is then multiplied by a
 * MathTransform and its x, y, z are read back from ArrayData. Plane converters fill a
 * caller-supplied GLPlane passed by ref and tag it either Origin_Normal (origin, normal and size
 * values) or ThreePoints (three positions).
 */
using System;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using PL;

namespace jallaRen
{
    class MathUtil
    {
        /// <summary>
        /// Must be assigned before any method that creates a MathPoint, because MPFromReal
        /// dereferences it on every call.
        /// </summary>
        public static ISldWorks mSwApp;

        /// <summary>
        /// Wraps the raw coordinates in a MathPoint and returns the result of applying the
        /// transform to it.
        /// </summary>
        public static MathPoint MTMultiply(MathTransform transform, double x, double y, double z)
        {
            return MPFromReal(x, y, z).MultiplyTransform(transform);
        }

        public static MathPoint MPFromGLPoint(GLPoint3 point3)
        {
            return MPFromReal(point3.x, point3.y, point3.z);
        }

        public static MathPoint MPFromReal(double x, double y, double z)
        {
            // The MathUtility is fetched from the application on each call rather than cached.
            MathUtility mathUtility = (MathUtility)mSwApp.GetMathUtility();
            double[] coordArray = { x, y, z };
            return (MathPoint)mathUtility.CreatePoint(coordArray);
        }

        /// <summary>
        /// Writes the transformed coordinates back into the ref arguments and also returns the
        /// point. For example, with a pure translation of (1, 0, 0), x = 2 becomes 3.
        /// </summary>
        public static MathPoint MTMultiply(MathTransform transform, ref double x, ref double y, ref double z)
        {
            MathPoint point = MTMultiply(transform, x, y, z);
            x = ((double[])point.ArrayData)[0];
            y = ((double[])point.ArrayData)[1];
            z = ((double[])point.ArrayData)[2];
            return point;
        }

        /// <summary>
        /// The float arguments widen to double for the by-value overload, and the results are
        /// narrowed back to float, so precision beyond float is dropped.
        /// </summary>
        public static MathPoint MTMultiply(MathTransform transform, ref float x, ref float y, ref float z)
        {
            MathPoint point = MTMultiply(transform, x, y, z);
            x = (float)((double[])point.ArrayData)[0];
            y = (float)((double[])point.ArrayData)[1];
            z = (float)((double[])point.ArrayData)[2];
            return point;
        }

        /// <summary>
        /// Reads the sketch point's X, Y, Z and returns a new GLPoint3. The sketch point itself is
        /// not changed.
        /// </summary>
        public static GLPoint3 MTMultiply(MathTransform transform, SketchPoint sketchPoint)
        {
            MathPoint point = MTMultiply(transform, sketchPoint.X, sketchPoint.Y, sketchPoint.Z);
            return new GLPoint3(((double[])point.ArrayData)[0], ((double[])point.ArrayData)[1], ((double[])point.ArrayData)[2]);
        }

        /// <summary>
        /// Unlike the overload above, this modifies outPoint in place through SetCoords.
        /// </summary>
        public static void MTMultiply(MathTransform transform, GLPoint3 inPoint, SketchPoint outPoint)
        {
            MathPoint point = MTMultiply(transform, inPoint.x, inPoint.y, inPoint.z);
            outPoint.SetCoords(((double[])point.ArrayData)[0], ((double[])point.ArrayData)[1], ((double[])point.ArrayData)[2]);
        }

        public static GLPoint3 MTMultiply(MathTransform transform, GLPoint3 inPoint)
        {
            MathPoint point = MTMultiply(transform, inPoint.x, inPoint.y, inPoint.z);
            return new GLPoint3(((double[])point.ArrayData)[0], ((double[])point.ArrayData)[1], ((double[])point.ArrayData)[2]);
        }

        /// <summary>
        /// Reads ArrayData as: indices 0 to 8 for the three rotation rows, 9 to 11 for the
        /// translation, and 12 for the scale. The array must therefore hold at least 13 values.
        /// Scale is narrowed to float.
        /// </summary>
        public static GLTransform GLTransformFromMT(MathTransform aTransform)
        {
            GLTransform glTransform = new GLTransform();
            glTransform.r0.Set(((double[])aTransform.ArrayData)[0], ((double[])aTransform.ArrayData)[1], ((double[])aTransform.ArrayData)[2]);
            glTransform.r1.Set(((double[])aTransform.ArrayData)[3], ((double[])aTransform.ArrayData)[4], ((double[])aTransform.ArrayData)[5]);
            glTransform.r2.Set(((double[])aTransform.ArrayData)[6], ((double[])aTransform.ArrayData)[7], ((double[])aTransform.ArrayData)[8]);
            glTransform.trans.Set(((double[])aTransform.ArrayData)[9], ((double[])aTransform.ArrayData)[10], ((double[])aTransform.ArrayData)[11]);
            glTransform.scale = (float)((double[])aTransform.ArrayData)[12];
            return glTransform;
        }


        public static GLPoint3 GLPointFromMathPoint(MathPoint aPoint)
        {
            double x = ((double[])aPoint.ArrayData)[0];
            double y = ((double[])aPoint.ArrayData)[1];
            double z = ((double[])aPoint.ArrayData)[2];
            return new GLPoint3(x, y, z);
        }

        public static GLPoint3 GLPointFromSketchPoint(SketchPoint aPoint)
        {
            return new GLPoint3(aPoint.X, aPoint.Y, aPoint.Z);
        }

        /// <summary>
        /// Origin and normal fill slots 0 and 1. Slot 2 holds width, height and distance rather
        /// than a third point.
        /// </summary>
        public static void PlaneManipulatorToGlPlane(PlaneManipulator plane, ref GLPlane glPlane)
        {
            double[] coordinate;

            coordinate = plane.Origin.ArrayData;
            glPlane.x0 = (float)coordinate[0];
            glPlane.y0 = (float)coordinate[1];
            glPlane.z0 = (float)coordinate[2];

            coordinate = plane.Normal.ArrayData;
            glPlane.x1 = (float)coordinate[0];
            glPlane.y1 = (float)coordinate[1];
            glPlane.z1 = (float)coordinate[2];

            glPlane.x2 = (float)plane.Width;
            glPlane.y2 = (float)plane.Height;
            glPlane.z2 = (float)plane.Distance;
            glPlane.format = PlaneFormat.Origin_Normal;
        }


        /// <summary>
        /// The plane is centred at the arrow tip, origin plus direction times length. For example,
        /// origin (0,0,0), direction (0,0,1) and length 2 give centre (0,0,2). Flip negates only
        /// the normal.
        /// </summary>
        public static void ArrowManipulatorToGlPlane(DragArrowManipulator arrow, bool flip, float height, float width, ref GLPlane glPlane)
        {
            MathVector vector = arrow.Direction.Scale(arrow.Length);
            MathPoint point = arrow.Origin.AddVector(vector);
            MathVector normal = arrow.Direction;
            if (flip)
                normal = normal.Scale(-1);
            PointNormalToGlPlane(point, normal, height, width, ref glPlane);
            // Must come after PointNormalToGlPlane, which sets z2 to 0.
            glPlane.z2 = (float)arrow.Length;
        }
        /*
        * Convert Center and Normal points from Solidworks to a world plane representation
        */
        public static void PointNormalToGlPlane(MathPoint center, MathVector normal, float height, float width, ref GLPlane glPlane)
        {
            double[] coordinate;

            coordinate = center.ArrayData;
            glPlane.x0 = (float)coordinate[0];
            glPlane.y0 = (float)coordinate[1];
            glPlane.z0 = (float)coordinate[2];

            coordinate = normal.ArrayData;
            glPlane.x1 = (float)coordinate[0];
            glPlane.y1 = (float)coordinate[1];
            glPlane.z1 = (float)coordinate[2];

            // Height goes to x2 and width to y2. z2 is zeroed so callers can overwrite it
            // afterwards.
            glPlane.x2 = height;
            glPlane.y2 = width;
            glPlane.z2 = 0;
            glPlane.format = PlaneFormat.Origin_Normal;
        }

        public static void PointNormalToGlPlane(MathPoint center, MathVector normal, ref GLPlane glPlane)
        {
            // Uses a default size of 1 by 1.
            PointNormalToGlPlane(center, normal, 1, 1, ref glPlane);
        }

        /*
         * Convert a reference plane from Solidworks to a world plane representation
         */
        public static void RefPlaneToGlPlane(RefPlane refPlane, ref GLPlane glPlane)
        {
            // Copies the returned corners into a four-slot array, so more than four corners would
            // overrun it. Corner 2 is skipped, and corners 0, 1 and 3 become the three plane
            // points.
            object[] corners = (object[])refPlane.CornerPoints;
            MathPoint[] cornerPoints = new MathPoint[4];
            double[] coordinate;
            for (int index = 0; index <= corners.GetUpperBound(0); index++)
            {
                cornerPoints[index] = (MathPoint)corners[index];
            }

            coordinate = (double[])cornerPoints[0].ArrayData;
            glPlane.x0 = (float)coordinate[0];
            glPlane.y0 = (float)coordinate[1];
            glPlane.z0 = (float)coordinate[2];

            coordinate = (double[])cornerPoints[1].ArrayData;
            glPlane.x1 = (float)coordinate[0];
            glPlane.y1 = (float)coordinate[1];
            glPlane.z1 = (float)coordinate[2];

            coordinate = (double[])cornerPoints[3].ArrayData;
            glPlane.x2 = (float)coordinate[0];
            glPlane.y2 = (float)coordinate[1];
            glPlane.z2 = (float)coordinate[2];
            glPlane.format = PlaneFormat.ThreePoints;
        }
        /*
         * Convert a triangle face from SolidWorks to world plane representation
         */
        public static void FaceToGlPlane(Face face, ref GLPlane glPlane)
        {
            // With no tessellation triangles, glPlane is left exactly as the caller passed it.
            if (face.GetTessTriangleCount() >= 1)
            {
                // The first nine floats are the first triangle's three vertices. They are stored
                // in reverse, with the first vertex in slot 2 and the third vertex in slot 0.
                float[] vertices = face.GetTessTriangles(true);
                glPlane.x2 = vertices[0];
                glPlane.y2 = vertices[1];
                glPlane.z2 = vertices[2];
                glPlane.x1 = vertices[3];
                glPlane.y1 = vertices[4];
                glPlane.z1 = vertices[5];
                glPlane.x0 = vertices[6];
                glPlane.y0 = vertices[7];
                glPlane.z0 = vertices[8];
                glPlane.format = PlaneFormat.ThreePoints;
            }
        }
    }
}
