using System;
using System.Windows.Forms;
using PL;
using SolidWorks.Interop.sldworks;

namespace jallaRen
{
	public partial class PMPTransform : Form, PMPInterface
	{
		SwAddin			mAddin;

		PLMesh			mMesh = null;


		public PMPTransform()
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

		/// <summary>
		/// Without a part-only mesh the page closes at once. Otherwise the values previewed here
		/// end in TransformApply on OK or TransformReset on cancel.
		/// </summary>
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
		}

		/// <summary>
		/// The pending transform is rebuilt from all seven values on every change: scale, then
		/// rotation about X, Y and Z in degrees, then translation.
		/// </summary>
		private void Value_Changed(object sender, EventArgs e)
		{
			if (mMesh == null)
			{
				return;
			}
			mMesh.TransformReset();
			mMesh.TransformScale((float)nScale.Value);
			mMesh.TransformRotate(Axis.X, (float)nRotateX.Value);
			mMesh.TransformRotate(Axis.Y, (float)nRotateY.Value);
			mMesh.TransformRotate(Axis.Z, (float)nRotateZ.Value);
			mMesh.TransformTranslate(Axis.X, (float)nTranslateX.Value);
			mMesh.TransformTranslate(Axis.Y, (float)nTranslateY.Value);
			mMesh.TransformTranslate(Axis.Z, (float)nTranslateZ.Value);
			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}
	}
}
