/*
 * A COM-visible manipulator handler that turns drag-arrow manipulator events into a plane for the
 * add-in's renderer. It holds a flip flag and a width/height size, set from a reference plane's
 * corners, a GLPlane that carries dimensions, or explicit values. UpdateSliceRender combines these
 * with the arrow's current state through MathUtil to build a GLPlane. While dragging or editing a
 * value, the plane is sent as a clip plane; when a drag ends, it is sent as a slice preview.
 */
using System.Runtime.InteropServices;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace jallaRen
{
    [ComVisible(true)]
    public class PlaneHandler : SolidWorks.Interop.swpublished.ISwManipulatorHandler2
    {
        private SwAddin mAddin;
        /// <summary>
        /// Toggled by OnDirectionFlipped and cleared by Reset, then passed to MathUtil whenever a
        /// plane is built.
        /// </summary>
        public bool mFlip;
        /// <summary>
        /// Both sizes start at 1.0 and keep their last value until a SetHeightWidth overload
        /// replaces them.
        /// </summary>
        public float mHeight = 1.0f;
        public float mWidth = 1.0f;

        public PlaneHandler(SwAddin aAddin)
        {
            mAddin = aAddin;

        }
        public void Reset()
        {
            mFlip = false;
        }
        public void SetHeightWidth(RefPlane refPlane)
        {
            object[] corners = (object[])refPlane.CornerPoints;
            MathPoint corner1 = (MathPoint)corners[0];
            MathPoint corner2 = (MathPoint)corners[1];
            MathPoint corner3 = (MathPoint)corners[2];
            MathPoint corner4 = (MathPoint)corners[3];

            // Width is the length from the first corner to the second, and height from the first
            // corner to the fourth, so the corners are expected in order around the plane.
            MathVector widthEdge = (MathVector)corner2.Subtract(corner1);
            MathVector heightEdge = (MathVector)corner4.Subtract(corner1);
            
            mWidth = (float)widthEdge.GetLength();
            mHeight = (float)heightEdge.GetLength();
        }
        public void SetHeightWidth(PL.GLPlane glPlane)
        {
            // Other formats leave the previous width and height in place.
            if (glPlane.format == PL.PlaneFormat.WithDimensions)
            {
                mWidth = glPlane.x2;
                mHeight = glPlane.y2;
            }
        }
        public void SetHeightWidth(float width, float height)
        {
            mWidth = width;
            mHeight = height;
        }
        public bool OnDelete(object pManipulator)
        {
            return false;
        }

        public void OnDirectionFlipped(object pManipulator)
        {
            if (!mFlip)
            {
                mFlip = true;
            }
            else
            {
                mFlip = false;
            }
        }
        public bool OnDoubleValueChanged(object pManipulator, int handleIndex, ref double Value)
        {

            // A typed value change updates the clip plane, unlike the slice preview that OnEndDrag
            // sends, and then forces a redraw so the change shows at once.
            UpdateSliceRender((Manipulator)pManipulator, true);
            dynamic doc = mAddin.SwApp.ActiveDoc;
            doc.GraphicsRedraw2();
            return true;
        }

        public void OnEndNoDrag(object pManipulator, int handleIndex)
        {
        }

        public void UpdateSliceRender(Manipulator pManipulator, bool ClipPlane)
        {
            DragArrowManipulator dtArrow = (DragArrowManipulator)pManipulator.GetSpecificManipulator();

            // Outside preview mode, no plane is built and nothing is sent to the renderer.
            if (mAddin.Render.IsPreview())
            {
                PL.GLPlane glpl = new PL.GLPlane();

                MathUtil.ArrowManipulatorToGlPlane(dtArrow, mFlip, mHeight, mWidth, ref glpl);

                if (ClipPlane)
                {
                    mAddin.Render.ClipPlane(glpl);
                }
                else
                {
                    mAddin.Render.SlicePreview(glpl);
                }
            }
        }
        public void OnEndDrag(object pManipulator, int handleIndex)
        {
            // A finished drag sends the plane as a slice preview rather than a clip plane.
            UpdateSliceRender(pManipulator as Manipulator, false);
            dynamic doc = mAddin.SwApp.ActiveDoc;
            doc.GraphicsRedraw2();
        }

        public void OnHandleRmbSelected(object pManipulator, int handleIndex)
        {
        }
        public void OnHandleSelected(object pManipulator, int handleIndex)
        {
        }

        public void OnItemSetFocus(object pManipulator, int Id)
        {
        }
        public bool OnHandleLmbSelected(object pManipulator)
        {
            return true;
        }

        public bool OnStringValueChanged(object pManipulator, int handleIndex, ref string Value)
        {
            return false;
        }

        public void OnUpdateDrag(object pManipulator, int handleIndex, object newPosMathPt)
        {
            // Each drag step only moves the clip plane; no redraw is requested here.
            UpdateSliceRender((Manipulator)pManipulator, true);
        }
    }
}
