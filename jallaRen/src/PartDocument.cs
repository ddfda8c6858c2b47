/*
 * Binds the base Document logic to a part model: the wrapped ModelDoc2 is cast to PartDoc, whose
 * notification events are wired to the inherited handlers and whose feature lookup backs the base
 * deletion check. AttachEventHandlers and DetachEventHandlers add and remove the same nine
 * handlers, so calling them in pairs leaves one subscription each.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace jallaRen
{
    public class PartDocument : Document
    {
		//The actual ModelDoc2
        private PartDoc doc;
		
        public PartDocument(ModelDoc2 modDoc) : base(modDoc)
        {
            // The cast relies on ConstructDocument passing only swDocPART models to this
            // constructor.
            doc = ((PartDoc)this.mSwModelDoc);
        }
        /**
         * Requests a feature with the specified name that is in this part.
         * 
         * @return \c Feature object corresponding to the feature with the specified name that is in this part
         */
        public override Feature FeatureByName(string featureName)
        {
            // The base OnDeleteItemPre calls this to find the feature about to be deleted; a null
            // result makes it ignore the deletion.
            return doc.FeatureByName(featureName);
        }

        public override void AttachEventHandlers()
        {
            doc.NewSelectionNotify += Doc_OnNewSelection;
            doc.UndoPostNotify += Doc_OnUndoPost;
            doc.DeleteItemNotify += Doc_OnDeleteItem;
            doc.DeleteItemPreNotify += Doc_OnDeleteItemPre;
            doc.SuppressionStateChangeNotify += Doc_SuppressionStateChangeNotify;
            doc.ActiveViewChangeNotify += Doc_ActiveViewChangeNotify;
            doc.DestroyNotify2 += Doc_DestroyNotify2;
            doc.SaveToStorageNotify += OnSaveToStorage;
            doc.LoadFromStorageNotify += OnLoadFromStorage;
        }
        public override void DetachEventHandlers()
        {
            doc.NewSelectionNotify -= Doc_OnNewSelection;
            doc.UndoPostNotify -= Doc_OnUndoPost;
            doc.DeleteItemNotify -= Doc_OnDeleteItem;
            doc.DeleteItemPreNotify -= Doc_OnDeleteItemPre;
            doc.SuppressionStateChangeNotify -= Doc_SuppressionStateChangeNotify;
            doc.ActiveViewChangeNotify -= Doc_ActiveViewChangeNotify;
            doc.DestroyNotify2 -= Doc_DestroyNotify2;
            doc.SaveToStorageNotify -= OnSaveToStorage;
            doc.LoadFromStorageNotify -= OnLoadFromStorage;
            // Runs after unsubscribing, and detaches every view and disposes the owned view.
            base.DetachEventHandlers();
        }

        public override int OnSaveToStorage()
        {
            return base.OnSaveToStorage();
        }
        public override int OnLoadFromStorage()
        {
            return base.OnLoadFromStorage();
        }
    }
}
