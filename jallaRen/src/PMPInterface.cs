/*
 * Declares members an implementer must provide: returning its Form, receiving an SwAddin, and
 * handling new selection, opening, and closing by Ok or Cancel.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SolidWorksTools.File;

namespace jallaRen
{
    public interface PMPInterface
    {
        Form GetForm();
        void SetAddin(SwAddin aAddin);
        void PMPOnNewSelection();
        void PMPOpen();
        void PMPCloseOk();
        void PMPCloseCancel();
    }
}
