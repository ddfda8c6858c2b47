/*
 * Keeps a table of the open SolidWorks models, each key a ModelDoc2 and each value the Document
 * that wraps it, and keeps the active Document in step with application events. AttachSwEvents
 * hooks the handlers below onto swApp. Load, open and new events add models that are not yet
 * tracked. The open-pre, open and new-pre notifications set a flag; the next load, open-post or
 * new notification uses it once to give the active Document a root view. Command pre-notifications
 * warn before undoing a mesh deletion and refuse to delete a mesh from another document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using System.Collections;

namespace jallaRen
{
    public class DocumentManager
    {
        /// <summary>
        /// Command ids that OnCommandOpenPre compares with its first argument to choose the undo or
        /// delete branch.
        /// </summary>
        const int UndoCommand = 586;
        const int DeleteCommand = 16;

        SolidWorks.Interop.sldworks.SldWorks swApp;
        public Document mActiveDoc { get; private set; }
        /// <summary>
        /// Indexing such as in GetActiveDocument finds an entry only when the key matches by Equals
        /// and hash code. AddNewDocument and OnDocChange instead compare keys with swApp.IsSame.
        /// </summary>
        public System.Collections.Hashtable mDocs { get; private set; } = new System.Collections.Hashtable();
        /// <summary>
        /// Set by the open-pre, open and new-pre handlers, and cleared by UpdateParentDocumentView
        /// after a single check.
        /// </summary>
        bool mNeedToResetParentDocument = false;

        public DocumentManager(SolidWorks.Interop.sldworks.SldWorks works)
        {
            swApp = works;
            mNeedToResetParentDocument = false;
        }
        /// <summary>
        /// Unhooks only the tracked documents; the swApp handlers stay attached unless
        /// DetachSwEvents has run.
        /// </summary>
        ~DocumentManager()
        {
            foreach(Document d in documents())
            {
                d.DetachEventHandlers();
                d.DocumentClosed -= Document_DocumentClosed;
            }
        }
        /// <summary>
        /// Each call adds one more subscription of every handler, so calling this twice makes every
        /// handler run twice per event.
        /// </summary>
        public void AttachSwEvents()
        {
            swApp.ActiveDocChangeNotify += OnDocChange;
            swApp.ActiveModelDocChangeNotify += OnModelChange;
            swApp.DocumentLoadNotify2 += OnDocLoad;
            swApp.FileOpenPreNotify += OnFileOpenPreNotify;
            swApp.FileOpenNotify2 += OnFileOpenNotify;
            swApp.FileOpenPostNotify += FileOpenPostNotify;
            swApp.FileNewPreNotify += OnFileNewPre;
            swApp.FileNewNotify2 += OnFileNew;
            swApp.CommandOpenPreNotify += OnCommandOpenPre;
        }
        /// <summary>
        /// Also detaches the tracked documents, as the finalizer does.
        /// </summary>
        public void DetachSwEvents()
        {
            swApp.ActiveDocChangeNotify -= OnDocChange;
            swApp.ActiveModelDocChangeNotify -= OnModelChange;
            swApp.DocumentLoadNotify2 -= OnDocLoad;
            swApp.FileOpenPreNotify -= OnFileOpenPreNotify;
            swApp.FileOpenNotify2 -= OnFileOpenNotify;
            swApp.FileOpenPostNotify -= FileOpenPostNotify;
            swApp.FileNewPreNotify -= OnFileNewPre;
            swApp.FileNewNotify2 -= OnFileNew;
            swApp.CommandOpenPreNotify -= OnCommandOpenPre;
            foreach (Document d in documents())
            {
                d.DetachEventHandlers();
                d.DocumentClosed -= Document_DocumentClosed;
            }
        }
        /// <summary>
        /// Returns a copied list, so callers can loop over it even if mDocs changes during the
        /// loop.
        /// </summary>
        List<Document> documents()
        {
            return mDocs.Values.Cast<Document>().ToList();
        }
        List<ModelDoc2> modelDocs()
        {
            return mDocs.Keys.Cast<ModelDoc2>().ToList();
        }
        /// <summary>
        /// True only when SolidWorks reports the two objects as the same object; two different
        /// references to one model still compare equal.
        /// </summary>
        public bool isModelDocSame(SolidWorks.Interop.sldworks.ModelDoc2 source, SolidWorks.Interop.sldworks.ModelDoc2 modDoc)
        {
            return swApp.IsSame(modDoc, source) == (int)SolidWorks.Interop.swconst.swObjectEquality.swObjectSame;
        }
        /// <summary>
        /// Returns null when nothing is active or the active model has no entry in mDocs, because
        /// the Hashtable indexer gives null for a missing key.
        /// </summary>
        public Document GetActiveDocument()
        {
            if (swApp.ActiveDoc == null)
                return null;
            object objDoc = mDocs[(SolidWorks.Interop.sldworks.IModelDoc2)swApp.ActiveDoc]; 
            if (objDoc == null)
                return null;
            return (Document)objDoc;
        }
        /// <summary>
        /// Does nothing when GetActiveDocument returns null.
        /// </summary>
        public void SetActiveDocumentModified()
        {
            Document doc = GetActiveDocument();
            if (doc == null)
                return;
            doc.mDocumentMeshModified = true;
        }
        public event EventHandler<Document> ActiveDocument_Changed;
        /// <summary>
        /// Does nothing when any tracked key is the same model, so repeated load or new events do
        /// not add duplicates. It also does nothing when ConstructDocument returns null.
        /// </summary>
        public void AddNewDocument(SolidWorks.Interop.sldworks.ModelDoc2 modDoc)
        {
            if(!modelDocs().Exists(x=> isModelDocSame(x, modDoc)))
            {
                Document doc = Document.ConstructDocument(modDoc);
                if(doc != null)
                {
                    mDocs.Add(modDoc, doc);
                    doc.AttachEventHandlers();
                    doc.DocumentClosed += Document_DocumentClosed;
                }
            }
        }
        /// <summary>
        /// Walks the application's document chain, from GetFirstDocument through GetNext. It raises
        /// ActiveDocument_Changed for the model that is the same as swApp.ActiveDoc.
        /// </summary>
        public void AddExistingDocuments()
        {
            for (SolidWorks.Interop.sldworks.ModelDoc2 modDoc = (SolidWorks.Interop.sldworks.ModelDoc2)swApp.GetFirstDocument(); modDoc != null; modDoc = (SolidWorks.Interop.sldworks.ModelDoc2)modDoc.GetNext())
            {
                this.AddNewDocument(modDoc);
                if(isModelDocSame(modDoc, swApp.ActiveDoc))
                {
                    Document doc = mDocs[modDoc] as Document;
                    mActiveDoc = doc;
                    ActiveDocument_Changed?.Invoke(this, doc);
                }
            }
        }
        /// <summary>
        /// Matches a tracked Document's name against the model title, not the model object, and
        /// skips null entries.
        /// </summary>
        public bool FindDocumentHandlerByName(SolidWorks.Interop.sldworks.ModelDoc2 modDoc)
        {
            foreach (Document d in documents())
            {
                if (d !=null && d.GetDocumentName() == modDoc.GetTitle())
                    return true;
            }
            return false;
        }
        /// <summary>
        /// If the active model is not tracked, mActiveDoc keeps its old value. This handler does
        /// not raise ActiveDocument_Changed.
        /// </summary>
        public int OnDocChange()
        {
            ModelDoc2 activeDoc = swApp.ActiveDoc as ModelDoc2;
            if (activeDoc != null)
            {
                ModelDoc2 modDoc = modelDocs().FirstOrDefault(x => isModelDocSame(activeDoc, x));
                if (modDoc != null)
                {
                    Document doc = mDocs[modDoc] as Document;
                    mActiveDoc = doc;
                    if (mActiveDoc.mOwnedView != null)
                        mActiveDoc.mOwnedView.RefreshView();
                }
            }
                
            return 0;
        }
        /// <summary>
        /// Scans every open model, not only the one named by docTitle. The Contains test uses the
        /// hash key, and AddNewDocument still checks with IsSame.
        /// </summary>
        public int OnDocLoad(string docTitle, string docPath)
        {
            for (ModelDoc2 modDoc = (ModelDoc2)swApp.GetFirstDocument(); modDoc != null; modDoc = (ModelDoc2)modDoc.GetNext())
            {
                if (!mDocs.Contains(modDoc))
                    AddNewDocument(modDoc);
            }
            UpdateParentDocumentView();
            return 0;
        }
        /// <summary>
        /// Only e set to true removes the Document. Both the event and the SolidWorks handlers are
        /// unhooked first, and the table entry is removed only if the model reference is still set.
        /// </summary>
        void Document_DocumentClosed(object sender, bool e)
        {
            if (e)
            {
                Document doc = sender as Document;
                doc.DetachEventHandlers();
                doc.DocumentClosed -= Document_DocumentClosed;
                if(doc.mSwModelDoc != null)
                    mDocs.Remove(doc.mSwModelDoc);
            }
        }
        int OnFileOpenPreNotify(string FileName)
        {
            mNeedToResetParentDocument = true;
            return 0;
        }
        int OnFileOpenNotify(string FileName)
        {
            mNeedToResetParentDocument = true;
            return 0;
        }
        /// <summary>
        /// Uses the flag set by the two earlier open handlers, so a pre, open, post sequence
        /// creates at most one root view.
        /// </summary>
        int FileOpenPostNotify(string FileName)
        {
            UpdateParentDocumentView();
            return 0;
        }
        public int OnFileNewPre(int docType, string templateName)
        {
            mNeedToResetParentDocument = true;
            return 0;
        }
        public int OnFileNew(object newDoc, int docType, string templateName)
        {
            // The new document is added first, so that it gets its root view from this call.
            AddNewDocument(newDoc as ModelDoc2);
            UpdateParentDocumentView();
            return 0;
        }
        /// <summary>
        /// The flag is cleared whether or not a view was created. If a Document already has
        /// mOwnedView, it keeps that view.
        /// </summary>
        void UpdateParentDocumentView()
        {
            if (mNeedToResetParentDocument)
            {
                // Null when no document is active or the active one is not tracked yet, and that
                // case is skipped.
                Document doc = GetActiveDocument();
                if (doc != null && doc.mOwnedView == null)
                    doc.CreateRootModelView(((SolidWorks.Interop.sldworks.IModelDoc2)swApp.ActiveDoc).ActiveView);
                mNeedToResetParentDocument = false;
            }
        }
        public void FlagActiveDocumentModified()
        {
            Document doc = GetActiveDocument();
            if(doc != null)
            {
                doc.mDocumentMeshModified = true;
            }
        }
        /// <summary>
        /// Always returns true, even when modDoc was not in the table, because Hashtable.Remove
        /// ignores a missing key.
        /// </summary>
        public bool RemoveDocumentFromOpenDocs(ModelDoc2 modDoc)
        {
            mDocs.Remove(modDoc);
            return true;
        }
        /// <summary>
        /// Asks every tracked Document to drop the view; each Document handles a view it does not
        /// hold by itself.
        /// </summary>
        public void RemoveViewFromAllDocuments(DocumentView view)
        {
            foreach (Document d in documents())
                d.DetachView(view);
        }
        /// <summary>
        /// Subscribed, but it does nothing apart from returning 0.
        /// </summary>
        public int OnModelChange()
        {
            return 0;
        }
        /// <summary>
        /// Returns 0 in every case except the refused deletion, which is the only path that returns
        /// -1.
        /// </summary>
        public int OnCommandOpenPre(int command, int userCommand)
        {
            if (command == UndoCommand)
            {
                // When user hits undo, let's check if the last user action is deleting SwAddin mesh feature
                Document doc = GetActiveDocument();
                if(doc != null && doc.mXTract3DMeshDeletionChecker)
                {
                    MessageBox.Show("You have deleted XTract3D Geometry previously. Undoing deletion will cause you to have broken mesh in the feature tree.\n\nPlease delete XTract3D Feature and reimport.", "Undoing deleted XTract Geometry detected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Clears the flag after a single warning, so the next undo passes silently;
                    // the undo itself still goes ahead with 0.
                    doc.mXTract3DMeshDeletionChecker = false;
                    return 0;
                }
            }
            else if (command == DeleteCommand)
            {
                Document doc = GetActiveDocument();
                if (doc == null)
                    return 0;
                // Takes no action when no mesh is selected; the check that follows applies only to
                // a selected mesh.
                PL.PLMesh mesh = SwAddin.I.GetSelectedMesh();
                if (mesh == null)
                    return 0;
                // A selected mesh whose document GUID differs from the active Document's GUID
                // belongs to another document, such as a component, so the delete is refused.
                if(doc.mDocumentGUID != mesh.DocumentGUID())
                {
                    MessageBox.Show("Deleting XTract3D Geometry of other document is prohibited. Please open the document separately and delete in there.", "Deleting XTract3D Geometry of Components", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
            }
            return 0;
        }
    }
}
