/*
 * Hooks four view events and five mouse events to this view's handlers and unhooks them again. One
 * flag guards both directions, so repeated attaches add each handler only once.
 */
namespace jallaRen
{
    public partial class DocumentView
    {
        /// <summary>
        /// Set before the null checks, so attaching with no view or mouse still counts as attached.
        /// A later attach then does nothing until DetachEventHandlers runs.
        /// </summary>
        private bool mEventsAttached;

        /// <summary>
        /// Subscribes to the current view and its mouse. A second call does nothing until the
        /// handlers are detached; RefreshView detaches before it changes view.
        /// </summary>
        public void AttachEventHandlers()
        {
            if (mEventsAttached)
                return;
            mEventsAttached = true;
            if (view != null)
            {
                view.DestroyNotify2 += OnDestroy;
                view.RepaintNotify += OnRepaint;
                view.GraphicsRenderPostNotify += OnGraphicsRenderPost;
                view.BufferSwapNotify += OnBufferSwap;
            }
            if (mouse != null)
            {
                mouse.MouseMoveNotify += OnMouseMove;
                mouse.MouseLBtnDownNotify += OnMouseLBtnDown;
                mouse.MouseLBtnUpNotify += OnMouseLBtnUp;
                mouse.MouseMBtnDownNotify += OnMouseMBtnDown;
                mouse.MouseMBtnUpNotify += OnMouseMBtnUp;
            }
        }

        /// <summary>
        /// Removes handlers from the view and mouse held at this moment, so those must still be the
        /// objects the handlers were added to.
        /// </summary>
        public void DetachEventHandlers()
        {
            if (!mEventsAttached)
                return;
            mEventsAttached = false;
            if (view != null)
            {
                view.DestroyNotify2 -= OnDestroy;
                view.RepaintNotify -= OnRepaint;
                view.GraphicsRenderPostNotify -= OnGraphicsRenderPost;
                view.BufferSwapNotify -= OnBufferSwap;
            }
            if (mouse != null)
            {
                mouse.MouseMoveNotify -= OnMouseMove;
                mouse.MouseLBtnDownNotify -= OnMouseLBtnDown;
                mouse.MouseLBtnUpNotify -= OnMouseLBtnUp;
                mouse.MouseMBtnDownNotify -= OnMouseMBtnDown;
                mouse.MouseMBtnUpNotify -= OnMouseMBtnUp;
            }
        }
    }
}
