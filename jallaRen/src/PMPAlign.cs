/*
 * Lets the user align a mesh to solid geometry in the active document. PMPOpen fetches the mesh,
 * calls TransformAlt(true) on it and installs OnPicking as the picking handler. The two assign
 * buttons set a mode that tells OnPicking which list receives the three picked points. Rough
 * alignment turns the two point triples into a transform for the mesh, while fine alignment
 * gathers vertices from the part, or from the parts of an assembly. Closing with OK applies the
 * mesh transform, Cancel resets it, and both end in PMPClose, which removes the handler and clears
 * the temporary render state.
 */
#pragma warning disable

using PL;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace jallaRen
{
	public partial class PMPAlign : Form, PMPInterface
	{
		enum PointMode
		{
			None,
			MeshPoint,
			SolidPoint
		}
		SwAddin mAddin = null;
		PLMesh mMesh = null;
		List<GLPoint3> mMeshPoints;
		List<GLPoint3> mSolidPoints;
		/// <summary>
		/// Set by the assign buttons and put back to None by OnPicking after any pick that gets
		/// past the point-count checks; in None a pick changes neither list.
		/// </summary>
		PointMode mCurrentMode = PointMode.None;
		string meshPointsLabel = "Set Three Mesh Points";
		string solidPointsLabel = "Set Three Solid Points";
		string selectingLabel = "Selecting...";

		public PMPAlign()
		{
			InitializeComponent();
		}

		public Form GetForm()
		{
			return this;
		}

		public void SetAddin(SwAddin aAddin)
		{
			mAddin = aAddin;
		}
		public void PMPOnNewSelection() {}

		/// <summary>
		/// Runs for every pick once PMPOpen has installed it, and returns early if the renderer
		/// yields no points.
		/// </summary>
		void OnPicking(int i)
		{
			List<PL.GLPoint3> points = null;
			if (!mAddin.Render.GetPoints(ref points))
				return;

			switch (mCurrentMode)
			{
				case PointMode.MeshPoint:
				{
					// Returning here skips the mode and select-mode reset below, so the user can
					// keep picking until exactly three points are selected.
					if (points.Count != 3)
						return;

					btnAssignMeshPoints.Text = meshPointsLabel;
					labelMeshPointStatus.Text = "Set";
					mMeshPoints.Clear();

					mMeshPoints.Add(points[0]);
					mMeshPoints.Add(points[1]);
					mMeshPoints.Add(points[2]);

					// ClearTempRenderPoints drops both sets, so both lists are re-added to keep
					// the other set visible.
					mAddin.Render.ClearTempRenderPoints();
					mAddin.Render.AddTempRenderPoints(mMeshPoints);
					mAddin.Render.AddTempRenderPoints(mSolidPoints);
				}
				break;

				case PointMode.SolidPoint:
				{
					if (points.Count != 3)
						return;

					btnAssignSolidPoints.Text = solidPointsLabel;
					labelSolidPointStatus.Text = "Set";
					mSolidPoints.Clear();
					
					mSolidPoints.Add(points[0]);
					mSolidPoints.Add(points[1]);
					mSolidPoints.Add(points[2]);

					mAddin.Render.ClearTempRenderPoints();
					mAddin.Render.AddTempRenderPoints(mMeshPoints);
					mAddin.Render.AddTempRenderPoints(mSolidPoints);
				}
				break;
			}

			// Both lists must hold three points; for example, three mesh points and no solid
			// points keep the button disabled.
			if (mMeshPoints.Count == 3 && mSolidPoints.Count == 3)
			{
				btn3PointsAlignment.Enabled = true;
			}

			mAddin.Render.ClearSelect();
			mAddin.Render.SetSelectMode(SelectMode.None);
			mCurrentMode = PointMode.None;

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		/// <summary>
		/// If no mesh is available, the page is closed before the lists are created. Otherwise the
		/// lists are rebuilt here, so points never carry over between openings.
		/// </summary>
		public void PMPOpen()
		{
			mMesh = mAddin.mUserPage.GetPMP_PartOnlyMesh();
			if (mMesh == null)
			{
				mAddin.mUserPage.Close(false);
				return;
			}

			btn3PointsAlignment.Enabled = false;

			mMesh.TransformAlt(true);

			labelMeshPointStatus.Text = "None";
			labelSolidPointStatus.Text = "None";

			mMeshPoints = new List<GLPoint3>();
			mSolidPoints = new List<GLPoint3>();

			mAddin.Render.ClearSelect();
			mAddin.Render.SetPickingHandler(OnPicking);

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		/// <summary>
		/// OK commits the mesh transform and marks the document modified before the shared cleanup.
		/// </summary>
		public void PMPCloseOk()
		{
			if (mMesh != null)
			{
				mMesh.TransformApply();
				SwAddin.mDocumentManager.SetActiveDocumentModified();
			}

			mAddin.UpdateVisibleBox();

			PMPClose();
		}
		public void PMPCloseCancel()
		{
			if(mMesh != null)
				mMesh.TransformReset();

			PMPClose();
		}
		public void PMPClose()
		{
			if(mMesh != null)
				mMesh.TransformAlt(false);

			mAddin.Render.SetSelectMode(SelectMode.None);
			mAddin.Render.ClearTempRenderPoints();
			mAddin.Render.ClearSelect();
			mAddin.Render.RemovePickingHandler();

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void btnAssignMeshPoints_Click(object sender, EventArgs e)
		{
			mAddin.Render.SetSelectMode(SelectMode.Point);
			mCurrentMode = PointMode.MeshPoint;
			btnAssignMeshPoints.Text = selectingLabel;
		}

		private void btnAssignSolidPoints_Click(object sender, EventArgs e)
		{
			mAddin.Render.SetSelectMode(SelectMode.Point);
			mCurrentMode = PointMode.SolidPoint;
			btnAssignSolidPoints.Text = selectingLabel;
		}

		/// <summary>
		/// The transform from the two triples is applied to the mesh, and the constraints are then
		/// cleared, which disables this button until six new points are picked.
		/// </summary>
		private void btn3PointsAlignment_Click(object sender, EventArgs e)
		{
			GLTransform transform = new GLTransform();
			mAddin.Render.AlignThreePoints(ref mMeshPoints, ref mSolidPoints, ref transform);
			mMesh.TransformMatrix(transform, false, false);
			resetConstraints();
		}

		/// <summary>
		/// Adds the points of every body in the part. The transform places a component's bodies in
		/// assembly space and is null for a standalone part.
		/// </summary>
		void GetPartDocumentVertices(PartDoc swPart, ref List<GLPoint3> points, MathTransform transform = null)
		{
			if (swPart == null)
				return;

			// get all bodies
			object[] bodies = (object[])swPart.GetBodies2((int)swBodyType_e.swAllBodies, true);
			if (bodies == null)
				return;

			// loop all bodies
			for (int i = 0; i < bodies.Length; ++i)
			{
				Body2 swBody = (Body2)bodies[i];
				// Get the vertice point from Body
				mAddin.AddBodyToPoint(swBody, ref points, transform);
			}
		}

		/// <summary>
		/// The progress bar is hidden on every return path. Assembly sub-documents are skipped, so
		/// only part documents contribute points, each passed its component transform.
		/// </summary>
		private void btnFineAlignment_Click(object sender, EventArgs e)
		{
			mAddin.Render.ShowProgressBar();

			ModelDoc2 swModelDoc = (ModelDoc2)mAddin.SwApp.ActiveDoc;

			List<GLPoint3> points = new List<GLPoint3>();

			if (swModelDoc is PartDoc)
			{
				GetPartDocumentVertices((PartDoc)swModelDoc, ref points);
			}
			else if(swModelDoc is AssemblyDoc)
			{
				AssemblyDoc assemblyDoc = (AssemblyDoc)swModelDoc;
				object[] components = assemblyDoc.GetComponents(false);
				if (components == null || components.Length == 0)
				{
					mAddin.Render.HideProgressBar();
					return;
				}

				foreach(IComponent2 swComponent in components)
				{
					ModelDoc2 swComponentDoc = swComponent.GetModelDoc2();
					if (swComponentDoc == null || swComponentDoc is AssemblyDoc)
						continue;

					if(swComponentDoc is PartDoc)
						GetPartDocumentVertices((PartDoc)swComponentDoc, ref points, swComponent.Transform2);
				}
			}
			else
			{
				MessageBox.Show("Unsupported document type.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				mAddin.Render.HideProgressBar();
				return;
			}
			
			// FineAlignment is only called when at least one point was gathered.
			if(points.Count > 0)
			{
				mMesh.FineAlignment(ref points);
			}

			mAddin.Render.HideProgressBar();

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		/// <summary>
		/// Returns the panel to its state just after opening; the mesh transform is left as it is.
		/// </summary>
		void resetConstraints()
		{
			mAddin.Render.ClearTempRenderPoints();
			mAddin.Render.ClearSelect();
			mMeshPoints.Clear();
			mSolidPoints.Clear();
			labelMeshPointStatus.Text = "None";
			labelSolidPointStatus.Text = "None";
			btn3PointsAlignment.Enabled = false;
			mCurrentMode = PointMode.None;
			btnAssignMeshPoints.Text = meshPointsLabel;
			btnAssignSolidPoints.Text = solidPointsLabel;

			((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
		}

		private void btnResetPoints_Click(object sender, EventArgs e)
		{
			resetConstraints();
		}
	}
}
#pragma warning restore
