/*
 * Plain data shared with the native render: float points and the shapes built from them, a
 * transform, a callback signature, and the enums the render methods take. Apart from a few
 * constructors and GLPoint3 helpers, they are fields only.
 */
namespace PL
{
    public struct GLPoint3
    {
        public float x, y, z;

        /// <summary>
        /// Narrows each double to float, so 0.1 is stored as about 0.100000001, and a double beyond
        /// float range becomes infinity.
        /// </summary>
        public GLPoint3(double aX, double aY, double aZ)
        {
            x = (float)aX;
            y = (float)aY;
            z = (float)aZ;
        }

        public void Set(double aX, double aY, double aZ)
        {
            x = (float)aX;
            y = (float)aY;
            z = (float)aZ;
        }

        /// <summary>
        /// Compares exactly after the float cast. -0f counts as zero, and so does 1e-50, which
        /// rounds to 0f; 1e-6 does not.
        /// </summary>
        public bool isZero()
        {
            return x == 0.0f && y == 0.0f && z == 0.0f;
        }
    }

    /// <summary>
    /// ThreePoints: x0..z2 are three points on the plane. Origin_Normal: origin x0..z0, normal
    /// x1..z1, sizes in x2/y2. WithDimensions: origin, normal, width x2, height y2.
    /// </summary>
    public class GLPlane
    {
        public float x0, y0, z0, x1, y1, z1, x2, y2, z2;
        /// <summary>
        /// A new GLPlane starts with every float at 0 and format ThreePoints, the enum's first
        /// value.
        /// </summary>
        public PlaneFormat format;
    }

    public struct GLSegment
    {
        public GLPoint3 p0, p1;
    }

    public struct GLCircle
    {
        public GLPoint3 center;
        public float radius;
    }

    public struct GLArc
    {
        public GLPoint3 center, start, end;
        public float radius;
    }

    public struct GLFace
    {
        public int v0, v1, v2;

        public GLFace(int a, int b, int c)
        {
            v0 = a;
            v1 = b;
            v2 = c;
        }
    }

    /// <summary>
    /// Maps p to scale * (r0·p, r1·p, r2·p) + trans.
    /// </summary>
    public struct GLTransform
    {
        /// <summary>
        /// Example: identity rows, scale 2 and trans (1,0,0) map (1,2,3) to (3,4,6). A default
        /// GLTransform has scale 0 and sends every point to (0,0,0).
        /// </summary>
        public GLPoint3 r0, r1, r2, trans;
        public float scale;
    }

    public delegate void OnPickingCallback(int i);

    public enum SelectMode { None, Point, SinglePoint, Line, Face }

    public enum MeshScale { Inch = 0, Foot = 1, Micrometer = 2, Millimeter = 3, Centimeter = 4, Meter = 5, Kilometer = 6, Custom = 7, Microinch = 8 }

    public enum FilterMode { None = 0, Uniform = 1 }

    public enum RenderMode { Normal = 0, Hidden = 1, Wiremesh = 2, Wireframe = 3 }

    public enum ColorMode { PerMesh = 0, Vertex = 1 }

    public enum Axis { X, Y, Z }

    public enum PlaneFormat { ThreePoints, Origin_Normal, WithDimensions }

    public enum SegmentType { SLICE_RENDER, SLICE_MEMORY }
}
