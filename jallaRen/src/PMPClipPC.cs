/*
 * Drives a point-cloud clipping panel: the user picks a point in point-select mode, and a sphere
 * of the spinner's radius around it is clipped, previewed, reset or made permanent. Every action
 * goes through mAddin.Render and then redraws the active SOLIDWORKS document, so SetAddin must be
 * called before PMPOpen or any handler. PMPOpen turns on the clip preview and point selection, and
 * PMPClose turns them off and flags the document modified.
 */
using PL;
using SolidWorks.Interop.sldworks;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jallaRen.Forms;

namespace jallaRen
{
    public partial class PMPClipPC : Form, PMPInterface
    {
        /// <summary>
        /// Set by SetAddin; every other method dereferences it without a null check.
        /// </summary>
        private SwAddin mAddin;

        public PMPClipPC()
        {
            InitializeComponent();
        }

        public Form GetForm()
        {
            return this;
        }
        public void SetAddin(SwAddin aAddin)
        {
            mAddin = aAddin;
        }
        public void PMPOnNewSelection()
        {
            
        }
        /// <summary>
        /// Closes the page at once, passing false, when there is no part-only mesh; otherwise it
        /// ends with a clip radius of 2, which matches the spinner's designer default, so the
        /// preview and the spinner agree.
        /// </summary>
        public void PMPOpen()
        {
            if (mAddin.mUserPage.GetPMP_PartOnlyMesh() == null)
            {
                mAddin.mUserPage.Close(false);
                return;
            }
            
            mAddin.Render.SetClipRadius(1.0f);
            mAddin.Render.SetShowClipPreview(true);
            mAddin.Render.SetSelectMode(PL.SelectMode.Point);
            mAddin.Render.SetClipRadius(2f);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();

        }
        public void PMPCloseOk()
        {
            PMPClose();
        }
        public void PMPCloseCancel()
        {
            PMPClose();
        }
        /// <summary>
        /// Shared by OK and Cancel, so both mark the document modified and undo the preview,
        /// selection and select mode set up in PMPOpen.
        /// </summary>
        public void PMPClose()
        {
            SwAddin.mDocumentManager.SetActiveDocumentModified();
            mAddin.Render.SetShowClipPreview(false);
            mAddin.Render.ClearSelect();
            mAddin.Render.SetSelectMode(PL.SelectMode.None);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Clips around the first point returned by GetPoints; when that call fails or returns no
        /// points, nothing is changed.
        /// </summary>
        private void UpdateClipVolume()
        {

            List<GLPoint3> vPoints = null;

            if (!mAddin.Render.GetPoints(ref vPoints))
            {
                
                return;
            }

            if (vPoints.Count < 1)
            {
                
                return;
            }
            
            // Preview and point selection are switched off and the active sketch is closed before
            // the clip runs; afterwards selection is cleared so the next pick starts a new center,
            // and point mode and preview are turned back on.
            mAddin.Render.SetShowClipPreview(false);
            mAddin.Render.SetSelectMode(PL.SelectMode.None);
            mAddin.CloseActiveSketch();
            
            // The spinner allows 0 to 1000 with one decimal place, so a shown 2.5 becomes a radius
            // of 2.5f; the checkbox is passed as the centering flag.
            mAddin.Render.ClipVolume((float)upClipRadius.Value, vPoints[0].x, vPoints[0].y, vPoints[0].z, cbCenterClip.Checked);
            mAddin.Render.ClearSelect();
            mAddin.UpdateVisibleBox();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            
            mAddin.Render.SetSelectMode(PL.SelectMode.Point);
            mAddin.Render.SetShowClipPreview(true);
        }
        /// <summary>
        /// Restores the clip volumes, shows the preview again and returns to point selection so
        /// another point can be picked.
        /// </summary>
        private void ResetClipVolume()
        {
            mAddin.Render.ResetClipVolumes();
            mAddin.Render.SetShowClipPreview(true);
            mAddin.Render.ClearSelect();
            mAddin.UpdateVisibleBox();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            mAddin.Render.SetSelectMode(PL.SelectMode.Point);
        }

        private void bClipVolume_Click(object sender, EventArgs e)
        {
            UpdateClipVolume();
        }

        private void bResetClipVolume_Click(object sender, EventArgs e)
        {
            ResetClipVolume();
        }

        /// <summary>
        /// Keeps the preview radius in step with the spinner while the user edits it, before any
        /// clip is applied.
        /// </summary>
        private void upClipRadius_ValueChanged(object sender, EventArgs e)
        {
            mAddin.Render.SetClipRadius((float)upClipRadius.Value);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        
        /// <summary>
        /// Acts only when something is clipped; after a Yes, points are erased using the checkbox's
        /// centering choice, and the page is closed with true rather than the false used in
        /// PMPOpen.
        /// </summary>
        private void bSaveChanges_Click(object sender, EventArgs e)
        {
            if(mAddin.Render.IsClipped())
            {
                if (MessageBox.Show("Are you sure you want to erase clipped points? Points inside of sphere will remain and Pointcloud cannot be reset after this. Remaining points will be recentered", "Save New PointCloud Volume", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    mAddin.Render.EraseClippedPoints(cbCenterClip.Checked);
                    ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
                    mAddin.mUserPage.Close(true);
                }
            }
            else
            {
                MessageBox.Show("No points are clipped", "Erase Clipped Points");
            }
        }
    }
}
