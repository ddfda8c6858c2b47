/*
 * AssemblyDocument wraps a SolidWorks assembly and keeps the renderer's meshes for its components
 * in step with assembly events. AttachEventHandlers hooks the handlers here to the assembly's
 * notifications. Adding a component reloads meshes for every component, deleting one removes its
 * meshes from the owned view, and hiding one switches its render mode. Component documents are
 * looked up in SwAddin.mDocumentManager.mDocs by their ModelDoc2. After a file is read, loading is
 * deferred: OnLoadFromStorage arms mReadyToLoadComponents, and AssemblyLazyLoadComponents later
 * runs LoadAllComponents once.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using PL;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorksTools;
using SolidWorksTools.File;
using System;
using System.Windows.Forms;
using Win32 = Microsoft.Win32;

namespace jallaRen
{
    /// <summary>
    /// Assembly-specific Document that reaches components through AssemblyDoc and tracks deferred
    /// component loading with two public flags.
    /// </summary>
    public class AssemblyDocument : Document
    {
        /// <summary>
        /// mSwModelDoc cast to AssemblyDoc in the constructor, used for component queries and for
        /// event subscription.
        /// </summary>
        AssemblyDoc doc;

        /// <summary>
        /// Set by OnLoadFromStorage and by a failed document lookup in LoadAllComponents;
        /// AssemblyLazyLoadComponents loads only while it is true.
        /// </summary>
        public bool mReadyToLoadComponents;
        /// <summary>
        /// True after LoadAllComponents finishes or finds no components; cleared by a failed lookup
        /// or a successful CreateRootModelView.
        /// </summary>
        public bool mSuccesfullyLoadedComponents;

        public AssemblyDocument(ModelDoc2 modDoc) : base(modDoc)
        {
            doc = (AssemblyDoc)mSwModelDoc;
            mReadyToLoadComponents = false;
            mSuccesfullyLoadedComponents = false;
        }

        /// <summary>
        /// Features go to the shared Doc_OnDeleteItemPre; components are matched to itemName by
        /// Name; any other entity type does nothing and returns 0.
        /// </summary>
        public int Assembly_OnDeleteItemPre(int EntityType, string itemName)
        {
            if (EntityType == (int)swNotifyEntityType_e.swNotifyFeature)
            {
                return Doc_OnDeleteItemPre(EntityType, itemName);
            }
            else if (EntityType == (int)swNotifyEntityType_e.swNotifyComponent)
            {
                // Passing false asks for components at every level of the assembly, not only the
                // top-level ones.
                object[] components = doc.GetComponents(false);
                if (components == null || components.Length == 0)
                {
                    return 0;
                }

                foreach (Component2 component in components)
                {
                    // The loop does not stop at the first match, so every component with this name
                    // is handled.
                    if (component.Name != itemName)
                    {
                        continue;
                    }

                    ModelDoc2 modDoc = component.GetModelDoc2();

                    // Components with no model document (suppressed or lightweight) or no
                    // registered one are skipped, so their meshes stay where they are.
                    var document = modDoc == null ? null : (Document)SwAddin.mDocumentManager.mDocs[modDoc];
                    if (document != null)
                    {
                        var meshes = document.GetDocumentMeshes();

                        // Without an owned view there is no renderer to remove meshes from, so
                        // nothing is deleted.
                        if (mOwnedView != null)
                        {
                            foreach (var mesh in meshes)
                            {
                                // A mesh is identified to the renderer by its document's id and
                                // GUID together with its own mesh id.
                                mOwnedView.mRender.DeleteMesh(document.mDocumentId, document.mDocumentGUID, mesh.GetMeshID());
                            }
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Always returns true, even when the base call fails; only a successful base call clears
        /// mSuccesfullyLoadedComponents.
        /// </summary>
        public override bool CreateRootModelView(IModelView view)
        {
            if (base.CreateRootModelView(view))
            {
                mSuccesfullyLoadedComponents = false;
            }
            return true;
        }
        /// <summary>
        /// Each subscription needs a matching removal in DetachEventHandlers; pre-delete goes to
        /// Assembly_OnDeleteItemPre and save/load to the overrides in this class.
        /// </summary>
        public override void AttachEventHandlers()
        {
            doc.NewSelectionNotify += Doc_OnNewSelection;
            doc.UndoPostNotify += Doc_OnUndoPost;
            doc.DeleteItemNotify += Doc_OnDeleteItem;
            doc.DeleteItemPreNotify += Assembly_OnDeleteItemPre;
            doc.SuppressionStateChangeNotify += Doc_SuppressionStateChangeNotify;
            doc.ActiveViewChangeNotify += Doc_ActiveViewChangeNotify;
            doc.DestroyNotify2 += Doc_DestroyNotify2;
            doc.SaveToStorageNotify += OnSaveToStorage;
            doc.LoadFromStorageNotify += OnLoadFromStorage;
            doc.AddItemNotify += AssemblyDoc_OnAddNewItem;
            doc.ComponentStateChangeNotify2 += ComponentStateChangeNotify2;
            doc.ComponentStateChangeNotify += ComponentStateChangeNotify;
            doc.ComponentDisplayStateChangeNotify += ComponentDisplayStateChangeNotify;
            doc.ComponentVisualPropertiesChangeNotify += ComponentVisualPropertiesChangeNotify;
        }
        public override void DetachEventHandlers()
        {
            doc.NewSelectionNotify -= Doc_OnNewSelection;
            doc.UndoPostNotify -= Doc_OnUndoPost;
            doc.DeleteItemNotify -= Doc_OnDeleteItem;
            doc.DeleteItemPreNotify -= Assembly_OnDeleteItemPre;
            doc.SuppressionStateChangeNotify -= Doc_SuppressionStateChangeNotify;
            doc.ActiveViewChangeNotify -= Doc_ActiveViewChangeNotify;
            doc.DestroyNotify2 -= Doc_DestroyNotify2;
            doc.SaveToStorageNotify -= OnSaveToStorage;
            doc.LoadFromStorageNotify -= OnLoadFromStorage;
            doc.AddItemNotify -= AssemblyDoc_OnAddNewItem;
            doc.ComponentStateChangeNotify2 -= ComponentStateChangeNotify2;
            doc.ComponentStateChangeNotify -= ComponentStateChangeNotify;
            doc.ComponentDisplayStateChangeNotify -= ComponentDisplayStateChangeNotify;
            doc.ComponentVisualPropertiesChangeNotify -= ComponentVisualPropertiesChangeNotify;
            base.DetachEventHandlers();
        }
        public override Feature FeatureByName(string featureName)
        {
            return ((AssemblyDoc)mSwModelDoc).FeatureByName(featureName);
        }

        /// <summary>
        /// Any added component triggers a reload of meshes for all components, not only the new
        /// one; other item types are ignored.
        /// </summary>
        public int AssemblyDoc_OnAddNewItem(int entityType, string itemName)
        {
            if (entityType == (int)swNotifyEntityType_e.swNotifyComponent)
            {
                LoadAllComponents((AssemblyDoc)mSwModelDoc);                
            }

            return 0;
        }

        /// <summary>
        /// Load all the component meshes
        /// </summary>
        public int LoadAllComponents(AssemblyDoc doc)
        {
            object[] components = doc.GetComponents(false);
            if (components == null || components.Length == 0)
            {
                // An empty assembly counts as loaded.
                mSuccesfullyLoadedComponents = true;
                return 0;
            }

            int iRetVal = 0; // OK.
            int componentCount = components.Length;

            // Each component moves the bar by an equal share of 100, also with more than 100
            // components.
            double progressbar_increment = 100.0 / componentCount;
            double prev_progress = 0;

            ShowPLMeshProgressBar();

            foreach (Component2 component in components)
            {
                ModelDoc2 modDoc = component.GetModelDoc2();

                // Components without a model document are skipped and do not advance the bar, so
                // it can stop short of 100.
                if (modDoc != null)
                {
                    var document = (Document)SwAddin.mDocumentManager.mDocs[modDoc];
                    if (document == null)
                    {
                        // A component document not in mDocs aborts the whole load and re-arms the
                        // lazy load for a later retry; 0 is returned, not a failure code.
                        mReadyToLoadComponents = true;
                        mSuccesfullyLoadedComponents = false;

                        HidePLMeshProgressBar();
                        return 0; // NOTE! FAILED TO LOAD COMPONENTS
                    }
                    // OR-ing keeps any non-zero failure code a load returns.
                    iRetVal |= document.LoadDocumentMeshes(component.GetID());
                    // After its meshes load, the component document is attached to this assembly's
                    // owned view, and its meshes are attached to the dependent views.
                    document.AttachView(mOwnedView);
                    AttachDocumentMeshesToDependentViews(document);

                    prev_progress += progressbar_increment;
                    UpdatePLMeshProgressBar((int)prev_progress);
                    // The assembly is redrawn once per loaded component, not once at the end.
                    mSwModelDoc.GraphicsRedraw2();
                }
            }

            HidePLMeshProgressBar();
            mSuccesfullyLoadedComponents = true;

            return iRetVal;
        }

        /// <summary>
        /// Saves the assembly's own data through the base first, then each component document that
        /// is registered; components without a model document are skipped. The result is always 0.
        /// </summary>
        public override int OnSaveToStorage()
        {
            base.OnSaveToStorage();

            object[] components = doc.GetComponents(false);
            if (components == null || components.Length == 0)
            {
                return 0;
            }

            foreach (Component2 component in components)
            {
                ModelDoc2 modDoc = component.GetModelDoc2();

                if (modDoc != null)
                {
                    var document = (Document)SwAddin.mDocumentManager.mDocs[modDoc];
                    if (document != null)
                    {
                        document.OnSaveToStorage();
                    }
                }
            }

            // Logged only when the assembly has at least one component, since an empty one returns
            // early.
            Log.I.Info("Successfully saved Assembly");

            return 0;
        }

        /// <summary>
        /// Only arms the deferred load; components are loaded later by AssemblyLazyLoadComponents.
        /// The base result is passed on.
        /// </summary>
        public override int OnLoadFromStorage()
        {
            mReadyToLoadComponents = true;

            return base.OnLoadFromStorage();
        }

        /// <summary>
        /// Runs at most once per arming. The flag is cleared before loading so a throwing load is
        /// not retried; the exception is logged and the progress bar hidden.
        /// </summary>
        public void AssemblyLazyLoadComponents()
        {
            if (!mReadyToLoadComponents)
            {
                return;
            }
            mReadyToLoadComponents = false;

            try
            {
                LoadAllComponents((AssemblyDoc)mSwModelDoc);
            }
            catch (Exception e)
            {
                Log.I.Error(e.Message);
                HidePLMeshProgressBar();
            }
        }

        protected int ComponentStateChange(object componentModel, short newCompState)
        {
            var swComponentDoc = (ModelDoc2)componentModel;

            return 0;
        }

        /// <summary>
        /// Reports the component as resolved, whatever its actual state.
        /// </summary>
        protected int ComponentStateChange(object componentModel)
        {
            ComponentStateChange(componentModel, (short)swComponentSuppressionState_e.swComponentResolved);
            return 0;
        }

        /// <summary>
        /// Only newCompState is passed on; the old state and the component name are dropped.
        /// </summary>
        public int ComponentStateChangeNotify2(object componentModel, string CompName, short oldCompState, short newCompState)
        {
            return ComponentStateChange(componentModel, newCompState);
        }

        /// <summary>
        /// Same forwarding as ComponentStateChangeNotify2, for the notification that carries no
        /// component name.
        /// </summary>
        private int ComponentStateChangeNotify(object componentModel, short oldCompState, short newCompState)
        {
            return ComponentStateChange(componentModel, newCompState);
        }

        /// <summary>
        /// A component whose document is not in mDocs is left unchanged, and null entries in the
        /// mesh list are skipped.
        /// </summary>
        private int ComponentDisplayStateChangeNotify(object swObject)
        {
            var component = (Component2)swObject;
            var swComponentModel = (ModelDoc2)component.GetModelDoc();

            // The Normal render mode is used for visible components, and the Hidden mode for
            // hidden ones.
            var renderMode = RenderMode.Normal;
            // Passing true makes a suppressed component count as hidden as well.
            if (component.IsHidden(true))
            {
                renderMode = RenderMode.Hidden;
            }

            var document = (Document)SwAddin.mDocumentManager.mDocs[swComponentModel];
            if (document != null)
            {
                var meshes = document.GetDocumentMeshes();
                foreach (var mesh in meshes)
                {
                    if (mesh != null)
                    {
                        mesh.SetRenderMode(renderMode);
                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// Forwards the component's model document to the one-argument ComponentStateChange, which
        /// reports the resolved state.
        /// </summary>
        private int ComponentVisualPropertiesChangeNotify(object swObject)
        {
            var component = (Component2)swObject;
            var swComponentModel = (ModelDoc2)component.GetModelDoc();

            return ComponentStateChange(swComponentModel);
        }
    }
}
