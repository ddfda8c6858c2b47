/*
 * A slicing task pane for a SolidWorks add-in: it takes a plane from the active document (a
 * reference plane, a selected face or the section view), passes it to the renderer's slice
 * preview, and lets the user store, clear, move or repeat slices. PMPOpen picks the default source
 * and loads the point-cloud settings from the renderer. Most control handlers end in
 * UpdateSelectedPlane, which rebuilds the preview and redraws the model. SetAddin must run before
 * PMPOpen or any handler, because every one of them dereferences mAddin. The multi-slice flag
 * makes later updates re-apply the multi-slice silently until Clear or close resets it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using PL;
using jallaRen.Forms;

namespace jallaRen
{
    public partial class PMPSlice : Form, PMPInterface
    {

        private SwAddin mAddin;
        /// <summary>
        /// Created on first use by ApplyMultiSlice and reused after that, so one instance serves
        /// the whole life of the pane.
        /// </summary>
        private MultiSlice mMultiSlice;
        private bool mMultiSliceEnabled;

        public PMPSlice()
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

        public void PMPOnNewSelection()
        {

        }

        public void PMPOpen()
        {

            //Start defaulting based on what's available
            if (mAddin.HasSectionView())
            {
                // Indexes follow the designer list: 0 plane, 1 selected face, 2 section view, 3
                // stored slices. Setting an index that differs from the current one fires
                // cbSliceUsing_SelectedIndexChanged, which builds the preview at once. Reopening
                // with the same index fires nothing.
                cbSliceUsing.SelectedIndex = 2;
            }
            else
            {
                if (PlaneUtil.GetSelectedFacePlane() != null)
                {
                    cbSliceUsing.SelectedIndex = 1;
                }
                else
                {
                    cbSliceUsing.SelectedIndex = 0;
                }

            }

            //Always defaults to showing single side.
            cbDrawSlice.SelectedIndex = 0;

            //Point cloud settings.
            cbPointColor.Checked = mAddin.Render.IsSliceUsePointColor();
            // The designer limits this control to 0.0001 through 0.1, and a renderer value outside
            // that range makes the setter throw. A changed value also fires
            // upPointSnap_ValueChanged, which writes the width back and re-slices.
            upPointSnap.Value = Convert.ToDecimal(mAddin.Render.GetSlicePointWidth());

        }

        public void PMPCloseOk()
        {
            PMPClose();
        }

        public void PMPCloseCancel()
        {
            mAddin.HideSketchPreview();
            PMPClose();
        }

        public void PMPClose()
        {
            if (mMultiSlice != null)
            {
                mMultiSlice.Hide();
            }

            //Allows the file to save data even if it wasn't modified.
            SwAddin.mDocumentManager.SetActiveDocumentModified();
            // Cleared so the next open starts with plain plane previews and does not silently
            // re-run the multi-slice.
            mMultiSliceEnabled = false;
            HideSliceArrow();

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        //Close the plane arrow movement.
        public void HideSliceArrow()
        {
            DocumentView docView = mAddin.DocView;
            if (docView == null) return;
            docView.HideSliceArrow();
        }

        public void MoveSlicer()
        {
            DocumentView docView = mAddin.DocView;
            if (docView == null) return;

            // The arrow is shown only when Move is checked and the arrow is not already up. Every
            // other case, including unchecking Move, hides it.
            if ((!docView.SliceArrowVisible()) && (cbMove.Checked))
            {
                GLPlane plane = new GLPlane();

                if (!mAddin.Render.PlaneFromPreview(ref plane)) 
                {
                    MessageBox.Show("Unable to find a movable plane or sketch", "No Plane or Sketch Selected",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Unchecking raises cbMove_CheckedChanged, which re-enters MoveSlicer and
                    // takes the hide branch before this call returns.
                    cbMove.Checked = false;
                    return;
                } //Ensure this is centered
                
                // The plane is rewritten in place and then passed to the arrow, so the arrow uses
                // the adjusted plane.
                mAddin.Render.PlaneToPointNormal(ref plane);
                docView.ShowSliceArrow(plane);


            } else
            {
                docView.HideSliceArrow();
            }

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void ConvertSlice_Click(object sender, EventArgs e)
        {
            //Start converting to a sketch.
            mAddin.mUserPage.Close(true);
            // The current user page is closed first, and only then is the section pane opened in
            // its place.
            mAddin.ShowPMP(new PMPSection());
        }

        //Change how slices are drawn.
        private void cbDrawSlice_SelectedIndexChanged(object sender, EventArgs e)
        {
            PLRender render = mAddin.Render;
            //Draw a single side of the slice
            if (cbDrawSlice.SelectedIndex == 0)
            {
                // Indexes 0 to 2 go straight to the preview direction and bring the meshes back.
                // Index 3 only hides the meshes and leaves the direction as it was.
                render.SetPreviewDirection(0);
                mAddin.HideAllMeshes(false);
            }
            else if (cbDrawSlice.SelectedIndex == 1) //opposite side
            {
                render.SetPreviewDirection(1);
                mAddin.HideAllMeshes(false);
            }
            else if (cbDrawSlice.SelectedIndex == 2) //Both Sides
            {
                render.SetPreviewDirection(2);
                mAddin.HideAllMeshes(false);
            }
            else if (cbDrawSlice.SelectedIndex == 3) //Hide the mesh
            {
                mAddin.HideAllMeshes(true);
            }
        }

        private void cbMove_CheckedChanged(object sender, EventArgs e)
        {
            MoveSlicer();
        }

        /// <summary>
        /// Finds a plane for the chosen source and picks a preview in priority order: multi-slice
        /// mode, then several reference planes, then one plane, then stored-slices mode. If none
        /// applies, it shows an error, turns the preview off and returns without redrawing.
        /// </summary>
        public void UpdateSelectedPlane()
        {
            PLRender render = mAddin.Render;

            GLPlane plane = null;
            List<GLPlane> planes = null;
            
            //Reset all existing objects.
            if (cbSliceUsing.SelectedIndex == 0)
            {
                // The whole list is kept so that two or more planes give a multi-plane preview.
                // With exactly one plane, only that plane is used.
                planes = PlaneUtil.GetGLPlanes();
                if (planes.Count > 0)
                {
                    plane = planes[0];
                }
            }
            else if (cbSliceUsing.SelectedIndex == 1)
            {
                plane = PlaneUtil.GetSelectedFacePlane();
            }
            else if (cbSliceUsing.SelectedIndex == 2)
            {
                SectionViewData data = ((IModelDoc2)mAddin.SwApp.ActiveDoc).ModelViewManager.GetSectionViewData("");
                if (data != null)
                {
                    MathPoint point;
                    MathVector normal;
                    data.GetFirstPlaneParameters(out point, out normal);

                    //Set a good scale based on the model size
                    GLSegment bounds = new GLSegment();
                    // A third of the bounding-box diagonal sets the plane size. A 30-unit diagonal
                    // gives 10 by 10. If no bounding box is found, the size stays 1.
                    float scale = 1.0f;
                    if (mAddin.Render.BoundingBox(ref bounds))
                    {
                        MathPoint p0 = MathUtil.MPFromGLPoint(bounds.p0);
                        MathPoint p1 = MathUtil.MPFromGLPoint(bounds.p1);
                        scale = Convert.ToSingle(((MathVector)p0.Subtract(p1)).GetLength()) / 3;
                    }

                    plane = new GLPlane();
                    MathUtil.PointNormalToGlPlane(point, normal, scale, scale, ref plane);


                }
            }

            if (mMultiSliceEnabled)
            {
                render.SetPreview(true);
                ApplyMultiSlice(true);
            }
            else if (planes != null && planes.Count > 1)
            {
                render.SetPreview(true);
                render.SliceMultiplePreview(planes);
            }
            else if (plane != null)
            {
                render.SetPreview(true);
                render.SlicePreview(plane);
            }
            else if (cbSliceUsing.SelectedIndex == 3)
            {
                // This fires cbDrawSlice_SelectedIndexChanged, which selects both sides and shows
                // the meshes. The live slice segments are then deleted, so the preview shows only
                // stored slices.
                cbDrawSlice.SelectedIndex = 2;
                render.DeleteSegments(SegmentType.SLICE_RENDER);
                render.SetPreview(true);
            }
            else //No plane found.
            {
                MessageBox.Show("No suitable plane found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                render.SetPreview(false);
                return;

            }

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void cbSliceUsing_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unchecking Move first hides any slice arrow through MoveSlicer, so the old plane's
            // arrow does not stay up over the new preview.
            cbMove.Checked = false;
            UpdateSelectedPlane();
        }

        private void bStoreSlice_Click(object sender, EventArgs e)
        {
            mAddin.Render.AddMemorySegments();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void bClearSlice_Click(object sender, EventArgs e)
        {
            // The flag is dropped as well, so the next update falls back to a plain plane preview.
            mAddin.Render.DeleteSegments(SegmentType.SLICE_MEMORY);
            mMultiSliceEnabled = false;
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void bUpdateSelection_Click(object sender, EventArgs e)
        {
            cbMove.Checked = false;
            UpdateSelectedPlane();

        }

        private void bMultiSlice_Click(object sender, EventArgs e)
        {
            GLPlane plane = new GLPlane();
            // The dialog is opened only when the current preview yields a plane.
            if (!mAddin.Render.PlaneFromPreview(ref plane))
            {
                MessageBox.Show("Unable to find an existing plane", "No Plane or Sketch Selected",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ApplyMultiSlice(false);


            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();


        }

        /// <summary>
        /// In silent mode it re-runs DoMultiSlice on the reused instance without showing the dialog
        /// and sets the mode on. Otherwise the mode stays on only when the modal dialog returns OK.
        /// </summary>
        private void ApplyMultiSlice(bool silent)
        {
            if (mMultiSlice == null)
            {
                mMultiSlice = new MultiSlice(mAddin, this);
            }
            if (silent)
            {
                mMultiSlice.DoMultiSlice();
                mMultiSliceEnabled = true;
            }
            else
            {
                DialogResult result = mMultiSlice.ShowDialog();
                mMultiSliceEnabled = result == DialogResult.OK;
            }

        }

        private void upPointSnap_ValueChanged(object sender, EventArgs e)
        {
            mAddin.Render.SetSlicePointWidth(Decimal.ToSingle(upPointSnap.Value));
            // This re-slices even if no source plane exists, in which case the no-plane error
            // message appears.
            UpdateSelectedPlane(); //Update the slice if the form is open
        }

        private void cbPointColor_CheckedChanged(object sender, EventArgs e)
        {
            mAddin.Render.SetSliceUsePointColor(cbPointColor.Checked);
            UpdateSelectedPlane(); //Update the slice if the form is open
        }
    }
}
