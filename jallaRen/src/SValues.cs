/*
 * Holds the program's settings for import, point and line rendering, and point-cloud filtering as
 * public fields, and gives every field its starting value through Reset, which the constructor
 * calls.
 */
using PL;

namespace jallaRen
{
    public class SValues
    {
        public MeshScale mMeshScale;
        public FilterMode mFilterMode;
        public bool mCenterOnImport;
        public bool mDefaultImportSettings;
        public bool mReorderOnImport;
        public string mLastVersion;
        public float mPointSize;
        public float mLineWidth;
        public float mSelectedPointSize;
        public float mSelectionPointWidth;
        public float mCustomScaleValue;
        public bool mUsePointColor;
        public bool mUseMeshColor;
        public bool mPointCloudUseMeshColor;
        public bool mFilterPointCloud;
        public bool mPointAttenuation;
        public float mVoxelGridSize;
        public bool mIgnoreUpdateMessage;
        public int mUniformFilterSpacing;
        public bool mDoNormalEstimation;
        public bool mDisableAutoSaveForRemove;
        public string mLastCheckDate;
        public bool mFastPointCloudRendering;

        public SValues()
        {
            // Defaults are defined only in Reset, so a new instance and a reset one always start
            // from the same values.
            Reset();
        }

        /// <summary>
        /// Reset assigns all 23 fields, including the two string fields, so calling it on a live
        /// instance discards every stored value. A new field left out of this method would keep the
        /// C# default (false, 0 or null).
        /// </summary>
        public void Reset()
        {
            mFilterMode = FilterMode.Uniform;
            mMeshScale = MeshScale.Meter;
            mCustomScaleValue = 1;
            mCenterOnImport = true;
            mReorderOnImport = true;
            mDefaultImportSettings = false;
            mLastVersion = "";
            mPointSize = 2;
            mLineWidth = 1.0f;
            mSelectedPointSize = 5.0f;
            mSelectionPointWidth = 0.0005f;
            mUseMeshColor = false;
            mUsePointColor = false;
            mPointCloudUseMeshColor = false;
            mFilterPointCloud = false;
            mPointAttenuation = false;
            mVoxelGridSize = 0.15f;
            mIgnoreUpdateMessage = false;
            mUniformFilterSpacing = 3;
            mDoNormalEstimation = false;
            mDisableAutoSaveForRemove = false;
            mLastCheckDate = "2021-01-01";
            // Only three booleans start true here: mCenterOnImport, mReorderOnImport and this one.
            mFastPointCloudRendering = true;
        }
    }
}
