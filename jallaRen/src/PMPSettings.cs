/*
 * A settings panel for the add-in. PMPOpen copies stored settings and renderer state into the
 * controls. Each change handler then writes its control's value back to mAddin.mSettings.mS, to
 * mAddin.Render, or to both, and redraws the active SolidWorks document. SetAddin must run before
 * PMPOpen or any handler, because nearly every member reads mAddin. The buttons run one-off tasks:
 * exporting the active part's or assembly's bodies as a mesh file, syncing meshes, toggling path
 * details, licensing, and opening web pages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorksTools;
using SolidWorksTools.File;
using System.Reflection;
using System.Diagnostics;
using System.Linq;


using System.IO;
using Newtonsoft.Json;


namespace jallaRen
{
    public partial class PMPSettings : Form, PMPInterface
    {
        /// <summary>
        /// Set only by SetAddin; it stays null until then, and any handler that reads it fails.
        /// </summary>
        SwAddin mAddin;

        /// <summary>
        /// Becomes true at the end of PMPOpen and is never reset here. It keeps the basic-rendering
        /// handler from acting while PMPOpen is still loading values.
        /// </summary>
        bool pmpInitialized;

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form's
        /// own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public PMPSettings()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Hands this form itself to the host that embeds the panel.
        /// </summary>
        public Form GetForm()
        {
            return this;
        }


        public void SetAddin(SwAddin aAddin)
        {
            this.mAddin = aAddin;
        }

        public void PMPOnNewSelection()
        {
        }


        /// <summary>
        /// Assigning Value or Checked below raises the matching changed event when the value
        /// differs, so most handlers run here and push the same value back. A stored value outside
        /// a NumericUpDown's Minimum–Maximum range throws ArgumentOutOfRangeException, for example
        /// PointSize below 0.1 or line width above 5.
        /// </summary>
        public void PMPOpen()
        {
            lVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lPath.Text = Assembly.GetExecutingAssembly().Location;

            // Fills the hidden label that bPaths_Click reveals.
            lDLLVersion.Text = PL.PLRender.Version();

            PointSize.Value = (decimal)mAddin.mSettings.mS.mPointSize;
            upLineWidth.Value = (decimal)mAddin.mSettings.mS.mLineWidth;
            upSelectedPointSize.Value = (decimal)(mAddin.mSettings.mS.mSelectedPointSize);
            chkPointCloudColor.Checked = mAddin.mSettings.mS.mPointCloudUseMeshColor;
            cbPointAttenuation.Checked = mAddin.mSettings.mS.mPointAttenuation;

            // Read from the renderer rather than from settings. Its handler is still disabled here
            // because pmpInitialized is false.
            checkboxUsePreviousRendering.Checked = (mAddin.Render.GetUsePreviousRendering());
            checkDisableAutoSaveOnRemove.Checked = mAddin.mSettings.mS.mDisableAutoSaveForRemove;
            checkDisableImportPrompt.Checked = mAddin.mSettings.mS.mDefaultImportSettings;
            checkBoxFastPointCloudRendering.Checked = mAddin.mSettings.mS.mFastPointCloudRendering;

            // The checkbox shows the inverse of the renderer's disable flag, so a renderer with
            // texture colour disabled shows it unchecked.
            if(mAddin.Render.IsDisableTextureColor())
            {
                checkboxUseMeshTextureColor.Checked = false;
            }
            else
            {
                checkboxUseMeshTextureColor.Checked = true;
            }
            
            pmpInitialized = true;

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();

        }

        /// <summary>
        /// OK and Cancel both end in the empty PMPClose. Handlers apply changes immediately, so
        /// Cancel leaves them in effect.
        /// </summary>
        public void PMPCloseOk()
        {
            this.PMPClose();
        }

        public void PMPCloseCancel()
        {
            this.PMPClose();
        }

        public void PMPClose()
        {
        }

         

        private void bSyncMeshes_Click(object sender, EventArgs e)
        {
            SwAddin.I.DeleteCorruptedMeshes(true, false);
        }

        /// <summary>
        /// Collects the mesh ids still present in the model and looks up the model's Document
        /// entry, returning false when there is none. Otherwise it asks the renderer to delete
        /// meshes outside that id list; the ids list it fills is discarded.
        /// </summary>
        private bool DeleteUnreferencedMeshes(ModelDoc2 modelDoc)
        {
            List<int> aCurrentMeshIds = mAddin.GetAllMeshIds(modelDoc);
            Document document = (Document)SwAddin.mDocumentManager.mDocs[modelDoc];
            if (document == null)
                return false;
            List<int> ids = new List<int>();
            return mAddin.Render.DeleteUnreferencedMeshes(document.mDocumentId, document.mDocumentGUID, aCurrentMeshIds, ref ids);
        }

        /// <summary>
        /// Asks for a target file, gathers the bodies of the active part or of every assembly
        /// component, and converts them into one point and face list. It then writes that list
        /// through PLMesh.ExportRawMesh and reports the result in a message box.
        /// </summary>
        private void bExportCAD_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // FilterIndex is 1-based, so 1 selects the stl/ply/obj entry.
            saveFileDialog.Filter = "Mesh Files |*.stl;*.ply;*.obj|All Files |*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.Title = "Export Mesh File";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            List<object> body2SCollections = new List<object>();


            ModelDoc2 modelDoc = mAddin.SwApp.ActiveDoc;
            // When doc is null, the export below falls back to a scale of 1.0.
            Document doc = (Document)SwAddin.mDocumentManager.mDocs[modelDoc];
            string guid = "";

            if (doc != null)
                guid = doc.mDocumentGUID;

            if (modelDoc is PartDoc)
            {
                PartDoc part = (PartDoc)mAddin.SwApp.ActiveDoc;
                // swAllBodies asks for bodies of every type, visible ones only.
                object[] bodies = part.GetBodies2((int)swBodyType_e.swAllBodies, true);

                if (bodies != null)
                    body2SCollections.AddRange(bodies);
            }
            else
            {
                // Any document that is not a part is cast as an assembly.
                AssemblyDoc assemblyDoc = (AssemblyDoc)modelDoc;

                // Passing true requests top-level components only.
                object[] components = assemblyDoc.GetComponents(true);

                if (components != null)
                {
                    foreach (IComponent2 aComponent in components)
                    {
                        object[] bodies = aComponent.GetBodies2((int)swBodyType_e.swAllBodies);

                        if (bodies != null)
                        {
                            for (int j = 0; j < bodies.Length; j++)
                            {
                                Body2 body = (Body2)bodies[j];
                                // Each body is transformed by its component's Transform2 before
                                // collection, so bodies from different components share the
                                // assembly's frame.
                                body.ApplyTransform(aComponent.Transform2);
                                body2SCollections.Add(body);
                            }
                        }
                    }
                }
            }

            if (body2SCollections.Count == 0)
            {
                MessageBox.Show("No CAD data found", "Failed", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }


            mAddin.Render.ShowProgressBar();

            List<PL.GLPoint3> points = new List<PL.GLPoint3>();
            List<PL.GLFace> faces = new List<PL.GLFace>();
            for (int i = 0; i < body2SCollections.Count; i++)
            {
                mAddin.AddBodyToPointFaces((Body2)body2SCollections[i], ref points, ref faces);
                // Progress is the fraction of bodies done, truncated to an int. With 3 bodies it
                // reports 33, 66, then 100.
                mAddin.Render.UpdateProgressBar((int)(((float)(i + 1) / body2SCollections.Count) * 100.0f));
            }
            mAddin.Render.UpdateProgressBar(100);

            // The progress bar is hidden on this early return, as it is after the export.
            if (points.Count == 0 || faces.Count == 0)
            {
                MessageBox.Show("Could not convert CAD to Mesh", "Failed", MessageBoxButtons.OK, MessageBoxIcon.None);
                mAddin.Render.HideProgressBar();
                return;
            }
            // The document's scale is passed to ExportRawMesh; without a Document the mesh is
            // written at scale 1.0.
            float aScale = 1.0f;
            if (doc != null)
                aScale = doc.GetDocumentScale();

            PL.PLMesh aExportMesh = new PL.PLMesh();
            bool aIsSuccess = aExportMesh.ExportRawMesh(ref points, ref faces, saveFileDialog.FileName, aScale);
            mAddin.Render.HideProgressBar();
            // The native mesh object is disposed whether or not the export succeeded.
            aExportMesh.Dispose();

            if (aIsSuccess)
                MessageBox.Show("Mesh Exported", "Success", MessageBoxButtons.OK, MessageBoxIcon.None);
            else
                MessageBox.Show("Export Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }


        private void License_Click(object sender, EventArgs e)
        {
            // License is the button field here, so the form type needs its full name.
            var licenseForm = new global::License.LicenseForm();
            licenseForm.SetLicenseCore(mAddin.mLicenseCore);
            licenseForm.ShowDialog();
        }

        /// <summary>
        /// Flips the shared visibility of the path and DLL labels. The header and value labels of
        /// each pair always match.
        /// </summary>
        private void bPaths_Click(object sender, EventArgs e)
        {
            bool aIsVisible = true;
            if (lPath.Visible == true)
                aIsVisible  = false;
            else
                aIsVisible = true;
            lPath.Visible = this.hPath.Visible = aIsVisible;
            lDLLVersion.Visible = this.hDLLVersion.Visible = aIsVisible;

        }

        /// <summary>
        /// The decimal value is cast to float, stored in settings, sent to the renderer, and
        /// followed by a redraw. This repeats on every spin step.
        /// </summary>
        private void PointSize_ValueChanged(object sender, EventArgs e)
        {
            float aSize = (float)PointSize.Value;
            mAddin.mSettings.mS.mPointSize = aSize;

            mAddin.Render.SetPointRenderSize(aSize);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void upLineWidth_ValueChanged(object sender, EventArgs e)
        {
            float aWidth = (float)upLineWidth.Value;
            mAddin.mSettings.mS.mLineWidth = aWidth;
            
            mAddin.Render.SetLineWidth(aWidth);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void upSelectedPointSize_ValueChanged(object sender, EventArgs e)
        {
            float aSize = (float)(upSelectedPointSize.Value);
            mAddin.mSettings.mS.mSelectedPointSize = aSize;

            mAddin.Render.SetSelectedPointSize(aSize);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Only the renderer keeps this state; PMPOpen reads it back from IsDisableTextureColor
        /// rather than from settings.
        /// </summary>
        private void checkboxUseMeshTextureColor_CheckedChanged(object sender, EventArgs e)
        {
            mAddin.Render.DisableTextureColor(!((CheckBox)sender).Checked);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void chkPointCloudColor_CheckedChanged(object sender, EventArgs e)
        {
            mAddin.Render.SetPointCloudUseMeshColor(this.chkPointCloudColor.Checked);
            mAddin.mSettings.mS.mPointCloudUseMeshColor = chkPointCloudColor.Checked;
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Stored in settings only; no renderer call is made here.
        /// </summary>
        private void cbPointAttenuation_CheckedChanged(object sender, EventArgs e)
        {
            mAddin.mSettings.mS.mPointAttenuation = cbPointAttenuation.Checked;
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Opens the patch notes page through the shell's default handler.
        /// </summary>
        private void bPatchNote_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/jallaren-patchnotes/xtract3d-patch-notes/");
        }

        private void buttonCheckForUpdate_Click(object sender, EventArgs e)
        {
            SwAddin.CheckForUpdate(false);

        }

        /// <summary>
        /// Ignored until PMPOpen finishes, so loading the checkbox does not call
        /// SetUsePreviousRendering.
        /// </summary>
        private void checkboxUsePreviousRendering_CheckedChanged(object sender, EventArgs e)
        {
            if(this.pmpInitialized)
            {
                this.mAddin.Render.SetUsePreviousRendering(checkboxUsePreviousRendering.Checked);
                

                ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            }
            
        }

        private void PMPSettings_Load(object sender, EventArgs e)
        {

        }

        private void checkDisableAutoSaveOnRemove_CheckedChanged(object sender, EventArgs e)
        {
            this.mAddin.mSettings.mS.mDisableAutoSaveForRemove = checkDisableAutoSaveOnRemove.Checked;
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void checkDisableImportPrompt_CheckedChanged(object sender, EventArgs e)
        {
            // The stored flag takes the checkbox state directly: checked sets
            // mDefaultImportSettings to true.
            this.mAddin.mSettings.mS.mDefaultImportSettings = this.checkDisableImportPrompt.Checked;
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Opens the quick start guide through the shell's default handler.
        /// </summary>
        private void buttonOpenPluginManual_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/download/Documents/Manual%20-%20Xtract3D.pdf");
        }

        /// <summary>
        /// Stored in settings only; the redraw that follows does not pass the flag to the renderer.
        /// </summary>
        private void checkBoxFastPointCloudRendering_CheckedChanged(object sender, EventArgs e)
        {
            this.mAddin.mSettings.mS.mFastPointCloudRendering = this.checkBoxFastPointCloudRendering.Checked;
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
    }
}
