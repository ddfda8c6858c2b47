/*
 * Aligns the part-only mesh to a coordinate system feature the user selects. PMPOpen fetches the
 * mesh and closes the page if there is none, otherwise calls TransformAlt(true). Each new
 * selection turns the selected feature's transform into a GLTransform and hands it to the mesh. OK
 * applies the transform and marks the document modified; cancel resets it.
 */
using System.Windows.Forms;
using PL;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace jallaRen
{
	public partial class PMPUseCoordinate : Form, PMPInterface
	{
		SwAddin			mAddin;

		PLMesh			mMesh = null;


		public PMPUseCoordinate()
		{
			InitializeComponent();
		}

		public Form GetForm()
		{
			return this;
		}

		public void SetAddin(SwAddin aAddin)
		{
			mAddin	=	aAddin;
		}

		public void PMPOpen()
		{
			mMesh	=	mAddin.mUserPage.GetPMP_PartOnlyMesh();
			if (mMesh == null)
			{
				mAddin.mUserPage.Close(false);
			}
			else
			{
				mMesh.TransformAlt(true);
			}
		}

		public void PMPCloseOk()
		{
			if (mMesh != null)
			{
				mMesh.TransformApply();
				SwAddin.mDocumentManager.SetActiveDocumentModified();
			}
			mAddin.UpdateVisibleBox();
			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		public void PMPCloseCancel()
		{
			if (mMesh != null)
			{
				mMesh.TransformReset();
			}
			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		public void PMPOnNewSelection()
		{
			// Reset first so the prompt shows again when the selection holds no coordinate system.
			lCoordinate.Text = "Select a Coordinate System Feature";
			Feature			tCSFeature;
			CoordinateSystemFeatureData	tCSFeatureData;
			if (IsCoordinateSystemSelected(out tCSFeature, out tCSFeatureData))
			{
				lCoordinate.Text = tCSFeature.Name;

				GLTransform		tMat	=	MathUtil.GLTransformFromMT(tCSFeatureData.Transform);

				mMesh.TransformMatrix(tMat, true, false);
			}
		}

		/// <summary>
		/// Returns the first coordinate system among the selected objects, with both outputs null
		/// when none is found.
		/// </summary>
		public bool IsCoordinateSystemSelected(out Feature aFeature, out CoordinateSystemFeatureData aCSFeatureData)
		{
			ModelDoc2		tDoc			=	(ModelDoc2)mAddin.SwApp.ActiveDoc;
			SelectionMgr	tSelectionMgr	=	(SelectionMgr)tDoc.SelectionManager;
			aFeature				=	null;
			aCSFeatureData			=	null;

			int				tSelectedObjectCount	=	tSelectionMgr.GetSelectedObjectCount2(-1);
			if (tSelectedObjectCount == 0)
			{
				return false;
			}

			for (int i = 0; i < tSelectedObjectCount; i++)
			{
				// Selection indexes are 1-based and mark -1 matches any mark; with a face then a
				// coordinate system selected, i = 1 finds it at index 2.
				if (tSelectionMgr.GetSelectedObjectType3(1 + i, -1) == (int)swSelectType_e.swSelCOORDSYS)
				{
					Feature	tSelectedFeature		=	(Feature)tSelectionMgr.GetSelectedObject6(1 + i, -1);
					aFeature			=	tSelectedFeature;
					aCSFeatureData		=	(CoordinateSystemFeatureData)tSelectedFeature.GetDefinition();
					return true;
				}
			}
			return false;
		}

	}
}
