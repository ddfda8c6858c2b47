/*
 * Drives a borderless panel that defines a clip box over a point cloud held by the add-in's
 * renderer and then clips, restores or erases points with it. Clicking a Set button puts the
 * renderer into point selection and records the pending pick in mCurrentMode. OnPicking,
 * registered in PMPOpen, reads the picked points, hands them to the renderer's cube setters and
 * ends the pick. The numeric control feeds mIncrementValue, which the twelve face buttons pass to
 * the renderer as a signed step. SetAddin must run before PMPOpen. PMPClose unregisters the
 * picking handler, and most actions finish by redrawing the active document.
 */
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using PL;

namespace jallaRen
{
    /// <summary>
    /// Panel that defines a clip box from picked points, nudges its six faces, and applies, resets
    /// or permanently erases the clip.
    /// </summary>
    public class PMPClipCube : System.Windows.Forms.Form, PMPInterface
    {
        /// <summary>
        /// Set only through SetAddin. Nearly every method dereferences it, so it must be assigned
        /// before the panel is opened or clicked.
        /// </summary>
        private SwAddin mAddin;
        /// <summary>
        /// Shared by the three Set button handlers, which start or cancel a pick, and by OnPicking,
        /// which ends one. It starts as None.
        /// </summary>
        private PointMode mCurrentMode;
        /// <summary>
        /// PMPOpen writes these onto the buttons, replacing the designer texts. A button shows
        /// processingLabel while its pick is pending and gets its own label back when the pick
        /// ends.
        /// </summary>
        private string btnWidthLabel = "Set Width";
        private string btnLengthLabel = "Set Length";
        private string btnDepthLabel = "Set Depth";
        private string processingLabel = "Selecting...";
        /// <summary>
        /// The signed step used by the face nudges. It stays 0 until the numeric control's
        /// ValueChanged handler first runs.
        /// </summary>
        private float mIncrementValue;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bClipVolume;
        private System.Windows.Forms.Button bResetAll;
        private System.Windows.Forms.Button bSaveChanges;
        private System.Windows.Forms.Label labelCubeWidth;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnSetCubeWidth;
        private System.Windows.Forms.Label labelCubeDepth;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnSetCubeDepth;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSetCubeLength;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelCubeLength;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnBottomPlaneIncrease;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnBottomPlaneDecrease;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnTopPlaneIncrease;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnTopPlaneDecrease;
        private System.Windows.Forms.Button btnRightPlaneIncrease;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnRightPlaneDecrease;
        private System.Windows.Forms.Button btnLeftPlaneIncrease;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnLeftPlaneDecrease;
        private System.Windows.Forms.Button btnBackPlaneIncrease;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnBackPlaneDecrease;
        private System.Windows.Forms.Button btnFrontPlaneIncrease;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnFrontPlaneDecrease;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bResetClip;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.CheckBox cbCenterClip;

        /// <summary>
        /// The pick currently waiting for points. None means no pick is pending, and only one can
        /// be pending at a time.
        /// </summary>
        private enum PointMode { None, CubeWidth, CubeLength, CubeDepth }

        /// <summary>
        /// Only builds the controls. Renderer state is read in PMPOpen.
        /// </summary>
        public PMPClipCube()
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
        /// <summary>
        /// No work is needed here, because picks arrive through OnPicking once PMPOpen has
        /// registered it.
        /// </summary>
        public void PMPOnNewSelection()
        {
        }

        /// <summary>
        /// Callback for the renderer's picks. It fetches the picked points and uses mCurrentMode to
        /// choose which cube setter receives them. For example, in CubeWidth mode with two points,
        /// it calls SetClipCubeBaseLine(points[0], points[1]), marks width "Set" and ends the pick.
        /// </summary>
        private void OnPicking(int i)
        {
            List<GLPoint3> points = null;
            // A failed fetch returns before the cleanup, so the pending mode and Point select mode
            // both stay on.
            if (!mAddin.Render.GetPoints(ref points))
                return;

            switch (mCurrentMode)
            {
                case PointMode.CubeWidth:
                    {
                        // A pick with the wrong count returns before the cleanup below. The mode
                        // and selection stay active, so the user can keep picking until the count
                        // matches.
                        if (points.Count != 2) return;
                        // The Enable call resets the button text, mode and select mode, and sets
                        // the label. The shared cleanup below repeats the mode and select-mode
                        // reset.
                        mAddin.Render.SetClipCubeBaseLine(points[0], points[1]);
                        EnableCubeWidthButton(false, true);
                    }
                    break;

                case PointMode.CubeLength:
                    {
                        // Length takes exactly one point. A pick with two points returns early,
                        // and the pick stays pending.
                        if (points.Count != 1) return;
                        mAddin.Render.SetClipCubePlaneHeight(points[0]);
                        EnableCubeLengthButton(false, true);
                    }
                    break;

                case PointMode.CubeDepth:
                    {
                        if (points.Count != 1) return;
                        mAddin.Render.SetClipCubeCubeHeight(points[0]);
                        EnableCubeDepthButton(false, true);
                        // Only a successful depth pick enables the face and clip controls during a
                        // session.
                        EnableCubeOnlyFeatures(true);
                    }
                    break;

                // A pick that arrives with no pending mode sets nothing but still reaches the
                // cleanup.
                case PointMode.None:
                    break;
            }

            // This cleanup runs for every mode, including None, once GetPoints succeeds. Any stray
            // selection is dropped and picking is switched off.
            mAddin.Render.ClearSelect();
            mAddin.Render.SetSelectMode(SelectMode.None);
            mCurrentMode = PointMode.None;

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        /// <summary>
        /// Exact float comparison, so only a point at exactly (0, 0, 0) reads as unset. A real pick
        /// at the origin would also read as unset.
        /// </summary>
        private bool isZero(GLPoint3 p)
        {
            if (p.x == 0.0f && p.y == 0.0f && p.z == 0.0f) return true;
            return false;
        }
        /// <summary>
        /// Five decimals in the current culture, e.g. (1.5, 0, -2) gives "(1.50000, 0.00000,
        /// -2.00000)". Some cultures use a comma as the decimal separator.
        /// </summary>
        public string ConvertToString(GLPoint3 point)
        {
            return string.Format("({0:0.00000}, {1:0.00000}, {2:0.00000})", point.x, point.y, point.z);
        }

        public void PMPOpen()
        {
            // Without a part-only mesh there is nothing to clip, so the page closes before any
            // renderer state is touched.
            if (mAddin.mUserPage.GetPMP_PartOnlyMesh() == null) { mAddin.mUserPage.Close(false); return; }

            // Turns on the cube preview while the panel is open. PMPClose turns it off again.
            mAddin.Render.SetShowClipCubePreview(true);

            // Setting Value fires ValueChanged only when the value differs, and that handler is
            // the only thing that updates mIncrementValue. Both paths leave the step at 1 on open.
            numericUpDown1.Value = new decimal(1);
            labelCubeWidth.Text = "None";
            labelCubeLength.Text = "None";
            labelCubeDepth.Text = "None";

            btnSetCubeWidth.Text = btnWidthLabel;
            btnSetCubeLength.Text = btnLengthLabel;
            btnSetCubeDepth.Text = btnDepthLabel;

            // New points start at (0, 0, 0), which is the value isZero treats as unset.
            GLPoint3 p1 = new GLPoint3() , p2 = new GLPoint3();
            GLPoint3 lengthPoint = new GLPoint3();
            GLPoint3 depthPoint = new GLPoint3();

            // Each getter fills its ref point from the cube the renderer currently holds.
            mAddin.Render.GetClipCubeBaseLine(ref p1, ref p2);
            mAddin.Render.GetClipCubePlaneHeight(ref lengthPoint);
            mAddin.Render.GetClipCubeCubeHeight(ref depthPoint);

            // The renderer keeps the cube between openings, so the labels are rebuilt from its
            // stored points. An all-zero point counts as not set, so width needs both endpoints to
            // be non-zero.
            if(!isZero(p1) && !isZero(p2))
            {
                labelCubeWidth.Text = "Set";
            }

            if(!isZero(lengthPoint))
            {
                labelCubeLength.Text = "Set";
            }

            // Depth is the last pick. Once it exists, the face nudges, clip and erase are usable.
            // Without it they are disabled even if width and length are set.
            if(!isZero(depthPoint))
            {
                labelCubeDepth.Text = "Set";
                EnableCubeOnlyFeatures(true);
            }
            else
            {
                EnableCubeOnlyFeatures(false);
            }

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            // The handler is registered only after the panel state is rebuilt. The early return
            // for a missing mesh never registers it.
            mAddin.Render.SetPickingHandler(OnPicking);
        }
        /// <summary>
        /// OK and Cancel share the same teardown. Cancel does not undo a clip or an erase made
        /// while the panel was open.
        /// </summary>
        public void PMPCloseOk()
        {
            PMPClose();
        }
        public void PMPCloseCancel()
        {
            PMPClose();
        }

        /// <summary>
        /// Covers the twelve face nudges plus Clip Volume and Delete. Both reset buttons stay
        /// enabled regardless.
        /// </summary>
        private void EnableCubeOnlyFeatures(bool enable)
        {
            btnBottomPlaneDecrease.Enabled = enable;
            btnBottomPlaneIncrease.Enabled = enable;

            btnTopPlaneDecrease.Enabled = enable;
            btnTopPlaneIncrease.Enabled = enable;

            btnFrontPlaneDecrease.Enabled = enable;
            btnFrontPlaneIncrease.Enabled = enable;

            btnBackPlaneDecrease.Enabled = enable;
            btnBackPlaneIncrease.Enabled = enable;

            btnLeftPlaneDecrease.Enabled = enable;
            btnLeftPlaneIncrease.Enabled = enable;

            btnRightPlaneDecrease.Enabled = enable;
            btnRightPlaneIncrease.Enabled = enable;

            bClipVolume.Enabled = enable;
            bSaveChanges.Enabled = enable;
        }

        public void PMPClose()
        {
            // This runs on both OK and Cancel, so the document is marked modified even when
            // nothing changed.
            SwAddin.mDocumentManager.SetActiveDocumentModified();

            // Reverses the preview turned on in PMPOpen and leaves the renderer out of point
            // selection.
            mAddin.Render.SetShowClipCubePreview(false);
            mAddin.Render.ClearSelect();
            mAddin.Render.SetSelectMode(SelectMode.None);
            // The handler is removed here so OnPicking cannot fire against a closed panel.
            mAddin.Render.RemovePickingHandler();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        /// <summary>
        /// Applies the current cube through ClipCube. Face nudges never call it, so moved faces
        /// take effect only when Clip Volume is pressed.
        /// </summary>
        private void UpdateClipVolume()
        {
            mAddin.Render.ClipCube();
            mAddin.Render.ClearSelect();
            // The visible box is refreshed after clipping so it matches the remaining points.
            mAddin.UpdateVisibleBox();

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        /// <summary>
        /// Shared by Reset Clip and Reset All. It restores the clipped points, clears the selection
        /// and refreshes the visible box before redrawing.
        /// </summary>
        private void ResetClipVolume()
        {
            mAddin.Render.ResetClipVolumes();
            mAddin.Render.ClearSelect();
            mAddin.UpdateVisibleBox();

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Clickable only after depth is known, because EnableCubeOnlyFeatures gates it.
        /// </summary>
        private void bClipVolume_Click(object sender, EventArgs e)
        {
            UpdateClipVolume();
        }
        
        /// <summary>
        /// Clears the cube definition as well as the clip, so width, length and depth must be
        /// picked again.
        /// </summary>
        private void bResetAll_Click(object sender, EventArgs e)
        {
            // The cube is cleared first. ResetClipVolume then restores the points and performs the
            // single redraw for the whole reset.
            mAddin.Render.ResetClipCube();

            labelCubeWidth.Text = "None";
            labelCubeLength.Text = "None";
            labelCubeDepth.Text = "None";
            EnableCubeOnlyFeatures(false);

            ResetClipVolume();
        }
        /// <summary>
        /// Restores the clipped points but keeps the cube, so Clip Volume can be applied again
        /// without repicking.
        /// </summary>
        private void bResetClip_Click(object sender, EventArgs e)
        {
            ResetClipVolume();
        }
        
        /// <summary>
        /// Erasing is permanent, so it is offered only while points are clipped and only after a
        /// Yes. The checkbox decides whether the remaining points are recentred. The page closes
        /// afterwards.
        /// </summary>
        private void bSaveChanges_Click(object sender, EventArgs e)
        {
            // IsClipped gates the erase, so erasing without an applied clip shows the notice below
            // instead.
            if(mAddin.Render.IsClipped())
            {
                if (MessageBox.Show("Are you sure you want to erase clipped points? Points inside of cube will remain and Pointcloud cannot be reset after this. Remaining points will be recentered", "Save New PointCloud Volume", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The Center Clip checkbox is read only here. It has no change handler of its
                    // own.
                    mAddin.Render.EraseClippedPoints(cbCenterClip.Checked);
                    ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
                    // The page closes only after Yes. Answering No leaves the panel open with the
                    // clip still applied.
                    mAddin.mUserPage.Close(true);
                }
            }
            else
            {
                // Only informs the user. No renderer state changes.
                MessageBox.Show("No points are clipped", "Erase Clipped Points");
            }
        }

        /// <summary>
        /// enable=true starts a pick in Point select mode; false ends it. success only ever sets
        /// the label to "Set", so a cancelled pick keeps an earlier "Set".
        /// </summary>
        private void EnableCubeWidthButton(bool enable, bool success)
        {
            if (enable)
            {
                btnSetCubeWidth.Text = processingLabel;
                mAddin.Render.SetSelectMode(SelectMode.Point);
                // This mode is what OnPicking later matches against the number of picked points.
                mCurrentMode = PointMode.CubeWidth;
            }
            else
            {
                btnSetCubeWidth.Text = btnWidthLabel;
                mCurrentMode = PointMode.None;
                mAddin.Render.SetSelectMode(SelectMode.None);
            }

            if (success)
            {
                labelCubeWidth.Text = "Set";
            }
        }

        /// <summary>
        /// Same start and end pattern as EnableCubeWidthButton, applied to the length button, label
        /// and CubeLength mode.
        /// </summary>
        private void EnableCubeLengthButton(bool enable, bool success)
        {
            if (enable)
            {
                btnSetCubeLength.Text = processingLabel;
                mAddin.Render.SetSelectMode(SelectMode.Point);
                mCurrentMode = PointMode.CubeLength;
            }
            else
            {
                btnSetCubeLength.Text = btnLengthLabel;
                mCurrentMode = PointMode.None;
                mAddin.Render.SetSelectMode(SelectMode.None);
            }

            if (success)
            {
                labelCubeLength.Text = "Set";
            }
        }
        /// <summary>
        /// Same pattern for depth. OnPicking calls EnableCubeOnlyFeatures after this succeeds.
        /// </summary>
        private void EnableCubeDepthButton(bool enable, bool success)
        {
            if (enable)
            {
                btnSetCubeDepth.Text = processingLabel;
                mAddin.Render.SetSelectMode(SelectMode.Point);
                mCurrentMode = PointMode.CubeDepth;
            }
            else
            {
                btnSetCubeDepth.Text = btnDepthLabel;
                mCurrentMode = PointMode.None;
                mAddin.Render.SetSelectMode(SelectMode.None);
            }

            if (success)
            {
                labelCubeDepth.Text = "Set";
            }
        }

        /// <summary>
        /// The button toggles. A second click cancels its own pick, and a new pick starts only when
        /// no other pick is pending. Clicking while a different pick is pending does nothing.
        /// </summary>
        private void btnSetCubeWidth_Click(object sender, EventArgs e)
        {
            if (mCurrentMode == PointMode.CubeWidth)
            {
                EnableCubeWidthButton(false, false);
            }
            else if (mCurrentMode == PointMode.None)
            {
                EnableCubeWidthButton(true, false);
            }
        }
        
        /// <summary>
        /// Same toggle rules as width. For example, while a width pick is pending, a click here is
        /// ignored.
        /// </summary>
        private void btnSetCubeLength_Click(object sender, EventArgs e)
        {
            if (mCurrentMode == PointMode.CubeLength)
            {
                EnableCubeLengthButton(false, false);
            }
            else if (mCurrentMode == PointMode.None)
            {
                EnableCubeLengthButton(true, false);
            }
        }
        /// <summary>
        /// Same toggle rules for depth. Finishing a depth pick is what unlocks the face nudges.
        /// </summary>
        private void btnSetCubeDepth_Click(object sender, EventArgs e)
        {
            if (mCurrentMode == PointMode.CubeDepth)
            {
                EnableCubeDepthButton(false, false);
            }
            else if (mCurrentMode == PointMode.None)
            {
                EnableCubeDepthButton(true, false);
            }
        }
        
        private void btnBottomPlaneDecrease_Click(object sender, EventArgs e)
        {
            // Decrease passes the negated step, e.g. a step of 0.25 moves this face by -0.25.
            mAddin.Render.MoveClipCubeBottomPlane(-mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Increase passes the step unchanged, e.g. a step of 1 moves this face by +1.
        /// </summary>
        private void btnBottomPlaneIncrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeBottomPlane(mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// The top, front, back, left and right pairs follow the bottom pair: Decrease negates
        /// mIncrementValue, Increase passes it as is, and each click redraws at once.
        /// </summary>
        private void btnTopPlaneDecrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeTopPlane(-mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void btnTopPlaneIncrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeTopPlane(mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Front face pair. With a step of 0.5, one Decrease followed by one Increase moves the
        /// face by -0.5 and then +0.5, a net change of 0.
        /// </summary>
        private void btnFrontPlaneDecrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeFrontPlane(-mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void btnFrontPlaneIncrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeFrontPlane(mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Back face pair, moved through MoveClipCubeBackPlane with the same signed step.
        /// </summary>
        private void btnBackPlaneDecrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeBackPlane(-mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void btnBackPlaneIncrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeBackPlane(mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Left face pair, moved through MoveClipCubeLeftPlane with the same signed step.
        /// </summary>
        private void btnLeftPlaneDecrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeLeftPlane(-mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void btnLeftPlaneIncrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeLeftPlane(mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Right face pair, moved through MoveClipCubeRightPlane with the same signed step.
        /// </summary>
        private void btnRightPlaneDecrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeRightPlane(-mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void btnRightPlaneIncrease_Click(object sender, EventArgs e)
        {
            mAddin.Render.MoveClipCubeRightPlane(mIncrementValue);

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }
        
        /// <summary>
        /// The control allows 0 to 10000 in steps of 0.01 with two decimals. The float conversion
        /// is approximate, e.g. 0.01 becomes about 0.0099999998. A zero step makes every nudge do
        /// nothing.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            mIncrementValue = Decimal.ToSingle(numericUpDown1.Value);
        }

        /// <summary>
        /// Disposes the components container when it is set, and then lets the base Form dispose
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The pick buttons, face nudges and increment control sit in groupBox1,
        /// while Center Clip, Clip Volume, Reset Clip, Reset All and Delete sit directly on the
        /// form. Every button's Click, and the increment control's ValueChanged, is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.bClipVolume = new System.Windows.Forms.Button();
            this.bResetAll = new System.Windows.Forms.Button();
            this.bSaveChanges = new System.Windows.Forms.Button();
            this.labelCubeWidth = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSetCubeWidth = new System.Windows.Forms.Button();
            this.labelCubeDepth = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnSetCubeDepth = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRightPlaneIncrease = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.btnRightPlaneDecrease = new System.Windows.Forms.Button();
            this.btnLeftPlaneIncrease = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.btnLeftPlaneDecrease = new System.Windows.Forms.Button();
            this.btnBackPlaneIncrease = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.btnBackPlaneDecrease = new System.Windows.Forms.Button();
            this.btnFrontPlaneIncrease = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.btnFrontPlaneDecrease = new System.Windows.Forms.Button();
            this.btnTopPlaneIncrease = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.btnTopPlaneDecrease = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnBottomPlaneIncrease = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.btnBottomPlaneDecrease = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSetCubeLength = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCubeLength = new System.Windows.Forms.Label();
            this.bResetClip = new System.Windows.Forms.Button();
            this.cbCenterClip = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "* Click button and select two points";
            // 
            // bClipVolume
            // 
            this.bClipVolume.Location = new System.Drawing.Point(41, 541);
            this.bClipVolume.Name = "bClipVolume";
            this.bClipVolume.Size = new System.Drawing.Size(131, 31);
            this.bClipVolume.TabIndex = 1;
            this.bClipVolume.Text = "Clip Volume";
            this.bClipVolume.UseVisualStyleBackColor = true;
            this.bClipVolume.Click += new System.EventHandler(this.bClipVolume_Click);
            // 
            // bResetAll
            // 
            this.bResetAll.Location = new System.Drawing.Point(41, 612);
            this.bResetAll.Name = "bResetAll";
            this.bResetAll.Size = new System.Drawing.Size(131, 28);
            this.bResetAll.TabIndex = 3;
            this.bResetAll.Text = "Reset All";
            this.bResetAll.UseVisualStyleBackColor = true;
            this.bResetAll.Click += new System.EventHandler(this.bResetAll_Click);
            // 
            // bSaveChanges
            // 
            this.bSaveChanges.Location = new System.Drawing.Point(34, 670);
            this.bSaveChanges.Name = "bSaveChanges";
            this.bSaveChanges.Size = new System.Drawing.Size(151, 28);
            this.bSaveChanges.TabIndex = 5;
            this.bSaveChanges.Text = "Delete Non-Clipped Points";
            this.bSaveChanges.UseVisualStyleBackColor = true;
            this.bSaveChanges.Click += new System.EventHandler(this.bSaveChanges_Click);
            // 
            // labelCubeWidth
            // 
            this.labelCubeWidth.AutoSize = true;
            this.labelCubeWidth.Location = new System.Drawing.Point(103, 42);
            this.labelCubeWidth.Name = "labelCubeWidth";
            this.labelCubeWidth.Size = new System.Drawing.Size(33, 13);
            this.labelCubeWidth.TabIndex = 26;
            this.labelCubeWidth.Text = "None";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 23;
            this.label5.Text = "1. Width Status : ";
            // 
            // btnSetCubeWidth
            // 
            this.btnSetCubeWidth.Location = new System.Drawing.Point(37, 64);
            this.btnSetCubeWidth.Name = "btnSetCubeWidth";
            this.btnSetCubeWidth.Size = new System.Drawing.Size(131, 28);
            this.btnSetCubeWidth.TabIndex = 31;
            this.btnSetCubeWidth.Text = "Set Width";
            this.btnSetCubeWidth.UseVisualStyleBackColor = true;
            this.btnSetCubeWidth.Click += new System.EventHandler(this.btnSetCubeWidth_Click);
            // 
            // labelCubeDepth
            // 
            this.labelCubeDepth.AutoSize = true;
            this.labelCubeDepth.Location = new System.Drawing.Point(103, 177);
            this.labelCubeDepth.Name = "labelCubeDepth";
            this.labelCubeDepth.Size = new System.Drawing.Size(33, 13);
            this.labelCubeDepth.TabIndex = 33;
            this.labelCubeDepth.Text = "None";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 177);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 32;
            this.label8.Text = "3. Depth Status : ";
            // 
            // btnSetCubeDepth
            // 
            this.btnSetCubeDepth.Location = new System.Drawing.Point(37, 196);
            this.btnSetCubeDepth.Name = "btnSetCubeDepth";
            this.btnSetCubeDepth.Size = new System.Drawing.Size(131, 28);
            this.btnSetCubeDepth.TabIndex = 34;
            this.btnSetCubeDepth.Text = "Set Depth(Height)";
            this.btnSetCubeDepth.UseVisualStyleBackColor = true;
            this.btnSetCubeDepth.Click += new System.EventHandler(this.btnSetCubeDepth_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.numericUpDown1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnRightPlaneIncrease);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.btnRightPlaneDecrease);
            this.groupBox1.Controls.Add(this.btnLeftPlaneIncrease);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.btnLeftPlaneDecrease);
            this.groupBox1.Controls.Add(this.btnBackPlaneIncrease);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.btnBackPlaneDecrease);
            this.groupBox1.Controls.Add(this.btnFrontPlaneIncrease);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.btnFrontPlaneDecrease);
            this.groupBox1.Controls.Add(this.btnTopPlaneIncrease);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.btnTopPlaneDecrease);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.btnBottomPlaneIncrease);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.btnBottomPlaneDecrease);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.btnSetCubeDepth);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnSetCubeLength);
            this.groupBox1.Controls.Add(this.labelCubeDepth);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labelCubeLength);
            this.groupBox1.Controls.Add(this.labelCubeWidth);
            this.groupBox1.Controls.Add(this.btnSetCubeWidth);
            this.groupBox1.Location = new System.Drawing.Point(4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 500);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Set Cube Constraints";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(27, 283);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 13);
            this.label7.TabIndex = 61;
            this.label7.Text = "Increment";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.DecimalPlaces = 2;
            this.numericUpDown1.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numericUpDown1.Location = new System.Drawing.Point(113, 276);
            this.numericUpDown1.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown1.TabIndex = 60;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 237);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(165, 13);
            this.label4.TabIndex = 59;
            this.label4.Text = "* Adjust planes to resize the Cube";
            // 
            // btnRightPlaneIncrease
            // 
            this.btnRightPlaneIncrease.Location = new System.Drawing.Point(141, 447);
            this.btnRightPlaneIncrease.Name = "btnRightPlaneIncrease";
            this.btnRightPlaneIncrease.Size = new System.Drawing.Size(22, 23);
            this.btnRightPlaneIncrease.TabIndex = 58;
            this.btnRightPlaneIncrease.Text = ">";
            this.btnRightPlaneIncrease.UseVisualStyleBackColor = true;
            this.btnRightPlaneIncrease.Click += new System.EventHandler(this.btnRightPlaneIncrease_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(27, 452);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(62, 13);
            this.label14.TabIndex = 57;
            this.label14.Text = "Right Plane";
            // 
            // btnRightPlaneDecrease
            // 
            this.btnRightPlaneDecrease.Location = new System.Drawing.Point(113, 447);
            this.btnRightPlaneDecrease.Name = "btnRightPlaneDecrease";
            this.btnRightPlaneDecrease.Size = new System.Drawing.Size(22, 23);
            this.btnRightPlaneDecrease.TabIndex = 56;
            this.btnRightPlaneDecrease.Text = "<";
            this.btnRightPlaneDecrease.UseVisualStyleBackColor = true;
            this.btnRightPlaneDecrease.Click += new System.EventHandler(this.btnRightPlaneDecrease_Click);
            // 
            // btnLeftPlaneIncrease
            // 
            this.btnLeftPlaneIncrease.Location = new System.Drawing.Point(141, 419);
            this.btnLeftPlaneIncrease.Name = "btnLeftPlaneIncrease";
            this.btnLeftPlaneIncrease.Size = new System.Drawing.Size(22, 23);
            this.btnLeftPlaneIncrease.TabIndex = 55;
            this.btnLeftPlaneIncrease.Text = ">";
            this.btnLeftPlaneIncrease.UseVisualStyleBackColor = true;
            this.btnLeftPlaneIncrease.Click += new System.EventHandler(this.btnLeftPlaneIncrease_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(27, 424);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 13);
            this.label13.TabIndex = 54;
            this.label13.Text = "Left Plane";
            // 
            // btnLeftPlaneDecrease
            // 
            this.btnLeftPlaneDecrease.Location = new System.Drawing.Point(113, 419);
            this.btnLeftPlaneDecrease.Name = "btnLeftPlaneDecrease";
            this.btnLeftPlaneDecrease.Size = new System.Drawing.Size(22, 23);
            this.btnLeftPlaneDecrease.TabIndex = 53;
            this.btnLeftPlaneDecrease.Text = "<";
            this.btnLeftPlaneDecrease.UseVisualStyleBackColor = true;
            this.btnLeftPlaneDecrease.Click += new System.EventHandler(this.btnLeftPlaneDecrease_Click);
            // 
            // btnBackPlaneIncrease
            // 
            this.btnBackPlaneIncrease.Location = new System.Drawing.Point(141, 390);
            this.btnBackPlaneIncrease.Name = "btnBackPlaneIncrease";
            this.btnBackPlaneIncrease.Size = new System.Drawing.Size(22, 23);
            this.btnBackPlaneIncrease.TabIndex = 52;
            this.btnBackPlaneIncrease.Text = ">";
            this.btnBackPlaneIncrease.UseVisualStyleBackColor = true;
            this.btnBackPlaneIncrease.Click += new System.EventHandler(this.btnBackPlaneIncrease_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(27, 395);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(62, 13);
            this.label12.TabIndex = 51;
            this.label12.Text = "Back Plane";
            // 
            // btnBackPlaneDecrease
            // 
            this.btnBackPlaneDecrease.Location = new System.Drawing.Point(113, 390);
            this.btnBackPlaneDecrease.Name = "btnBackPlaneDecrease";
            this.btnBackPlaneDecrease.Size = new System.Drawing.Size(22, 23);
            this.btnBackPlaneDecrease.TabIndex = 50;
            this.btnBackPlaneDecrease.Text = "<";
            this.btnBackPlaneDecrease.UseVisualStyleBackColor = true;
            this.btnBackPlaneDecrease.Click += new System.EventHandler(this.btnBackPlaneDecrease_Click);
            // 
            // btnFrontPlaneIncrease
            // 
            this.btnFrontPlaneIncrease.Location = new System.Drawing.Point(141, 361);
            this.btnFrontPlaneIncrease.Name = "btnFrontPlaneIncrease";
            this.btnFrontPlaneIncrease.Size = new System.Drawing.Size(22, 23);
            this.btnFrontPlaneIncrease.TabIndex = 49;
            this.btnFrontPlaneIncrease.Text = ">";
            this.btnFrontPlaneIncrease.UseVisualStyleBackColor = true;
            this.btnFrontPlaneIncrease.Click += new System.EventHandler(this.btnFrontPlaneIncrease_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(27, 366);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(61, 13);
            this.label11.TabIndex = 48;
            this.label11.Text = "Front Plane";
            // 
            // btnFrontPlaneDecrease
            // 
            this.btnFrontPlaneDecrease.Location = new System.Drawing.Point(113, 361);
            this.btnFrontPlaneDecrease.Name = "btnFrontPlaneDecrease";
            this.btnFrontPlaneDecrease.Size = new System.Drawing.Size(22, 23);
            this.btnFrontPlaneDecrease.TabIndex = 47;
            this.btnFrontPlaneDecrease.Text = "<";
            this.btnFrontPlaneDecrease.UseVisualStyleBackColor = true;
            this.btnFrontPlaneDecrease.Click += new System.EventHandler(this.btnFrontPlaneDecrease_Click);
            // 
            // btnTopPlaneIncrease
            // 
            this.btnTopPlaneIncrease.Location = new System.Drawing.Point(141, 332);
            this.btnTopPlaneIncrease.Name = "btnTopPlaneIncrease";
            this.btnTopPlaneIncrease.Size = new System.Drawing.Size(22, 23);
            this.btnTopPlaneIncrease.TabIndex = 46;
            this.btnTopPlaneIncrease.Text = ">";
            this.btnTopPlaneIncrease.UseVisualStyleBackColor = true;
            this.btnTopPlaneIncrease.Click += new System.EventHandler(this.btnTopPlaneIncrease_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(27, 337);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 13);
            this.label10.TabIndex = 45;
            this.label10.Text = "Top Plane";
            // 
            // btnTopPlaneDecrease
            // 
            this.btnTopPlaneDecrease.Location = new System.Drawing.Point(113, 332);
            this.btnTopPlaneDecrease.Name = "btnTopPlaneDecrease";
            this.btnTopPlaneDecrease.Size = new System.Drawing.Size(22, 23);
            this.btnTopPlaneDecrease.TabIndex = 44;
            this.btnTopPlaneDecrease.Text = "<";
            this.btnTopPlaneDecrease.UseVisualStyleBackColor = true;
            this.btnTopPlaneDecrease.Click += new System.EventHandler(this.btnTopPlaneDecrease_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 258);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(108, 13);
            this.label9.TabIndex = 43;
            this.label9.Text = "4. Move Cube planes";
            // 
            // btnBottomPlaneIncrease
            // 
            this.btnBottomPlaneIncrease.Location = new System.Drawing.Point(141, 302);
            this.btnBottomPlaneIncrease.Name = "btnBottomPlaneIncrease";
            this.btnBottomPlaneIncrease.Size = new System.Drawing.Size(22, 23);
            this.btnBottomPlaneIncrease.TabIndex = 40;
            this.btnBottomPlaneIncrease.Text = ">";
            this.btnBottomPlaneIncrease.UseVisualStyleBackColor = true;
            this.btnBottomPlaneIncrease.Click += new System.EventHandler(this.btnBottomPlaneIncrease_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(27, 307);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 13);
            this.label6.TabIndex = 39;
            this.label6.Text = "Bottom Plane";
            // 
            // btnBottomPlaneDecrease
            // 
            this.btnBottomPlaneDecrease.Location = new System.Drawing.Point(113, 302);
            this.btnBottomPlaneDecrease.Name = "btnBottomPlaneDecrease";
            this.btnBottomPlaneDecrease.Size = new System.Drawing.Size(22, 23);
            this.btnBottomPlaneDecrease.TabIndex = 38;
            this.btnBottomPlaneDecrease.Text = "<";
            this.btnBottomPlaneDecrease.UseVisualStyleBackColor = true;
            this.btnBottomPlaneDecrease.Click += new System.EventHandler(this.btnBottomPlaneDecrease_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(157, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "* Click button and select a point";
            // 
            // btnSetCubeLength
            // 
            this.btnSetCubeLength.Location = new System.Drawing.Point(37, 141);
            this.btnSetCubeLength.Name = "btnSetCubeLength";
            this.btnSetCubeLength.Size = new System.Drawing.Size(131, 28);
            this.btnSetCubeLength.TabIndex = 34;
            this.btnSetCubeLength.Text = "Set Length";
            this.btnSetCubeLength.UseVisualStyleBackColor = true;
            this.btnSetCubeLength.Click += new System.EventHandler(this.btnSetCubeLength_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 32;
            this.label2.Text = "2. Length Status : ";
            // 
            // labelCubeLength
            // 
            this.labelCubeLength.AutoSize = true;
            this.labelCubeLength.Location = new System.Drawing.Point(103, 120);
            this.labelCubeLength.Name = "labelCubeLength";
            this.labelCubeLength.Size = new System.Drawing.Size(33, 13);
            this.labelCubeLength.TabIndex = 33;
            this.labelCubeLength.Text = "None";
            // 
            // bResetClip
            // 
            this.bResetClip.Location = new System.Drawing.Point(41, 578);
            this.bResetClip.Name = "bResetClip";
            this.bResetClip.Size = new System.Drawing.Size(131, 28);
            this.bResetClip.TabIndex = 36;
            this.bResetClip.Text = "Reset Clip";
            this.bResetClip.UseVisualStyleBackColor = true;
            this.bResetClip.Click += new System.EventHandler(this.bResetClip_Click);
            // 
            // cbCenterClip
            // 
            this.cbCenterClip.AutoSize = true;
            this.cbCenterClip.Location = new System.Drawing.Point(43, 515);
            this.cbCenterClip.Name = "cbCenterClip";
            this.cbCenterClip.Size = new System.Drawing.Size(77, 17);
            this.cbCenterClip.TabIndex = 37;
            this.cbCenterClip.Text = "Center Clip";
            this.cbCenterClip.UseVisualStyleBackColor = true;
            // 
            // PMPClipCube
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ClientSize = new System.Drawing.Size(264, 710);
            this.Controls.Add(this.cbCenterClip);
            this.Controls.Add(this.bResetClip);
            this.Controls.Add(this.bSaveChanges);
            this.Controls.Add(this.bResetAll);
            this.Controls.Add(this.bClipVolume);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PMPClipCube";
            this.Text = "PMPClipPC";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
