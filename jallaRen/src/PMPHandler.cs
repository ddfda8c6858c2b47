using System.Runtime.InteropServices;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;

namespace jallaRen
{
    /// <summary>
    /// Handler of the add-in's property page: OK or Cancel closes the open panel through its own
    /// PMPCloseOk or PMPCloseCancel.
    /// </summary>
    [ComVisible(true)]
    public class PMPHandler : IPropertyManagerPage2Handler9
    {
        private SwAddin mAddin;

        public PMPHandler(SwAddin addin)
        {
            mAddin = addin;
        }

        /// <summary>
        /// Runs synchronously, so the page reports closed as soon as this returns and another
        /// panel can be shown at once.
        /// </summary>
        public void OnClose(int reason)
        {
            PMPClass page = mAddin.mUserPage;
            if (page?.mPMPInterface == null)
                return;
            if (reason == (int)swPropertyManagerPageCloseReasons_e.swPropertyManagerPageClose_Okay)
                page.mPMPInterface.PMPCloseOk();
            else
                page.mPMPInterface.PMPCloseCancel();
            page.OnClose();
        }

        public void AfterClose()
        {
        }
    }
}
