/*
 * Shows the vertex, normal and face counts of a PLMesh and lets the user change its render mode,
 * color mode, normal display and mesh color, redrawing the active SolidWorks document after each
 * change. The mesh comes from the constructor or, when that was null, from the add-in's user page
 * in PMPOpen. SetAddin must run before PMPOpen and before any handler, since they all use mAddin.
 * UpdateMeshInfo copies mesh state into the controls, and the handlers write control state back to
 * the mesh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PL;
using SolidWorks.Interop.sldworks;

namespace jallaRen
{
	public partial class PMPMeshInfo : Form, PMPInterface
	{
		SwAddin		mAddin;

		/// <summary>
		/// Stays null if neither the constructor nor the user page supplies a mesh; PMPOpen then
		/// returns before filling the controls.
		/// </summary>
		PLMesh		mMesh = null;

		public PMPMeshInfo(PLMesh aMesh)
		{
			InitializeComponent();
			mMesh		=	aMesh;
		}

		public Form GetForm()
		{
			return this;
		}

		public void SetAddin(SwAddin aAddin)
		{
			mAddin	=	aAddin;
		}

		public void PMPOnNewSelection()
		{
		}

		public void PMPOpen()
		{
			if (mMesh == null)
			{
				mMesh	=	mAddin.mUserPage.GetPMPMesh();
			}

			if (mMesh == null)
				return;

			UpdateMeshInfo();
		}

		public void PMPCloseOk()
		{
		}

		public void PMPCloseCancel()
		{
		}


		private void UpdateMeshInfo()
		{
			int		tNumVertices			=	mMesh.NumVertices();
			int		tFaces					=	mMesh.NumFaces();
			int		tNormals				=	mMesh.NumNormals();

			// The n0 format adds the current culture's group separators and no decimals, e.g.
			// 12345 becomes "12,345".
			lVertices.Text					=	string.Format("{0:n0}", tNumVertices);
			lFaces.Text						=	string.Format("{0:n0}", tFaces);
			lNormals.Text					=	string.Format("{0:n0}", tNormals);

			// The combo item order must match the enum values, since indexes and enums are cast
			// directly. Setting SelectedIndex or Checked here can raise the change handlers, which
			// write the same values back and redraw.
			cbRenderMode.SelectedIndex		=	(int)mMesh.GetRenderMode();
			cbColorMode.SelectedIndex		=	(int)mMesh.GetColorMode();

			cbPointCloudNormals.Checked		=	mMesh.GetDisplayPointCloudNormal();
			// Normals can be shown only on a point cloud that already has normals; the generate
			// button below is enabled in the opposite case.
			cbPointCloudNormals.Enabled		=	mMesh.IsPointCloud() && tNormals != 0;

			buttonGenerateNormals.Enabled	=	mMesh.IsPointCloud() && tNormals == 0;

			pictureBoxMeshColor.BackColor	=	Color.FromArgb(mMesh.GetMeshColor());
		}

		private void cbRenderMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			mMesh.SetRenderMode((RenderMode)cbRenderMode.SelectedIndex);
			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void cbColorMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			mMesh.SetColorMode((ColorMode)cbColorMode.SelectedIndex);
			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void cbPointCloudNormals_CheckedChanged(object sender, EventArgs e)
		{
			mMesh.SetDisplayPointCloudNormal(cbPointCloudNormals.Checked);
			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void buttonGenerateNormals_Click(object sender, EventArgs e)
		{
			mAddin.Render.ShowProgressBar();
			mAddin.Render.UpdateProgressBar(30);

			mMesh.DoNormalEstimation();
			mMesh.SetDisplayPointCloudNormal(true);

			mAddin.Render.ForceGLMeshRenderUpdates();
			mAddin.Render.UpdateProgressBar(70);

			mAddin.Render.Draw();

			mAddin.Render.UpdateProgressBar(100);

			mAddin.Render.HideProgressBar();

			// Refreshing the counts enables the normals checkbox and disables the generate button
			// once normals exist.
			UpdateMeshInfo();

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}




		private void buttonChooseMeshColor_Click(object sender, EventArgs e)
		{
			ColorDialog		tDialog	=	new ColorDialog();

			if (tDialog.ShowDialog() == DialogResult.OK)
			{
				pictureBoxMeshColor.BackColor	=	tDialog.Color;
			}
			// Runs on cancel too, re-sending the color the box already shows.
			mMesh.SetMeshColor(pictureBoxMeshColor.BackColor.ToArgb());

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}
	}
}
