/*
 * Hosts a WinForms form supplied by a PMPInterface inside a single property manager page. The
 * constructor builds the page once, with OK, Cancel and locked options and one window-from-handle
 * control. Show embeds the interface's form in that control, shows the page and sets whether
 * Cancel is enabled. mPMPInterface doubles as the open flag: Show sets it, OnClose closes the form
 * and clears it, and Show does nothing while it is set. The mesh getters fetch the selected mesh,
 * and when it is missing or unsuitable they warn the user, close the page and return null.
 */
using PL;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Windows.Forms;

namespace jallaRen
{
    public class PMPClass
    {
        private IPropertyManagerPage2 swPropertyPage;
        private PMPHandler handler;
        private ISldWorks iSwApp;
        private SwAddin mAddin; //For jallaren
        public PMPInterface mPMPInterface;

        /// <summary>
        /// Values are cast to short and used as control IDs in AddControl.
        /// </summary>
        private enum eControlIDs
        {
            SelectionID,
            DotNet1ID,
            group1ID,
            group2ID,
            group3ID
        };

        public PropertyManagerPageSelectionbox pm_Selection;

        /// <summary>
        /// Show sizes this control to the hosted form and gives it the form's handle; it stays null
        /// if page creation or AddControls failed.
        /// </summary>
        IPropertyManagerPageWindowFromHandle formHost;

        public PMPClass(SwAddin addin)
        {
            this.mAddin = addin;
            this.iSwApp = this.mAddin.SwApp;
            this.mPMPInterface = null;
            CreatePropertyManagerPage();
        }
        /// <summary>
        /// Create the Property Manager Page, if it hasn't already been created, and its controls.
        /// </summary>
        protected void CreatePropertyManagerPage()
        {
            // Starting at -1 means the controls are added only when CreatePropertyManagerPage
            // writes the Okay status back through the ref argument.
            int errors = -1;
            int options = (int)swPropertyManagerPageOptions_e.swPropertyManagerOptions_OkayButton
                        | (int)swPropertyManagerPageOptions_e.swPropertyManagerOptions_CancelButton
                        | (int)swPropertyManagerPageOptions_e.swPropertyManagerOptions_LockedPage;

            handler = new PMPHandler(mAddin);
            // The page is built once per PMPClass and reused by every Show; if creation or
            // AddControls fails, formHost stays null and Show will throw.
            swPropertyPage = (IPropertyManagerPage2)iSwApp.CreatePropertyManagerPage(Properties.Settings.Default.Software_Name, options, handler, ref errors);

            // Did we successfully instantiate a PropertyManager page?
            if (swPropertyPage != null && errors == (int)swPropertyManagerPageStatus_e.swPropertyManagerPage_Okay)
            {
                try
                {
                    AddControls();
                }
                catch (Exception e)
                {
                    Log.I.Error(e.Message);
                    iSwApp.SendMsgToUser2(e.Message, 0, 0);
                }
            }
        }
        public void Show(PMPInterface aPMPInterface, bool aCancelButton)
        {
            // A set mPMPInterface means a page is already up, so a second call is ignored instead
            // of swapping the hosted form.
            if (this.PMPIsOpen()) return;
            mPMPInterface = aPMPInterface;
            mPMPInterface.SetAddin(this.mAddin);
            var form = this.mPMPInterface.GetForm();
            // The control's height is copied from the form so the whole form fits inside the page.
            formHost.Height = form.Height;
            // The form must stop being top-level before it can live as a child window inside the
            // page control.
            form.TopLevel = false;
            form.Show();
            formHost.SetWindowHandle(form.Handle.ToInt32());
            swPropertyPage.Show();
            // Both branches set the Cancel state explicitly because the same page object is reused
            // by every Show.
            if (aCancelButton)
            {
                swPropertyPage.EnableButton((int)swPropertyManagerPageButtonTypes_e.swPropertyManagerPageButton_Cancel, true);
            }
            else
            {
                swPropertyPage.EnableButton((int)swPropertyManagerPageButtonTypes_e.swPropertyManagerPageButton_Cancel, false);
            }
            this.mPMPInterface.PMPOpen();
        }
        public void Close(bool aOk)
        {
            // This only asks the page to close with OK or Cancel; the hosted form and
            // mPMPInterface are released later in OnClose.
            swPropertyPage.Close(aOk);
        }
        public void OnClose()
        {
            // Clearing mPMPInterface here is what lets the next Show open a page again.
            mPMPInterface.GetForm().Close();
            mPMPInterface = null;
        }
        public bool PMPIsOpen()
        {
            if (mPMPInterface != null) return true;
            else return false;
        }
        public PL.PLMesh GetPMPMesh()
        {
            PLMesh mesh = this.mAddin.GetSelectedMesh();
            // When nothing is selected, this warns and closes the page with OK, but it still
            // returns null, so callers must check the result.
            if (mesh == null)
            {
                MessageBox.Show(string.Format(
                    "This feature is not a {0} geometry. Please select the correct one.",
                    Properties.Settings.Default.Software_Name), "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close(true);
            }
            return mesh;
        }
        public PLMesh GetPMP_PartOnlyMesh()
        {
            var mesh = this.GetPMPMesh();
            if (mesh == null)
            {
                return null;
            }
            // Without an active document there is no GUID to compare against, so the mesh is
            // refused silently.
            var doc = SwAddin.mDocumentManager.GetActiveDocument();
            if (doc == null)
            {
                return null;
            }
            // Only meshes whose document GUID matches the active document are accepted; any other
            // mesh triggers the error and closes the page.
            if (mesh.DocumentGUID() != doc.mDocumentGUID)
            {
                MessageBox.Show(
                    "Cannot operate this on Assembly components. Please operate on the original file.",
                    "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close(true);
                return null;
            }
            return mesh;
        }
        /// <summary>
        /// Add Controls to Property Manager Page for this example.
        /// </summary>
        protected void AddControls()
        {
            AddDotNetControl();
        }

        protected void AddDotNetControl()
        {
            int options = (int)(swAddControlOptions_e.swControlOptions_Enabled
                              | swAddControlOptions_e.swControlOptions_Visible
                              | swAddControlOptions_e.swControlOptions_SmallGapAbove);
            formHost = (IPropertyManagerPageWindowFromHandle)swPropertyPage.AddControl(
                (short)eControlIDs.DotNet1ID,
                (short)swPropertyManagerPageControlType_e.swControlType_WindowFromHandle,
                "Mesh Control",
                (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_LeftEdge,
                options,
                "Main Control");
            _ = ((IPropertyManagerPageControl)formHost).BackgroundColor;
        }

        protected void AddSelectionControl()
        {
            short controlType = (short)swPropertyManagerPageControlType_e.swControlType_Selectionbox;
            string caption = "Select Targret Plane";
            short leftAlign = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_LeftEdge;
            int options = (int)(swAddControlOptions_e.swControlOptions_Enabled | swAddControlOptions_e.swControlOptions_Visible);
            string hint = "Select target plane";

            pm_Selection = (PropertyManagerPageSelectionbox)swPropertyPage.AddControl(
                (short)eControlIDs.SelectionID,
                controlType,
                caption,
                leftAlign,
                options,
                hint);
            if (pm_Selection == null) return;
            // Limits the box to one datum plane, and Mark 1 tags entities picked through this box.
            pm_Selection.SingleEntityOnly = true;
            pm_Selection.Mark = 1;
            var sel = new swSelectType_e[1];
            sel[0] = swSelectType_e.swSelDATUMPLANES;
            pm_Selection.SetSelectionFilters(sel);
        }
    }
}
