/*
 * Runs a mesh-editing panel in face-select mode on the part-only mesh, offering face deletion,
 * selection clearing, decimation through a modal DecimateMesh dialog and a texture-color toggle.
 * PMPOpen caches the mesh and the texture-color state that PMPClose later uses to restore the
 * display, and SetAddin must come before PMPOpen. Each action ends by redrawing the active
 * document.
 */
using System;
using System.Windows.Forms;
using PL;
using SolidWorks.Interop.sldworks;
using jallaRen.Forms;

namespace jallaRen
{
    public partial class PMPMeshEdit : Form, PMPInterface
    {
        private SwAddin mAddin;
        /// <summary>
        /// Cached in PMPOpen; it is null only if the mesh was missing there, in which case the page
        /// has already been closed.
        /// </summary>
        private PLMesh mMesh;
        /// <summary>
        /// Texture-color state captured at open time and read by PMPClose.
        /// </summary>
        private bool prevDisableTextureColor;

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

        public PMPMeshEdit()
        {
            InitializeComponent();
        }
        public void PMPOpen()
        {
            mMesh = mAddin.mUserPage.GetPMP_PartOnlyMesh();
            if (mMesh == null)
            {
                mAddin.mUserPage.Close(false);
                return;
            }
            mAddin.Render.SetSelectMode(PL.SelectMode.Face);
            prevDisableTextureColor = mAddin.Render.IsDisableTextureColor();
            // Setting Checked raises CheckedChanged when the value changes, which passes the same
            // state back to DisableTextureColor.
            if(mAddin.Render.IsDisableTextureColor())
                checkBoxDisableTextureColor.Checked = true;
            else
                checkBoxDisableTextureColor.Checked = false;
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
        public void PMPClose()
        {
            mAddin.Render.SetSelectMode(PL.SelectMode.None);
            // If texture color was enabled when the page opened, it is re-enabled here; if it was
            // disabled, the checkbox's last state is left in place.
            if(!prevDisableTextureColor)
                mAddin.Render.DisableTextureColor(prevDisableTextureColor);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void bDecimate_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the dialog closes; the document is then flagged modified
            // whether or not anything was decimated.
            using (var vForm = new DecimateMesh(mAddin, mMesh))
                vForm.ShowDialog();
            SwAddin.mDocumentManager.SetActiveDocumentModified();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void bDeleteSelect_Click(object sender, EventArgs e)
        {
            // Guarded on the cached mesh; the redraw below runs either way.
            if (mMesh != null)
            {
                mMesh.DeleteSelectedFaces();
                SwAddin.mDocumentManager.SetActiveDocumentModified();
            }
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void bClearSelection_Click(object sender, EventArgs e)
        {
            mAddin.Render.ClearSelect();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void checkBoxDisableTextureColor_CheckedChanged(object sender, EventArgs e)
        {
            mAddin.Render.DisableTextureColor(((CheckBox)sender).Checked);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
    }
}
