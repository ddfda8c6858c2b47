using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace jallaRen
{
    /// <summary>
    /// Part documents resolve feature names through PartDoc; saving and loading are the base
    /// behaviour.
    /// </summary>
    public class PartDocument : Document
    {
		//The actual ModelDoc2
        private PartDoc doc;
		
        public PartDocument(ModelDoc2 modDoc) : base(modDoc)
        {
            doc = ((PartDoc)this.mSwModelDoc);
        }
        /**
         * Requests a feature with the specified name that is in this part.
         * 
         * @return \c Feature object corresponding to the feature with the specified name that is in this part
         */
        public override Feature FeatureByName(string featureName)
        {
            return doc.FeatureByName(featureName);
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
