using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using PL;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;

namespace jallaRen
{

    /// <summary>
    /// Wraps one open model document: owns its imported meshes, the views that render them and the
    /// persistent GUID stored inside the file. Built through ConstructDocument so the subclass
    /// matches the document type.
    /// </summary>
    public class Document
    {
        //Public statics
        //Unique ID generator
        public static int NEXT_MESH_ID = 1;
        //SolidWorks storage folder for mesh data.
        public static string mStorageID = jallaRen.Properties.Settings.Default.Software_Name;
        public static string mDocumentGUIDStorageID = jallaRen.Properties.Settings.Default.Document_GUID_Name;
        //The actual model doc that this thread services.
        public ModelDoc2 mSwModelDoc { get; private set; }

        //Needed for being able to render this document
        public Hashtable mViews;
        public DocumentView mOwnedView { get; private set; }
        /// <summary>
        /// Persistent identity of the document, saved to its own storage stream. Starts as a fresh
        /// GUID and is replaced by the stored one on first load, unless another open document
        /// already uses it.
        /// </summary>
        public string mDocumentGUID { get; private set; }
        /// <summary>
        /// Set on import and deletion; OnSaveToStorage writes nothing while it is false, so any
        /// change to mDocumentMeshes that must persist has to set it.
        /// </summary>
        public bool mDocumentMeshModified = false;
        /// <summary>
        /// Set in OnDeleteItemPre once one of our features is about to be deleted, so the later
        /// Doc_OnDeleteItem knows the deletion removed a mesh and was not a suppression.
        /// </summary>
        public bool mXTract3DMeshDeletionChecker = false;
        protected List<PLMesh> mDocumentMeshes;
        /// <summary>
        /// Set when a mesh feature is deleted; Doc_OnUndoPost then cleans up meshes left without a
        /// feature and clears it.
        /// </summary>
        public bool featureTreeMeshModified = false;
        /// <summary>
        /// Set at the very start of LoadMeshes, before the stream is read, so a failed or empty
        /// load still counts as finished and is not retried.
        /// </summary>
        public bool mLoadFromStorageFinished { get; private set; }
        public int mDocumentId { get; private set; }


        //private Default constructor
        private Document()
        {
            //Do not want to call this
        }

        public Document(ModelDoc2 modDoc)
        {
            mSwModelDoc = modDoc;
            mDocumentId = SwAddin.DEFAULT_DOCUMENT_ID;
            mDocumentGUID = GenerateGUIDString();
            mViews = new Hashtable();
            mOwnedView = null;
            mDocumentMeshModified = false;
            featureTreeMeshModified = false;
            mLoadFromStorageFinished = false;
            mXTract3DMeshDeletionChecker = false;
            mDocumentMeshes = new List<PLMesh>();
        }

        /// <summary>
        /// Finalizer runs on the GC thread at an unpredictable time; it detaches views and disposes
        /// every mesh still held.
        /// </summary>
        ~Document()
        {
            DetachEventHandlers();
            foreach (PLMesh mesh in mDocumentMeshes)
            {
                Log.I.Info("Disposing a mesh : " + mesh.GetMeshID().ToString());
                mesh.Dispose();
            }
        }


        #region Construct a new Document
        /// <summary>
        /// Constructs the appropriate type of Document to match the swDocumentTypes_e that
        /// the _doc is. The doc type is determined by ModelDoc2->GetType function.
        /// </summary>
        /// <param name="_doc">The ModelDoc2 which will be encapsulated by this Document object</param>
        /// <returns></returns>
        public static Document ConstructDocument(ModelDoc2 _doc)
        {
            // Only part and assembly documents are handled; other known types throw, and an
            // unlisted value returns null, so callers must handle both.
            switch ((swDocumentTypes_e)_doc.GetType())
            {
                #region Part Document
                case swDocumentTypes_e.swDocPART:
                    return new PartDocument(_doc);
                #endregion
                #region Assembly Document
                case swDocumentTypes_e.swDocASSEMBLY:
                    return new AssemblyDocument(_doc);
                #endregion
                #region NOT-IMPLEMENTED DOCUMENT CASES
                //These are all different types of documents that aren't implemented
                case swDocumentTypes_e.swDocNONE:
                case swDocumentTypes_e.swDocDRAWING:
                case swDocumentTypes_e.swDocSDM:
                case swDocumentTypes_e.swDocLAYOUT:
                case swDocumentTypes_e.swDocIMPORTED_PART:
                case swDocumentTypes_e.swDocIMPORTED_ASSEMBLY:
                    throw new NotImplementedException("Document not supported");

                #endregion
                #region Default case
                //Shouldn't ever hit this default state, since all types are enumerated
                default:
                    return null;
                #endregion
            }
        }
        #endregion


        #region Private Utilities

        /// <summary>
        /// Writes all meshes to the document's third-party storage stream. Failures are logged and
        /// shown to the user but not rethrown, so mDocumentMeshModified stays true after a failed
        /// save.
        /// </summary>
        private void SaveMeshes()
        {
            try
            {
                //Data will be saved into SolidWorks storage area
                IStream meshStorage = (IStream)mSwModelDoc.IGet3rdPartyStorage(mStorageID, true);
                if (meshStorage == null)
                {
                    // The storage is released even when the stream is null, so every Get is paired
                    // with a Release.
                    mSwModelDoc.IRelease3rdPartyStorage(mStorageID);
                    throw new Exception("Mesh Storage Stream was null when retrieving to save a mesh");
                }
                try
                {
                    PLMesh.SaveMeshesToStream(mDocumentMeshes, meshStorage);
                }
                finally
                {
                    mSwModelDoc.IRelease3rdPartyStorage(mStorageID);
                }
                mDocumentMeshModified = false;
            }
            catch (Exception e)
            {
                Log.I.Error(e.Message);
                MessageBox.Show("Caught an exceptional error while saving the meshes. Will have a chance to lose the mesh data.\n\n" + e.Message,
                                "Exception while saving",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the GUID as ASCII into its own storage stream, separate from the mesh data.
        /// Unlike SaveMeshes, errors here propagate to the caller.
        /// </summary>
        private void SaveGUID()
        {
            //We need to ensure that the mDocumentGUID can be read from the document.  However when we save the GUID the meshIds will no longer be relavent to mDocumentGUID.
            //We should avoid making the file too confusing to fix these problems.
            IStream guidStorage = (IStream)mSwModelDoc.IGet3rdPartyStorage(mDocumentGUIDStorageID, true);
            if (guidStorage == null)
            {
                mSwModelDoc.IRelease3rdPartyStorage(mDocumentGUIDStorageID);
                throw new Exception("GUID Storage Stream was null when retrieving to save a mesh");
            }
            if (guidStorage != null)
            {
                byte[] docGUID = System.Text.Encoding.ASCII.GetBytes(mDocumentGUID);
                guidStorage.Write(docGUID, docGUID.Length, (IntPtr)(0));
            }
            mSwModelDoc.IRelease3rdPartyStorage(mDocumentGUIDStorageID);
        }

        /// <summary>
        /// Returns false both when the file has no mesh storage and when the stored data fails to
        /// load; a nonzero result from LoadMeshesFromStream counts as failure.
        /// </summary>
        private bool LoadMeshes()
        {
            mLoadFromStorageFinished = true;
            IStream meshStorage = (IStream)mSwModelDoc.IGet3rdPartyStorage(mStorageID, false);

            //Data will be saved into SolidWorks storage area
            if (meshStorage == null)
            {
                mSwModelDoc.IRelease3rdPartyStorage(mStorageID);
                return false;
            }

            ShowPLMeshProgressBar();
            UpdatePLMeshProgressBar(20);
            int result = PLMesh.LoadMeshesFromStream(mDocumentGUID, ref mDocumentMeshes, meshStorage);
            HidePLMeshProgressBar();
            if (result != 0)
            {
                MessageBox.Show("This Document has corrupted mesh data", "Import Mesh Failed", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                mSwModelDoc.IRelease3rdPartyStorage(mStorageID);
                return false;
            }

            mSwModelDoc.IRelease3rdPartyStorage(mStorageID);
            return result == 0;
        }

        /// <summary>
        /// Reads exactly as many bytes as a freshly formatted GUID string takes, such as 36 for the
        /// "D" format, so the stored value must have that length. Without a stream the GUID is left
        /// unchanged.
        /// </summary>
        private void LoadGUID()
        {
            //Data will be saved into SolidWorks storage area
            IStream guidStorage = (IStream)mSwModelDoc.IGet3rdPartyStorage(mDocumentGUIDStorageID, false);
            if (guidStorage != null)
            {
                byte[] guidChars = new byte[Encoding.ASCII.GetBytes(Guid.NewGuid().ToString()).Length];
                guidStorage.Read(guidChars, guidChars.Length, (IntPtr)(0));
                mDocumentGUID = System.Text.Encoding.ASCII.GetString(guidChars);
                Log.I.Info("Loading the existing GUID data : " + mDocumentGUID);
            }
            mSwModelDoc.IRelease3rdPartyStorage(mDocumentGUIDStorageID);
        }

        /// <summary>
        /// Called both on open and from the storage events. The document ID is taken only while it
        /// is still the default, and the stored GUID is read only before the first load finishes.
        /// </summary>
        public int LoadDocumentMeshes(int documentId)
        {
            //Set the unique ID of the DocumentManager owned ID of this document.
            //Makes no sense the change this if it has changed.
            if (mDocumentId == SwAddin.DEFAULT_DOCUMENT_ID)
            {
                mDocumentId = documentId;
            }
            //This brings forth the persistent identification of a document.
            if (mLoadFromStorageFinished == false)
            {
                LoadGUID();
            }
            //LoadGUID might set the mDocumentGUID from an empty string to a valid GUID
            if (mLoadFromStorageFinished == false && !string.IsNullOrEmpty(mDocumentGUID))
            {
                //We need to control the load order of the document.  This method, DocumentClosed, OnSaveToStorage, and OnLoadFromStorage.
                //If any of these functions get called on the load order of a document the GUID will be handled poorly.
                //This means that if a document (base, assembly, component, etc) gets loaded first then mDocumentGUID == "" during a save event and it will skip saving the GUID.  This causes a mess.
                //mLoadFromStorageFinished is the protection again the GUID being saved properly.
                //If that hasn't happened then OnSaveToStorage will call LoadDocumentMeshes.  This function will then load the GUID if it exists, because a document is closing
                //it will remove it from the list of docs and if it doesn't and was just closed then it is likely that we are opening that same document again so we want to generate another GUID.
                //Finding a Doc in mDocs with the same GUID means that we need to generate another one and we are going to assume that the GUID hasn't been initilized yet!
                foreach (Document existingDoc in SwAddin.mDocumentManager.mDocs.Values.Cast<Document>().ToList())
                {
                    if (existingDoc != null)
                    {
                        if (existingDoc.mDocumentGUID == mDocumentGUID)
                        {
                            //if document's absolute path is not identical to existing document's, generate new GUID
                            if (SwAddin.mDocumentManager.isModelDocSame(existingDoc.mSwModelDoc, mSwModelDoc) == false)
                            {
                                mDocumentGUID = GenerateGUIDString();
                            }
                        }
                    }
                }
            }
            //The Document is instantiated. just attach view and update visibility
            if (mLoadFromStorageFinished && mDocumentMeshes.Count > 0)
            {
                AttachDocumentMeshesToDependentViews(this);
                return 0;
            }

            //If mLoadFromStorageFinished is false and the Meshes were successfully loaded then attach the meshes and update the visibility of the box.
            if (!LoadMeshes())
                return 0;

            AttachDocumentMeshesToDependentViews(this);
            mSwModelDoc.GraphicsRedraw2();

            // Updates NEXT_MESH_ID to avoid mesh confusion on adding a mesh with assigning mesh ID from 1.
            foreach (PLMesh loadedMesh in mDocumentMeshes)
            {
                int loadedID = loadedMesh.GetMeshID();
                if (Document.NEXT_MESH_ID <= loadedID)
                {
                    Document.NEXT_MESH_ID = loadedID + 1;
                }
            }
            SwAddin.I.UpdateVisibleBox();
            mSwModelDoc.ViewZoomtofit2();
            // Forces a collection after a large load so released mesh buffers are freed right
            // away.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Log.I.Info("Loaded meshes in the document");
            return 0;
        }

        /// <summary>
        /// Saves only when meshes changed, on import or on deletion through the feature tree.
        /// </summary>
        public virtual int OnSaveToStorage()
        {
            if (!mDocumentMeshModified)
                return 0;
            
            // Meshes are saved before the GUID; if SaveGUID throws, the mesh data is already
            // written.
            SaveMeshes();
            SaveGUID();
            return 0;
        }

        public virtual int OnLoadFromStorage()
        {
            return LoadDocumentMeshes(SwAddin.DEFAULT_DOCUMENT_ID);
        }

        #endregion


        #region Event Handling

        /// <summary>
        /// Called when this Document Closes
        /// </summary>
        public event EventHandler<bool> DocumentClosed;

        //Attach to all the events in solidworks
        public virtual void AttachEventHandlers()
        {
        }

        /// <summary>
        /// Detach from all the events of the document.
        /// Removes the mesh from every view.
        /// </summary>
        public virtual void DetachEventHandlers()
        {
            DetachMeFromAllViews();
        }

        public void DetachOwnedView()
        {
            mOwnedView = null;
        }
        //Detaches the Meshes from every view including mOwnedView
        //clears mViews.
        public void DetachMeFromAllViews()
        {
            // A copy of the values is iterated because DetachView removes entries from mViews.
            if (mViews.Count != 0)
            {
                foreach (DocumentView dv in mViews.Values.Cast<DocumentView>().ToList())
                {
                    DetachView(dv);
                }
                mViews.Clear();
            }
            if (mOwnedView != null)
            {
                // The owned view is disposed here, unlike views that are only detached.
                mOwnedView.Dispose(); 
                mOwnedView = null;
            }
        }

        /// <summary>
        /// Only attach a new view if it is not already in the list
        /// </summary>
        /// <param name="docView"></param>
        public void AttachView(DocumentView docView)
        {
            if (!mViews.ContainsKey(docView.view))
            {
                mViews.Add(docView.view, docView);
            }
        }
        /// <summary>
        /// Only remove the saved view if it exists.
        /// </summary>
        /// <param name="docView"></param>
        public void DetachView(DocumentView docView)
        {
            if (mViews.ContainsKey(docView.view))
            {
                mViews.Remove(docView.view);
            }
        }
        /// <summary>
        /// Returns the title of the document, or an empty string if it can't be read.
        /// </summary>
        /// <returns></returns>
        public string GetDocumentName()
        {
            if (mSwModelDoc == null)
                return "";
            try
            {
                return mSwModelDoc.GetTitle();
            }
            catch (Exception e)
            {
                Log.I.Error(e.Message);
                return "";
            }
        }

        public List<PLMesh> GetDocumentMeshes()
        {
            return mDocumentMeshes;
        }

        /// <summary>
        /// Is attached to document's OnNewSelection event
        /// Listens to new selections to check for the 3D Scan Overlay preview
        /// </summary>
        /// <returns></returns>
        public int Doc_OnNewSelection()
        {
            jallaRen.SwAddin.I.OnNewSelection();
            return 0;
        }

        public virtual Feature FeatureByName(string featureName)
        {
            return null;
        }

        #endregion

        #region Rendering
        /// <summary>
        /// Get a sldWorks.bdo.modelDoc2 and this returns its GUID in mDocs.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public string GetDocumentGUID(ModelDoc2 doc)
        {
            // The result comes from whatever document the manager maps to doc, and is empty if
            // none is mapped.
            string documentGUID = "";
            Document document = (Document)SwAddin.mDocumentManager.mDocs[doc];
            if (document != null)
            {
                documentGUID = document.mDocumentGUID;
            }
            return documentGUID;
        }

        protected string GenerateGUIDString()
        {
            return Guid.NewGuid().ToString();
        }


        public PLMesh GetMesh(int meshId)
        {
            foreach (PLMesh m in mDocumentMeshes)
            {
                if (m.GetMeshID() == meshId)
                    return m;
            }
            return null;
        }

        /// <summary>
        /// Removes only the first mesh with the ID; the loop returns at once, so removing during
        /// the foreach does not throw.
        /// </summary>
        public bool DeleteMesh(int meshId)
        {
            foreach (PLMesh m in mDocumentMeshes)
            {
                if (m.GetMeshID() == meshId)
                {
                    mDocumentMeshes.Remove(m);
                    return true;
                }
            }
            return false;
        }

        protected bool RemoveMeshFromRenders(int meshId)
        {
            foreach (DocumentView dv in mViews.Values.Cast<DocumentView>().ToList())
            {
                if (dv != null)
                    dv.mRender.DeleteMesh(mDocumentId, mDocumentGUID, meshId);
            }
            return true;
        }

        protected void AttachDocumentMeshesToDependentViews(Document docHandler)
        {
            foreach (DocumentView dv in mViews.Values.Cast<DocumentView>().ToList())
            {
                foreach (PLMesh plMesh in docHandler.mDocumentMeshes)
                {
                    // Meshes are not added while the GUID is empty, since renders are keyed by
                    // document ID, GUID and mesh ID.
                    if (!dv.mRender.ContainsMesh(docHandler.mDocumentId, docHandler.mDocumentGUID, plMesh.GetMeshID()))
                    {
                        if (docHandler.mDocumentGUID != "")
                        {
                            dv.mRender.AddMesh(plMesh);
                            docHandler.AttachView(dv);
                        }
                    }
                }
            }

            SwAddin.I.UpdateVisibleBox();
            mSwModelDoc.GraphicsRedraw2();
        }
        protected void AttachMeshToDependentViews(PLMesh plMesh)
        {
            foreach (DocumentView dv in mViews.Values.Cast<DocumentView>().ToList())
            {
                if (!dv.mRender.ContainsMesh(mDocumentId, mDocumentGUID, plMesh.GetMeshID()))
                {
                    if (mDocumentGUID != "")
                        dv.mRender.AddMesh(plMesh);
                }
            }

            SwAddin.I.UpdateVisibleBox();
            mSwModelDoc.GraphicsRedraw2();
        }

        /// <summary>
        /// Creates a default model view and attaches it to this document.
        /// This could modify the mViews Hashtable if the new DocumentView isn't added
        /// because it exists or because its from a different configuration than the active config.
        /// Calls AttachDocumentMeshesToDependentViews so the meshes are attached to the new view.
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public virtual bool CreateRootModelView(IModelView view)
        {
            // Checks whether the IModelView is already a key; AttachView keys by docView.view.
            if (!mViews.Contains(view))
            {
                mOwnedView = new DocumentView(this);
                mOwnedView.AttachEventHandlers();
                AttachView(mOwnedView);
                AttachDocumentMeshesToDependentViews(this);
                if (this is AssemblyDocument)
                {
                    ((AssemblyDocument)this).mSuccesfullyLoadedComponents = false;
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Finds the view to display the progress bar in.
        /// </summary>
        /// <returns>Returns the ModelView that is used to display Progress</returns>
        private ModelView GetAvailableProgressView()
        {
            ModelView viewProgress = null;
            //If this component has a DocumentView then show in the owned view
            if (mOwnedView != null)
            {
                viewProgress = mOwnedView.view;
            }
            //If there are any DocumentViews then call show on that.
            else if (mViews.Count > 0)
            {
                object[] keyList = new object[mViews.Count];
                mViews.Keys.CopyTo(keyList, 0);
                foreach (object o in keyList)
                {
                    viewProgress = (ModelView)o;
                    break;
                }
            }
            return viewProgress;
        }
        /// <summary>
        /// The mesh gets an ID only after a successful import; failed imports consume no ID. The
        /// importer centres only when centerMesh is set, and centerMesh then applies a further
        /// centering transform.
        /// </summary>
        public bool ImportMesh(string fileName, float meshScale, bool centerMesh, bool doFilter, int uniformFilterSpacing, bool doNormalEstimation, ref int meshId)
        {
            PLMesh plMesh = new PLMesh();

            ShowPLMeshProgressBar();

            bool importResult = plMesh.ImportMesh(mDocumentGUID, fileName, meshScale, centerMesh, doFilter, uniformFilterSpacing, doNormalEstimation);

            HidePLMeshProgressBar();

            if (importResult == true)
            {
                if (centerMesh == true)
                {
                    plMesh.TransformCenterMesh();
                    plMesh.TransformApply();
                }

                plMesh.SetMeshID(NEXT_MESH_ID++);
                meshId = plMesh.GetMeshID();
				
                mDocumentMeshes.Add(plMesh);
                AttachMeshToDependentViews(plMesh);
                mDocumentMeshModified = true;
            }
            
            //Just in case
            HidePLMeshProgressBar();
            SwAddin.I.UpdateVisibleBox();
            return importResult;
        }

        public float GetDocumentScale()
        {
            ModelDocExtension thisDocumentExtension = mSwModelDoc.Extension;
            // Indexed by the swLengthUnit_e value. Units outside the table fall back to a scale of
            // 1.
            MeshScale[] sizeScales = { MeshScale.Millimeter, MeshScale.Centimeter, MeshScale.Meter, MeshScale.Inch, MeshScale.Foot, MeshScale.Inch, MeshScale.Micrometer, MeshScale.Micrometer, MeshScale.Micrometer, MeshScale.Millimeter, MeshScale.Microinch };
            swLengthUnit_e currentUnit = (swLengthUnit_e)thisDocumentExtension.GetUserPreferenceInteger((int)swUserPreferenceIntegerValue_e.swUnitsLinear, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);

            if ((int)currentUnit >= 0 && (int)currentUnit < sizeScales.Length)
            {
                return SwAddin.I.Render.GetScaleValue(sizeScales[(int)currentUnit]);
            }
            return 1.0f;
        }

        public int Doc_OnUndoPost()
        {
            if (featureTreeMeshModified == true)
            {
                SwAddin.I.DeleteCorruptedMeshes(false, true);
                featureTreeMeshModified = false;
            }
            return 0;
        }

        public int Doc_OnDeleteItem(int EntityType, string itemName)
        {
            //This if statement is only for checking whether the mesh was deleted (not suppressed)
            if (mXTract3DMeshDeletionChecker == true)
            {
                mSwModelDoc.SetSaveFlag();
                featureTreeMeshModified = true;
            }

            return 0;
        }

        public int Doc_OnDeleteItemPre(int EntityType, string itemName)
        {
            return OnDeleteItemPre(EntityType, itemName, mDocumentId);
        }

        /// <summary>
        /// Only features that belong to this add-in are handled. If MeshId cannot be read, meshId
        /// stays -1 and no mesh matches.
        /// </summary>
        public int OnDeleteItemPre(int EntityType, string itemName, int documentId)
        {
            if (EntityType != (int)swNotifyEntityType_e.swNotifyFeature)
                return 0;

            Feature feature = FeatureByName(itemName);
            if (feature == null)
                return 0;
            MacroFeatureData data;
            if (SwAddin.I.IsJALLARENFeature(feature, out data) == false)
                return 0;
            
            
            int meshId = -1;
            data.GetIntegerByName("MeshId", out meshId);
            RemoveMeshFromRenders(meshId);
            DeleteMesh(meshId);
            mDocumentMeshModified = true;

            SwAddin.I.UpdateVisibleBox();

            mXTract3DMeshDeletionChecker = true;
            
            return 0;
        }

        public int Doc_SuppressionStateChangeNotify(Feature Feature, int NewSuppressionState, int PreviousSuppressionState, int ConfigurationOption, ref object ConfigurationNames)
        {
            Document doc;
            PLMesh mesh;
            if (!SwAddin.I.FeatureToMesh(Feature, out doc, out mesh))
                return 0;
            RenderMode renderMode = RenderMode.Normal;
            // Any state other than suppress, including unsuppress, returns the mesh to Normal
            // rendering.
            if ((swFeatureSuppressionAction_e)NewSuppressionState == swFeatureSuppressionAction_e.swSuppressFeature)
                renderMode = RenderMode.Hidden;
            mesh.SetRenderMode(renderMode);
            return 0;
        }

        /// <summary>
        /// Assumes mOwnedView is set; it is null until CreateRootModelView runs.
        /// </summary>
        protected int Doc_ActiveViewChangeNotify()
        {
            mOwnedView.RefreshView();
            return 0;
        }

        //This process MUST be done after a document view has been established.
        protected int Doc_DestroyNotify2(int DestroyType)
        {
            swDestroyNotifyType_e destroyType = (swDestroyNotifyType_e)DestroyType;
            if (DocumentClosed != null)
            {
                // True means the document was destroyed, false that it was only hidden; other
                // destroy types raise no event.
                switch (destroyType)
                {
                    case swDestroyNotifyType_e.swDestroyNotifyDestroy:
                        DocumentClosed(this, true);
                        break;
                    case swDestroyNotifyType_e.swDestroyNotifyHidden:
                        DocumentClosed(this, false);
                        break;
                }
            }
            return 0;
        }

        #endregion
        #region Progress Bar
        protected void ShowPLMeshProgressBar()
        {
            ModelView viewProgress = GetAvailableProgressView();
            if (viewProgress == null)
                return;
            PLMesh.ShowStandaloneProgressBar((IntPtr)viewProgress.GetViewHWnd());
        }
        protected void HidePLMeshProgressBar()
        {
            PLMesh.HideStandaloneProgressBar();
        }
        protected void UpdatePLMeshProgressBar(int pos)
        {
            PLMesh.UpdateStandaloneProgressBar(pos);
        }
        #endregion
    }


}
