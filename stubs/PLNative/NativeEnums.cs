// Replaces PL's native core (not in this repository): the native enums, equal in members and
// values to PL's Axis, MeshScale, SelectMode and SegmentType.
namespace PL
{
    public enum eAxis { X, Y, Z }

    public enum eMeshScale { Inch = 0, Foot = 1, Micrometer = 2, Millimeter = 3, Centimeter = 4, Meter = 5, Kilometer = 6, Custom = 7, Microinch = 8 }

    public enum eSelectMode { None, Point, SinglePoint, Line, Face }

    public enum eSegmentType { SLICE_RENDER, SLICE_MEMORY }
}
