/*
 * Turns a slice of the add-in's render preview into geometry in the active SolidWorks model. When
 * the user presses OK, the CB3DSketch box picks Sketch3D or Sketch2D. Both take a plane from the
 * preview and slice points and segments with it. They reuse the open sketch or start a new one,
 * add the geometry, then close the sketch. Both OK and Cancel end in PMPClose, which hides the
 * preview and redraws the model. SetAddin must run before PMPOpen, PMPCloseOk, PMPCloseCancel or
 * PMPClose, because each of them uses mAddin.
 */
using System;
using System.Windows.Forms;

using PL;
using SolidWorks.Interop.sldworks;

namespace  jallaRen
{
    /// <summary>
    ///     The form containing the window to use to create a Section sketch from the polygon widget 
    /// </summary> 
public partial class PMPSection : System.Windows.Forms.Form, PMPInterface
	{
        /// <summary>
        /// Set only by SetAddin and never cleared; it supplies the application, the render preview
        /// and HideSketchPreview.
        /// </summary>
        private SwAddin mAddin;

        public PMPSection()
		{
			InitializeComponent();
        }

        public System.Windows.Forms.Form GetForm()
        {
            // Needed to identity form to this program from other
            // this is implementation from PMP interface
            return this;
        }

        public void SetAddin(SwAddin aAddin)
        {
            mAddin = aAddin;
        }

        public void PMPOnNewSelection()
        {
        }

        /// <summary>
        /// Forces a redraw of the active document's graphics as the page opens.
        /// </summary>
        public void PMPOpen()
        {
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        
        /// <summary>
        /// The check box is read only at OK time. PMPClose runs even when a builder returns early
        /// after one of its error message boxes.
        /// </summary>
        public void PMPCloseOk()
        {
            if (CB3DSketch.Checked)
                Sketch3D();
            else
                Sketch2D();
            this.PMPClose();
        }
        /// <summary>
        /// Cancel builds nothing; it only takes down the preview.
        /// </summary>
        public void PMPCloseCancel()
        {
            this.PMPClose();
        }

        /// <summary>
        ///     Removed all the graphics and redraw screen to clear up
        /// </summary> 
        public void PMPClose()
        {
            // The preview is hidden before the redraw, so the redraw no longer shows it.
            mAddin.HideSketchPreview();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

      

        /// <summary>
        /// Creates the geometry in a 3D sketch, passing the slice coordinates unchanged in model
        /// space.
        /// </summary>
        private void Sketch3D()
        {
            ModelDoc2 aModel;
            SketchManager myManager;
            PL.GLPlane myPl = new PL.GLPlane();
            System.Collections.Generic.List<PL.GLPoint3> aPoints;
            System.Collections.Generic.List<PL.GLSegment> aSegs;

            aModel = (ModelDoc2)mAddin.SwApp.ActiveDoc;
            myManager = aModel.SketchManager;
            // myPl is filled in through ref, and both slices are cut with that same plane.
            mAddin.Render.PlaneFromPreview(ref myPl);
            aPoints = mAddin.Render.SlicePoints(myPl);
            aSegs = mAddin.Render.SliceSegments(myPl);
            if ((aPoints == null) && (aSegs == null))
                return;
            // An empty slice is reported to the user, and no sketch is opened.
            if ((aSegs.Count == 0) && (aPoints.Count == 0))
            {
                System.Windows.Forms.MessageBox.Show("No Sketch Elements generated", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // if no sketch is active then we instert a new one, if we are in a sketch already we add it there
            Sketch myLocated = (Sketch)aModel.GetActiveSketch2();
            // With no open sketch, Insert3DSketch starts one, and the active sketch is read again
            // to get it.
            if (myLocated == null)
            {
                myManager.Insert3DSketch(true);
                myLocated = (Sketch)aModel.GetActiveSketch2();
            }
            // is it a 2D sketch, then this make no sense for poly lines
            if (!myLocated.Is3D())
            {
                // An open 2D sketch is left untouched.
                System.Windows.Forms.MessageBox.Show("Can not insert in to 2D sketch", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Clear selection
            aModel.ClearSelection2(true);
            // Turn off interfence. important!!
            myManager.AddToDB = true;
            // AddToDB writes entities straight to the model without snapping to nearby geometry,
            // and DisplayWhenAdded defers drawing. Both are restored after the loop.
            myManager.DisplayWhenAdded = false;

            // Segments take precedence: points are used only when the slice gave no segments, so a
            // slice with both gives only lines.
            if (aSegs.Count != 0)
            {
                foreach(PL.GLSegment myInsert in aSegs)
                        {
                            SolidWorks.Interop.sldworks.SketchSegment myPoly = myManager.CreateLine(myInsert.p0.x
                                                                                                   , myInsert.p0.y
                                                                                                   , myInsert.p0.z
                                                                                                   , myInsert.p1.x
                                                                                                   , myInsert.p1.y
                                                                                                   , myInsert.p1.z
                                                                                                   );
                            // Only lines get the construction flag; points are always created as
                            // ordinary geometry.
                            myPoly.ConstructionGeometry = this.ForConstruction.Checked;
                        }
            }
            else if(aPoints.Count != 0)
            {
                foreach (PL.GLPoint3 myPoint in aPoints)
                {
                    myManager.CreatePoint(myPoint.x
                                         , myPoint.y
                                         , myPoint.z
                                         );
                }
 
            }
            myManager.AddToDB = false;
            myManager.DisplayWhenAdded = true;
            // Calling Insert3DSketch inside a sketch closes it. This closes even a sketch that was
            // already open before OK.
            myManager.Insert3DSketch(true);
            aModel.ClearSelection2(true);
        }

        //================ Lines
        private void Sketch2D()
        {
            ModelDoc2 aModel;
            SketchManager myManager;
            PL.GLPlane myPl = new PL.GLPlane();
            System.Collections.Generic.List<PL.GLPoint3> aPoints;
            System.Collections.Generic.List<PL.GLSegment> aSegs;

            aModel = (ModelDoc2)mAddin.SwApp.ActiveDoc;
            myManager = aModel.SketchManager;
            mAddin.Render.PlaneFromPreview(ref myPl);
            aPoints = mAddin.Render.SlicePoints(myPl);
            aSegs = mAddin.Render.SliceSegments(myPl);
            if ((aPoints == null) && (aSegs == null))
                return;
            if ((aSegs.Count == 0) && (aPoints.Count == 0))
            {
                System.Windows.Forms.MessageBox.Show("No Sketch Elements generated", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // if no sketch is active then we instert a new one, if we are in a sketch already we add it there
            Sketch myLocated = (Sketch)aModel.GetActiveSketch2();
            // The open sketch is reused; a new 2D sketch is started only when none is open. It
            // needs a selected plane or face to start on.
            if (myLocated == null)
            {
                myManager.InsertSketch(true);
                myLocated = (Sketch)aModel.GetActiveSketch2();
            }
            if (myLocated == null)
            {
                System.Windows.Forms.MessageBox.Show("Select a plane or face for the 2D sketch", "No Plane or Sketch Selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // is it a 3D sketch, then this make no sense for poly lines
            if (myLocated.Is3D())
            {
                System.Windows.Forms.MessageBox.Show("Can not insert in to 3D sketch", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Transpose to local sketch units as tansform
            MathTransform myTranform;

            // The transform is taken from the sketch before the selection is cleared and any
            // geometry is added.
            myTranform = myLocated.ModelToSketchTransform;
            // Clear selection to avoid conflict in insert
            aModel.ClearSelection2(true);
            // Turn off interfence. important!!
            myManager.AddToDB = true;
            myManager.DisplayWhenAdded = false;

            if (aSegs.Count != 0)
            {
                foreach (PL.GLSegment mySeg in aSegs)
                {
                    PL.GLSegment myInsert = mySeg;
                    // MTMultiply overwrites each coordinate in place through ref with its
                    // transformed value.
                    MathUtil.MTMultiply(myTranform, ref myInsert.p0.x, ref myInsert.p0.y, ref myInsert.p0.z);
                    MathUtil.MTMultiply(myTranform, ref myInsert.p1.x, ref myInsert.p1.y, ref myInsert.p1.z);


                    // Only the transformed x and y are used, and z is passed as 0.0, so every line
                    // lies flat on the sketch plane. For example, a transformed endpoint (0.1,
                    // 0.2, 0.05) becomes (0.1, 0.2, 0).
                    SolidWorks.Interop.sldworks.SketchSegment myPoly = myManager.CreateLine(myInsert.p0.x
                                                                                            , myInsert.p0.y
                                                                                            , 0.0
                                                                                            , myInsert.p1.x
                                                                                            , myInsert.p1.y
                                                                                            , 0.0
                                                                                            );
                    // As in Sketch3D, the construction flag is applied to lines only.
                    myPoly.ConstructionGeometry = this.ForConstruction.Checked;
                }
            }
            else if (aPoints.Count != 0)
            {
                foreach (PL.GLPoint3 mySlicePoint in aPoints)
                {
                    PL.GLPoint3 myPoint = mySlicePoint;
                    // Points are transformed the same way and also have their z dropped.
                    MathUtil.MTMultiply(myTranform, ref myPoint.x, ref myPoint.y, ref myPoint.z);
                    myManager.CreatePoint(myPoint.x
                                         , myPoint.y
                                         , 0.0
                                         );
                }
            }
 
            myManager.AddToDB = false;
            myManager.DisplayWhenAdded = true;
            // InsertSketch closes the 2D sketch, whether this method opened it or it was already
            // open.
            myManager.InsertSketch(true);
            aModel.ClearSelection2(true);
        }
        /// <summary>
        /// A click performs no action; the warning reaches the user through toolTip1's balloon,
        /// whose text is loaded from the form's resources.
        /// </summary>
        private void bWarning_Click(object sender, EventArgs e)
        {

        }

    }
}
