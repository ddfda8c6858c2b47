/*
 * A borderless form serves as a property page for orienting the part-only mesh. The user picks a
 * source plane and a target plane, each taken from a selected reference plane or fitted from
 * picked points, and then transforms the mesh from the source plane to the target plane. SetAddin
 * must be called before PMPOpen, because every method reads mAddin. PMPCloseOk keeps the pending
 * transform and PMPCloseCancel resets it.
 */
using SolidWorks.Interop.sldworks;
using System;
using System.Windows.Forms;
using PL;

namespace jallaRen
{
	public partial class PMPOrient : Form, PMPInterface
	{
		SwAddin mAddin = null;
		PLMesh mMesh = null;

		/// <summary>
		/// Both stay null until their assign button succeeds, and the rotate button refuses to run
		/// while either is null.
		/// </summary>
		GLPlane mSelectedSourcePlane = null;
		GLPlane mSelectedTargetPlane = null;

		public PMPOrient()
		{
			InitializeComponent();
		}
		public Form GetForm()
		{
			return this;
		}

		public void SetAddin( SwAddin aAddin )
		{
			mAddin = aAddin;
		}
		public void PMPOpen()
		{
			mMesh = mAddin.mUserPage.GetPMP_PartOnlyMesh();
			// With no mesh, the page closes itself and neither radio button is checked.
			if (mMesh == null)
			{
				mAddin.mUserPage.Close(false);
				return;
			}

			// Setting Checked fires rbSelectPoints_CheckedChanged, which switches the renderer
			// into point mode.
			rbSelectPoints.Checked = true;
		}
		public void PMPCloseOk()
		{
			PMPClose();

			// The transform is applied and the document marked modified only here, so Cancel can
			// still discard it.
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
			PMPClose();
			if (mMesh != null)
			{
				mMesh.TransformReset();
			}

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}
		/// <summary>
		/// Both close paths share this reset of selection, preview and pick mode.
		/// </summary>
		public void PMPClose()
		{
			PLRender render = mAddin.Render;
			{
				render.ClearSelect();
				render.SelectPlanePreview(false);
				render.SetSelectMode(SelectMode.None);
			}
		}

		public void PMPOnNewSelection()
		{
			// In point mode a new selection is ignored here.
			if(rbSelectPlane.Checked)
			{
				GLPlane plane = PlaneUtil.GetGLPlane();
				if (plane != null)
				{
					mAddin.Render.SetSelectPlane(plane);
				}

				((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
			}
		}


		void SelectModePoints()
		{
			buttonClearPoints.Enabled = true;

			PLRender render = mAddin.Render;
			{
				render.SetSelectMode(SelectMode.Point);
				render.ClearSelect();
				render.SelectPlanePreview(true);
			}
		}
		void SelectModePlane()
		{
			// In plane mode clicks pick nothing, so the preview shows whichever reference plane is
			// already selected, if any.
			buttonClearPoints.Enabled = false;

			PLRender render = mAddin.Render;
			{
				render.SetSelectMode(SelectMode.None);
				render.ClearSelect();
				render.SelectPlanePreview(true);

				GLPlane plane = PlaneUtil.GetGLPlane();
				if (plane != null)
				{
					render.SetSelectPlane(plane);
				}
			}
		}

		private void rbSelectPoints_CheckedChanged( object sender, EventArgs e )
		{
			if (rbSelectPoints.Checked)
			{
				SelectModePoints();
			}

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void rbSelectPlane_CheckedChanged( object sender, EventArgs e )
		{
			if (rbSelectPlane.Checked)
			{
				SelectModePlane();
			}

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void ClearPoints_Click( object sender, EventArgs e )
		{	
			mAddin.Render.ClearSelect();

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}


		/// <summary>
		/// A selected reference plane takes priority. Otherwise a plane is fitted from the
		/// renderer's selection, and null is returned if fitting fails. In point mode the fitted
		/// plane is also turned into a reference plane.
		/// </summary>
		GLPlane GetSelectedPlane()
		{
			GLPlane selectedPlane = PlaneUtil.GetGLPlane();
			if (selectedPlane != null)
			{
				mAddin.Render.SetSelectPlane(selectedPlane);
				return selectedPlane;
			}
			
			GLPlane plane = new GLPlane();

			if (mAddin.Render.PlaneFromSelection(plane))
			{
				if (rbSelectPoints.Checked)
				{
					PlaneUtil.RefPlaneFromGLPlane(plane);
				}

				return plane;
			}

			return null;
		}

		private void buttonSetSourcePlane_Click( object sender, EventArgs e )
		{
			GLPlane plane = GetSelectedPlane();
			if (plane == null)
			{
				System.Windows.Forms.MessageBox.Show("Please select a valid source plane", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			mSelectedSourcePlane = plane;
			
			// The label text comes from PlaneUtil's selected plane name, not from the stored
			// GLPlane.
			labelSelectedSourcePlane.Text = PlaneUtil.GetSelectedPlaneName();

			// Clearing the selection lets the next plane be picked from scratch.
			mAddin.Render.ClearSelect();

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void buttonSetTargetPlane_Click( object sender, EventArgs e )
		{
			GLPlane plane = GetSelectedPlane();
			if (plane == null)
			{
				System.Windows.Forms.MessageBox.Show("Please select a valid target plane", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			mSelectedTargetPlane = plane;
			
			labelSelectedTargetPlane.Text = PlaneUtil.GetSelectedPlaneName();

			mAddin.Render.ClearSelect();

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void buttonRotateSourceToTarget_Click( object sender, EventArgs e )
		{
			if (mSelectedSourcePlane == null || mSelectedTargetPlane == null)
			{
				System.Windows.Forms.MessageBox.Show("Please set the source and target plane properly", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// This transform stays pending until PMPCloseOk applies it or PMPCloseCancel resets
			// it.
			mMesh.TransformPlane(mSelectedSourcePlane, mSelectedTargetPlane);
			
			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

	}
}
