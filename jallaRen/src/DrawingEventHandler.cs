using System;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace jallaRen
{
    public class DrawingEventHandler: Document
    {
        private DrawingDoc doc;
        public DrawingEventHandler(ModelDoc2 modDoc):base(modDoc) 
        {
            // The cast throws if the wrapped model document is not a drawing.
            doc = (DrawingDoc)mSwModelDoc;
        }

        public int OnDestroy()
        {
            // Handlers are detached only once mViews holds one entry or none; otherwise they stay
            // attached, and 0 is returned in both cases.
            if (mViews.Count <= 1)
            {
                DetachEventHandlers();
            }
            return 0;
        }
    }
}
