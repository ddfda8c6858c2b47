/*
 * Walks the user through capturing two mesh faces and one picked point with the renderer's select
 * modes, then turns them into a reference plane, sketch points or an axis in the active document.
 * A face button toggles face select mode; when the capture stops, SetFirstPlaneData or
 * SetSecondPlaneData fits a plane to the captured points and stores its centre plus one sample
 * point. The centre-point button switches to point mode, and OnPicking stores the single picked
 * point. mCurrentMode, the stored points and mAddin.Render are shared by every handler, and
 * UpdateEntityStatus redraws the markers and enables the create buttons after each change.
 * SetAddin must come before PMPOpen, which registers the pick handler that PMPClose removes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using jallaRen.Properties;

namespace jallaRen
{
    /// <summary>
    /// Property-page panel behind PMPInterface; the PMP methods are its entry points and the button
    /// handlers drive the capture steps.
    /// </summary>
    public class PMPCrossEntity : Form, PMPInterface
    {
        /// <summary>
        /// Gives access to the renderer (Render), the host application (SwApp) and the user page;
        /// stays null until SetAddin runs, and almost every handler reads it.
        /// </summary>
        private SwAddin mAddin;

        /// <summary>
        /// Which capture the panel is in. Only one runs at a time, and the button handlers move
        /// between them.
        /// </summary>
        private enum PlaneMode : int
        {
            None = 0,
            FirstPlane = 1,
            SecondPlane = 2,
            CenterPoint = 3
        }
        /// <summary>
        /// None means no capture is running and the renderer's select mode should be SelectMode.None.
        /// </summary>
        private PlaneMode mCurrentMode = PlaneMode.None;


        /// <summary>
        /// A point still at (0,0,0) counts as "not set" in every isZero check, so a centre lying
        /// exactly at the origin reads as unset.
        /// </summary>
        private PL.GLPoint3 firstPlaneCenter = new PL.GLPoint3();
        private PL.GLPoint3 secondPlaneCenter = new PL.GLPoint3();
        /// <summary>
        /// Holds the point picked in centre-point mode; it becomes the third point of the generated
        /// plane.
        /// </summary>
        private PL.GLPoint3 randomPlaneCenter = new PL.GLPoint3();

        /// <summary>
        /// One sampled point from each face's captured points; btnGeneratePlane_Click projects
        /// these to get two of the plane's three points.
        /// </summary>
        private PL.GLPoint3 randomFirstPlanePoint = new PL.GLPoint3();
        private PL.GLPoint3 randomSecondPlanePoint = new PL.GLPoint3();


        /// <summary>
        /// Whether the point search tree has been built for this panel opening. PMPOpen clears it,
        /// so the tree is built again on each opening.
        /// </summary>
        private bool mIsinitialized = false;

        /// <summary>
        /// Not assigned in InitializeComponent, so Dispose skips it while it stays null.
        /// </summary>
        private IContainer components = null;
        private Button btnGeneratePlane;
        private Button btnCreateFirstPlane;
        private Button btnCreateSecondPlane;
        private Button btnCreatePlaneCenter;
        private Label label1;
        private Label label2;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label3;
        private Label label4;
        private PictureBox pictureBox1;
        private Button btnGenerateCenterAxis;
        private Label label5;
        private Button btnGenerateCenterPoints;
        private Button btnResetEntities;
        private Label labelSecondPlaneStatus;
        private Label label9;
        private Label labelFirstPlaneStatus;
        private Label label6;
        private Label labelCenterPointStatus;
        private Label label8;

        /// <summary>
        /// Captions swapped onto the buttons as the mode changes; clickToStopLabel shows on a face
        /// button while its capture is running.
        /// </summary>
        private string clickToStopLabel = "Click to stop";
        private string processingLabel = "Selecting...";

        /// <summary>
        /// PMPOpen writes these over the designer captions, so after opening the centre button
        /// shows createCenterPointLabel rather than its designer text.
        /// </summary>
        private string createFirstPlaneLabel = "Create First Plane";
        private string createSecondPlaneLabel = "Create Second Plane";
        private string createCenterPointLabel = "Create Plane Center";

        /// <summary>
        /// Status texts that UpdateEntityStatus writes for each stored value.
        /// </summary>
        private string noneLabel = "None";
        private string setLabel = "Set";


        /// <summary>
        /// Only builds the controls; nothing touches mAddin until SetAddin has been called.
        /// </summary>
        public PMPCrossEntity()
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
        /// Picks are handled only while capturing the centre point. Anything other than exactly one
        /// point leaves that mode running so the user can pick again.
        /// </summary>
        private void OnPicking(int i)
        {
            // GetPoints fills this list through ref; on a false result the method returns before
            // reading it and without redrawing.
            List<PL.GLPoint3> points = null;
            if (!mAddin.Render.GetPoints(ref points))
            {
                return;
            }

            // In any other mode the pick only triggers the redraw below.
            if (mCurrentMode == PlaneMode.CenterPoint)
            {
                if (points.Count != 1)
                {
                    return;
                }

                randomPlaneCenter = points[0];
                btnCreatePlaneCenter.Text = createCenterPointLabel;
                // Ending point mode here means one pick sets the centre; a new pick needs another
                // click on the centre button.
                mAddin.Render.ClearSelect();
                mAddin.Render.SetSelectMode(PL.SelectMode.None);
                mCurrentMode = PlaneMode.None;
                UpdateEntityStatus();
            }

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        public void PMPOpen()
        {
            // The panel cannot work without a mesh, so it closes at once and touches no state.
            if (mAddin.mUserPage.GetPMP_PartOnlyMesh() == null)
            {
                mAddin.mUserPage.Close(false);
                return;
            }

            mIsinitialized = false;
            btnCreateFirstPlane.Text = createFirstPlaneLabel;
            btnCreateSecondPlane.Text = createSecondPlaneLabel;
            btnCreatePlaneCenter.Text = createCenterPointLabel;

            // Stored centres are kept between openings, so UpdateEntityStatus redraws them as
            // markers and re-enables the buttons they allow.
            ResetPlaneSettings();
            UpdateEntityStatus();

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
            // Registered last, so no pick reaches OnPicking before the labels and mode are reset.
            mAddin.Render.SetPickingHandler(OnPicking);
        }

        /// <summary>
        /// OK and Cancel do the same work; nothing created while the panel was open is undone on
        /// Cancel.
        /// </summary>
        public void PMPCloseOk()
        {
            PMPClose();
        }

        public void PMPCloseCancel()
        {
            PMPClose();
        }

        public void PMPClose()
        {
            ResetPlaneSettings();
            // Removes the markers drawn by UpdateEntityStatus and any face points still held by
            // the renderer.
            mAddin.Render.ClearTempRenderPoints();
            // Unhooks OnPicking so picks after closing no longer change this panel's fields.
            mAddin.Render.RemovePickingHandler();

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Restores the renderer's preview, offset and rotation to neutral and stops any capture.
        /// Stored centres and points are kept.
        /// </summary>
        public void ResetPlaneSettings()
        {
            var render = mAddin.Render;
            render.ClearSelect();
            render.SelectPlanePreview(false);
            render.SelectPlaneOffset(0);
            render.SelectPlaneRotate(PL.Axis.X, 0);
            render.SelectPlaneRotate(PL.Axis.Y, 0);
            render.SetSelectMode(PL.SelectMode.None);
            mCurrentMode = PlaneMode.None;
        }

        /// <summary>
        /// Turns the plane preview on and redraws; it is the counterpart of the
        /// SelectPlanePreview(false) in ResetPlaneSettings.
        /// </summary>
        public void ApplyPlaneSettings()
        {
            mAddin.Render.SelectPlanePreview(true);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Host selection changes are ignored; input arrives only through picks and the buttons.
        /// </summary>
        public void PMPOnNewSelection()
        {

        }

        /// <summary>
        /// Resets the preview state and then turns the plane preview back on; SelectModeFace does
        /// exactly the same.
        /// </summary>
        private void SelectModeSinglePoint()
        {
            ResetPlaneSettings();
            ApplyPlaneSettings();
        }

        private void SelectModeFace()
        {
            ResetPlaneSettings();
            ApplyPlaneSettings();
        }

        //.................. Generate Plane................
        private void btnGeneratePlane_Click(object sender, EventArgs e)
        {
            // All three inputs must be set. A point at the origin counts as missing.
            if (firstPlaneCenter.isZero() || secondPlaneCenter.isZero() || randomPlaneCenter.isZero())
            {
                // Returning here leaves the document unchanged; UpdateEntityStatus keeps the
                // button disabled in the same case.
                return;
            }

            var glPlane = new PL.GLPlane();

            // Direction from the second face centre to the first. For example, centres (10,0,0)
            // and (0,0,0) give a difference of (10,0,0), a distance of 10 and a unit vector of
            // (1,0,0).
            var xDiff = firstPlaneCenter.x - secondPlaneCenter.x;
            var yDiff = firstPlaneCenter.y - secondPlaneCenter.y;
            var zDiff = firstPlaneCenter.z - secondPlaneCenter.z;

            var distance = Math.Sqrt(xDiff * xDiff + yDiff * yDiff + zDiff * zDiff);

            var unitVector = new PL.GLPoint3(xDiff / distance,
                                            yDiff / distance,
                                            zDiff / distance);

            // Filled through the ref argument of ProjectPointToPlane.
            var projectedPoint1 = new PL.GLPoint3();
            // Both face samples are projected using the same unit direction and picked centre. The
            // two results plus the picked centre give the three points of the new plane.
            mAddin.Render.ProjectPointToPlane(unitVector, randomPlaneCenter,
                                            randomFirstPlanePoint, ref projectedPoint1);

            var projectedPoint2 = new PL.GLPoint3();
            mAddin.Render.ProjectPointToPlane(unitVector, randomPlaneCenter,
                                            randomSecondPlanePoint, ref projectedPoint2);

            // Point 0 of the plane comes from the first face sample, point 1 from the second, and
            // point 2 is the picked centre.
            glPlane.x0 = projectedPoint1.x;
            glPlane.y0 = projectedPoint1.y;
            glPlane.z0 = projectedPoint1.z;

            glPlane.x1 = projectedPoint2.x;
            glPlane.y1 = projectedPoint2.y;
            glPlane.z1 = projectedPoint2.z;

            glPlane.x2 = randomPlaneCenter.x;
            glPlane.y2 = randomPlaneCenter.y;
            glPlane.z2 = randomPlaneCenter.z;

            // Marks x0 through z2 as three points on the plane, not another plane form.
            glPlane.format = PL.PlaneFormat.ThreePoints;

            // Any open sketch is closed before the reference plane is added.
            mAddin.CloseActiveSketch();
            // Adds the reference plane to the active document from glPlane.
            PlaneUtil.RefPlaneFromGLPlane(glPlane);
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void btnGenerateCenterPoints_Click(object sender, EventArgs e)
        {
            // The sketch manager of the active document receives the new points.
            var swDoc = (ModelDoc2)mAddin.SwApp.ActiveDoc;
            var swModelDocSkMgr = swDoc.SketchManager;

            // Closed first so the points go into a new 3D sketch, not into whatever sketch was
            // open.
            mAddin.CloseActiveSketch();

            // Points are created only for the centres that are set. With neither set, no sketch is
            // opened.
            if (firstPlaneCenter.isZero() == false && secondPlaneCenter.isZero() == false)
            {
                // Each branch opens its own 3D sketch, so every click on this button creates a
                // separate sketch holding one or two points.
                swModelDocSkMgr.Insert3DSketch(true);
                swModelDocSkMgr.CreatePoint(firstPlaneCenter.x, firstPlaneCenter.y, firstPlaneCenter.z);
                swModelDocSkMgr.CreatePoint(secondPlaneCenter.x, secondPlaneCenter.y, secondPlaneCenter.z);
            }
            else if (firstPlaneCenter.isZero() == false)
            {
                swModelDocSkMgr.Insert3DSketch(true);
                swModelDocSkMgr.CreatePoint(firstPlaneCenter.x, firstPlaneCenter.y, firstPlaneCenter.z);
            }
            else if (secondPlaneCenter.isZero() == false)
            {
                swModelDocSkMgr.Insert3DSketch(true);
                swModelDocSkMgr.CreatePoint(secondPlaneCenter.x, secondPlaneCenter.y, secondPlaneCenter.z);
            }

            // Runs on every path, including the one where no sketch was opened above.
            mAddin.CloseActiveSketch();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        private void btnGenerateCenterAxis_Click(object sender, EventArgs e)
        {
            // Only the two face centres are needed; the picked centre plays no part in the axis.
            if (firstPlaneCenter.isZero() == true || secondPlaneCenter.isZero() == true)
            {
                return;
            }

            var swDoc = (ModelDoc2)mAddin.SwApp.ActiveDoc;
            var swModelDocSkMgr = swDoc.SketchManager;

            // The sketch is closed after the points are made, before they are selected.
            // InsertAxis2 then uses the two selected sketch points.
            mAddin.CloseActiveSketch();

            swModelDocSkMgr.Insert3DSketch(true);
            // The returned sketch points are kept so they can be selected after the sketch is
            // closed.
            var firstPoint = swModelDocSkMgr.CreatePoint(firstPlaneCenter.x, firstPlaneCenter.y, firstPlaneCenter.z);
            var secondPoint = swModelDocSkMgr.CreatePoint(secondPlaneCenter.x, secondPlaneCenter.y, secondPlaneCenter.z);

            mAddin.CloseActiveSketch();

            // Cleared first so an earlier user selection does not join the two points as axis
            // input.
            swDoc.ClearSelection();
            // The first Select replaces the selection and the second appends to it, so exactly
            // these two points define the axis.
            firstPoint.Select(false);
            secondPoint.Select(true);
            swDoc.InsertAxis2(true);
            // Leaves nothing selected for the user's next command.
            swDoc.ClearSelection();

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Building the tree can be slow, so it runs behind a progress bar and only once per
        /// opening.
        /// </summary>
        private void BuildSearchTree()
        {
            if (mIsinitialized == false)
            {
                mAddin.Render.ShowProgressBar();
                // The bar is set to a fixed 50 while the build runs.
                mAddin.Render.UpdateProgressBar(50);
                mAddin.Render.BuildPointSearchTree();
                mAddin.Render.HideProgressBar();
                // Set only after the build returns, so a build that throws is attempted again on
                // the next face button click.
                mIsinitialized = true;
            }
        }

        /// <summary>
        /// Redraws the marker points from the stored values only, and sets the button rules: a
        /// plane needs all three inputs, an axis needs both centres, and sketch points need at
        /// least one centre.
        /// </summary>
        private void UpdateEntityStatus()
        {
            // isAllSelected and isPlanesSelected start true and each missing value clears them;
            // haveAnyPlaneSelected starts false and either face centre sets it. For example, with
            // only the first centre set the three flags end as false, false and true, so only the
            // sketch-point button is enabled.
            bool isAllSelected = true;
            bool isPlanesSelected = true;
            bool haveAnyPlaneSelected = false;

            // Collects the markers for the stored values; it is passed to the renderer after the
            // clear below.
            var points = new List<PL.GLPoint3>();
            // Clearing here drops the points captured from faces. The Set*PlaneData methods read
            // those points before calling this.
            mAddin.Render.ClearTempRenderPoints();

            if (firstPlaneCenter.isZero() == false)
            {
                haveAnyPlaneSelected = true;
                points.Add(firstPlaneCenter);
                labelFirstPlaneStatus.Text = setLabel;
            }
            else
            {
                isAllSelected = false;
                isPlanesSelected = false;
                labelFirstPlaneStatus.Text = noneLabel;
            }

            if (secondPlaneCenter.isZero() == false)
            {
                haveAnyPlaneSelected = true;
                points.Add(secondPlaneCenter);
                labelSecondPlaneStatus.Text = setLabel;
            }
            else
            {
                isAllSelected = false;
                isPlanesSelected = false;
                labelSecondPlaneStatus.Text = noneLabel;
            }

            // The picked centre counts only toward isAllSelected, so it never affects the axis or
            // sketch-point buttons.
            if (randomPlaneCenter.isZero() == false)
            {
                points.Add(randomPlaneCenter);
                labelCenterPointStatus.Text = setLabel;
            }
            else
            {
                isAllSelected = false;
                labelCenterPointStatus.Text = noneLabel;
            }

            // With nothing set an empty list is passed, leaving no markers on screen.
            mAddin.Render.AddTempRenderPoints(points);
            btnGeneratePlane.Enabled = isAllSelected;
            btnGenerateCenterAxis.Enabled = isPlanesSelected;
            btnGenerateCenterPoints.Enabled = haveAnyPlaneSelected;
            return;
        }

        /// <summary>
        /// Reads the points captured while face mode was on. Fewer than three cannot define a
        /// plane, so the previous centre is kept.
        /// </summary>
        private void SetFirstPlaneData()
        {
            // Filled by the renderer with its current temp points, which during face mode are the
            // captured face points.
            var snappedPoints = new List<PL.GLPoint3>();
            mAddin.Render.GetTempRenderPoints(ref snappedPoints);

            if (snappedPoints.Count >= 3)
            {
                var plane = new PL.GLPlane();
                // Fits a plane to all captured points; the centre on that plane is then written
                // straight into firstPlaneCenter through ref.
                mAddin.Render.PlaneFromPoints(snappedPoints, plane);
                mAddin.Render.FindCenterPointOnPlaneAndPoints(plane, snappedPoints, ref firstPlaneCenter);
                // Count/6 is always below Count once Count >= 3. For example, 12 points give index
                // 2.
                randomFirstPlanePoint = snappedPoints[snappedPoints.Count / 6];
                // Runs only on success, so with fewer than three points the captured markers stay
                // on screen after face mode ends.
                UpdateEntityStatus();
            }
        }

        /// <summary>
        /// Same steps as SetFirstPlaneData, writing secondPlaneCenter and randomSecondPlanePoint
        /// instead.
        /// </summary>
        private void SetSecondPlaneData()
        {
            var snappedPoints = new List<PL.GLPoint3>();
            mAddin.Render.GetTempRenderPoints(ref snappedPoints);

            if (snappedPoints.Count >= 3)
            {
                var plane = new PL.GLPlane();
                mAddin.Render.PlaneFromPoints(snappedPoints, plane);
                mAddin.Render.FindCenterPointOnPlaneAndPoints(plane, snappedPoints, ref secondPlaneCenter);
                // With the minimum of 3 points, 3/6 is 0 and the first captured point is taken.
                randomSecondPlanePoint = snappedPoints[snappedPoints.Count / 6];
                UpdateEntityStatus();
            }
        }

        /// <summary>
        /// Switching off stores nothing; callers run SetFirstPlaneData first when the capture
        /// should count.
        /// </summary>
        private void EnableFirstPlaneMode(bool enable)
        {
            if (enable)
            {
                mAddin.Render.SetSelectMode(PL.SelectMode.Face);
                btnCreateFirstPlane.Text = clickToStopLabel;
                mCurrentMode = PlaneMode.FirstPlane;
                // Clears earlier markers so only points captured in this pass feed
                // SetFirstPlaneData.
                mAddin.Render.ClearTempRenderPoints();
            }
            else
            {
                mAddin.Render.SetSelectMode(PL.SelectMode.None);
                btnCreateFirstPlane.Text = createFirstPlaneLabel;
                mCurrentMode = PlaneMode.None;
            }
        }

        /// <summary>
        /// Switching off stores nothing; callers run SetSecondPlaneData first when the capture
        /// should count.
        /// </summary>
        private void EnableSecondPlaneMode(bool enable)
        {
            if (enable)
            {
                mAddin.Render.SetSelectMode(PL.SelectMode.Face);
                btnCreateSecondPlane.Text = clickToStopLabel;
                mCurrentMode = PlaneMode.SecondPlane;
                // Clears earlier markers so only points captured in this pass feed
                // SetSecondPlaneData.
                mAddin.Render.ClearTempRenderPoints();
            }
            else
            {
                mAddin.Render.SetSelectMode(PL.SelectMode.None);
                btnCreateSecondPlane.Text = createSecondPlaneLabel;
                mCurrentMode = PlaneMode.None;
            }
        }

        /// <summary>
        /// The button toggles. The first click starts capture and the second stores the face.
        /// Clicking it during second-face capture stores that face first, then starts this one;
        /// during a centre-point pick it ends that pick and starts this one.
        /// </summary>
        private void btnCreateFirstPlane_Click(object sender, EventArgs e)
        {
            // Called on every click, but the tree is built only while mIsinitialized is false, and
            // always before face mode can start.
            BuildSearchTree();

            // A pending centre-point pick is dropped, as in PlaneMode.None.
            if (mCurrentMode == PlaneMode.None || mCurrentMode == PlaneMode.CenterPoint)
            {
                // The centre caption is restored because switching to face mode ends any
                // centre-point pick.
                btnCreatePlaneCenter.Text = createCenterPointLabel;
                EnableFirstPlaneMode(true);
            }
            else if (mCurrentMode == PlaneMode.FirstPlane)
            {
                SetFirstPlaneData();
                EnableFirstPlaneMode(false);
            }
            else if (mCurrentMode == PlaneMode.SecondPlane)
            {
                SetSecondPlaneData();
                EnableSecondPlaneMode(false);
                // The off step above set the mode to None, and this sets FirstPlane again, so the
                // panel leaves this branch in first-face capture.
                EnableFirstPlaneMode(true);
            }

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Mirrors btnCreateFirstPlane_Click with the roles of the two faces swapped.
        /// </summary>
        private void btnCreateSecondPlane_Click(object sender, EventArgs e)
        {
            BuildSearchTree();

            // A pending centre-point pick is dropped, as in PlaneMode.None.
            if (mCurrentMode == PlaneMode.None || mCurrentMode == PlaneMode.CenterPoint)
            {
                btnCreatePlaneCenter.Text = createCenterPointLabel;
                // Starts second-face capture after any centre-point pick has been dropped.
                EnableSecondPlaneMode(true);
            }
            else if (mCurrentMode == PlaneMode.FirstPlane)
            {
                SetFirstPlaneData();
                EnableFirstPlaneMode(false);
                // The first face is stored and its mode ended before second-face capture starts,
                // so only one capture runs.
                EnableSecondPlaneMode(true);
            }
            else if (mCurrentMode == PlaneMode.SecondPlane)
            {
                SetSecondPlaneData();
                EnableSecondPlaneMode(false);
            }

            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Starts point mode; the search tree is not built here, unlike the face buttons.
        /// </summary>
        private void btnCreatePlaneCenter_Click(object sender, EventArgs e)
        {
            // Any face capture in progress is stored and ended before point mode starts. This way
            // its captured points are not lost when the select mode changes.
            if (mCurrentMode == PlaneMode.FirstPlane)
            {
                SetFirstPlaneData();
                EnableFirstPlaneMode(false);
            }
            else if (mCurrentMode == PlaneMode.SecondPlane)
            {
                SetSecondPlaneData();
                EnableSecondPlaneMode(false);
            }

            // Clicking again while already in CenterPoint mode enters the same mode again; this
            // button never stops a centre pick.
            mAddin.Render.SetSelectMode(PL.SelectMode.Point);
            btnCreatePlaneCenter.Text = processingLabel;
            mCurrentMode = PlaneMode.CenterPoint;
        }

        private void btnResetEntities_Click(object sender, EventArgs e)
        {
            // Stops capture and preview, then removes markers before the stored values are zeroed.
            ResetPlaneSettings();
            mAddin.Render.ClearTempRenderPoints();

            // Set(0,0,0) puts each value back into the "not set" state that every isZero check
            // relies on.
            firstPlaneCenter.Set(0, 0, 0);
            secondPlaneCenter.Set(0, 0, 0);
            randomPlaneCenter.Set(0, 0, 0);

            // The face samples are zeroed too, so no sample from an earlier face reaches
            // btnGeneratePlane_Click after a reset.
            randomFirstPlanePoint.Set(0, 0, 0);
            randomSecondPlanePoint.Set(0, 0, 0);

            mCurrentMode = PlaneMode.None;
            mAddin.Render.SetSelectMode(PL.SelectMode.None);

            btnCreateFirstPlane.Text = createFirstPlaneLabel;
            btnCreateSecondPlane.Text = createSecondPlaneLabel;
            btnCreatePlaneCenter.Text = createCenterPointLabel;

            // With every value at zero this shows the none label for all three statuses and
            // disables all three create buttons.
            UpdateEntityStatus();
            ((IModelDoc2)mAddin.SwApp.ActiveDoc).GraphicsRedraw2();
        }

        /// <summary>
        /// Disposes the designer container when present, then lets Form dispose its child controls.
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
        /// Builds the layout: creates the controls, sets their positions and captions, groups them,
        /// and wires each button's Click to its handler. The captions of the three create buttons
        /// set here are replaced by PMPOpen.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCreateFirstPlane = new Button();
            this.btnCreateSecondPlane = new Button();
            this.btnCreatePlaneCenter = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.labelSecondPlaneStatus = new Label();
            this.label9 = new Label();
            this.labelFirstPlaneStatus = new Label();
            this.label6 = new Label();
            this.groupBox2 = new GroupBox();
            this.labelCenterPointStatus = new Label();
            this.label8 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.pictureBox1 = new PictureBox();
            this.btnGeneratePlane = new Button();
            this.btnGenerateCenterAxis = new Button();
            this.label5 = new Label();
            this.btnGenerateCenterPoints = new Button();
            this.btnResetEntities = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCreateFirstPlane
            // 
            this.btnCreateFirstPlane.Location = new Point(25, 65);
            this.btnCreateFirstPlane.Name = "btnCreateFirstPlane";
            this.btnCreateFirstPlane.Size = new Size(125, 31);
            this.btnCreateFirstPlane.TabIndex = 35;
            this.btnCreateFirstPlane.Text = "Create First Plane";
            this.btnCreateFirstPlane.UseVisualStyleBackColor = true;
            this.btnCreateFirstPlane.Click += new EventHandler(this.btnCreateFirstPlane_Click);
            // 
            // btnCreateSecondPlane
            // 
            this.btnCreateSecondPlane.Location = new Point(25, 127);
            this.btnCreateSecondPlane.Name = "btnCreateSecondPlane";
            this.btnCreateSecondPlane.Size = new Size(125, 31);
            this.btnCreateSecondPlane.TabIndex = 36;
            this.btnCreateSecondPlane.Text = "Create Second Plane";
            this.btnCreateSecondPlane.UseVisualStyleBackColor = true;
            this.btnCreateSecondPlane.Click += new EventHandler(this.btnCreateSecondPlane_Click);
            // 
            // btnCreatePlaneCenter
            // 
            this.btnCreatePlaneCenter.Location = new Point(26, 66);
            this.btnCreatePlaneCenter.Name = "btnCreatePlaneCenter";
            this.btnCreatePlaneCenter.Size = new Size(125, 31);
            this.btnCreatePlaneCenter.TabIndex = 37;
            this.btnCreatePlaneCenter.Text = "Create Center Point";
            this.btnCreatePlaneCenter.UseVisualStyleBackColor = true;
            this.btnCreatePlaneCenter.Click += new EventHandler(this.btnCreatePlaneCenter_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(146, 13);
            this.label1.TabIndex = 38;
            this.label1.Text = "* Drag mouse to select Points";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 26);
            this.label2.Name = "label2";
            this.label2.Size = new Size(142, 13);
            this.label2.TabIndex = 39;
            this.label2.Text = "* Create a point for the plane";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelSecondPlaneStatus);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.labelFirstPlaneStatus);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.btnCreateSecondPlane);
            this.groupBox1.Controls.Add(this.btnCreateFirstPlane);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 195);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(179, 169);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Reference Planes";
            // 
            // labelSecondPlaneStatus
            // 
            this.labelSecondPlaneStatus.AutoSize = true;
            this.labelSecondPlaneStatus.Location = new Point(62, 111);
            this.labelSecondPlaneStatus.Name = "labelSecondPlaneStatus";
            this.labelSecondPlaneStatus.Size = new Size(33, 13);
            this.labelSecondPlaneStatus.TabIndex = 43;
            this.labelSecondPlaneStatus.Text = "None";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(10, 111);
            this.label9.Name = "label9";
            this.label9.Size = new Size(46, 13);
            this.label9.TabIndex = 42;
            this.label9.Text = "Status : ";
            // 
            // labelFirstPlaneStatus
            // 
            this.labelFirstPlaneStatus.AutoSize = true;
            this.labelFirstPlaneStatus.Location = new Point(61, 49);
            this.labelFirstPlaneStatus.Name = "labelFirstPlaneStatus";
            this.labelFirstPlaneStatus.Size = new Size(33, 13);
            this.labelFirstPlaneStatus.TabIndex = 41;
            this.labelFirstPlaneStatus.Text = "None";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(9, 49);
            this.label6.Name = "label6";
            this.label6.Size = new Size(46, 13);
            this.label6.TabIndex = 40;
            this.label6.Text = "Status : ";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelCenterPointStatus);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.btnCreatePlaneCenter);
            this.groupBox2.Location = new Point(12, 370);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(179, 109);
            this.groupBox2.TabIndex = 41;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Reference Point";
            // 
            // labelCenterPointStatus
            // 
            this.labelCenterPointStatus.AutoSize = true;
            this.labelCenterPointStatus.Location = new Point(62, 48);
            this.labelCenterPointStatus.Name = "labelCenterPointStatus";
            this.labelCenterPointStatus.Size = new Size(33, 13);
            this.labelCenterPointStatus.TabIndex = 45;
            this.labelCenterPointStatus.Text = "None";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(10, 48);
            this.label8.Name = "label8";
            this.label8.Size = new Size(46, 13);
            this.label8.TabIndex = 44;
            this.label8.Text = "Status : ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(9, 17);
            this.label3.Name = "label3";
            this.label3.Size = new Size(181, 13);
            this.label3.TabIndex = 39;
            this.label3.Text = "* Create a intersecting plane which is";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(16, 35);
            this.label4.Name = "label4";
            this.label4.Size = new Size(132, 13);
            this.label4.TabIndex = 42;
            this.label4.Text = "perpendicular to the mesh.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox1.Image = Resources.CrossEntityDescription;
            this.pictureBox1.Location = new Point(35, 64);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(132, 116);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 43;
            this.pictureBox1.TabStop = false;
            // 
            // btnGeneratePlane
            // 
            this.btnGeneratePlane.Image = Resources.CreateEntity;
            this.btnGeneratePlane.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnGeneratePlane.Location = new Point(25, 522);
            this.btnGeneratePlane.Name = "btnGeneratePlane";
            this.btnGeneratePlane.Size = new Size(150, 32);
            this.btnGeneratePlane.TabIndex = 32;
            this.btnGeneratePlane.Text = "Create Plane";
            this.btnGeneratePlane.UseVisualStyleBackColor = true;
            this.btnGeneratePlane.Click += new EventHandler(this.btnGeneratePlane_Click);
            // 
            // btnGenerateCenterAxis
            // 
            this.btnGenerateCenterAxis.Image = Resources.CreateEntity;
            this.btnGenerateCenterAxis.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnGenerateCenterAxis.Location = new Point(25, 640);
            this.btnGenerateCenterAxis.Name = "btnGenerateCenterAxis";
            this.btnGenerateCenterAxis.Size = new Size(150, 32);
            this.btnGenerateCenterAxis.TabIndex = 44;
            this.btnGenerateCenterAxis.Text = "Create Center Axis";
            this.btnGenerateCenterAxis.UseVisualStyleBackColor = true;
            this.btnGenerateCenterAxis.Click += new EventHandler(this.btnGenerateCenterAxis_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(20, 586);
            this.label5.Name = "label5";
            this.label5.Size = new Size(126, 13);
            this.label5.TabIndex = 40;
            this.label5.Text = "* Uses Reference Planes";
            // 
            // btnGenerateCenterPoints
            // 
            this.btnGenerateCenterPoints.Image = Resources.CreateEntity;
            this.btnGenerateCenterPoints.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnGenerateCenterPoints.Location = new Point(25, 602);
            this.btnGenerateCenterPoints.Name = "btnGenerateCenterPoints";
            this.btnGenerateCenterPoints.Size = new Size(150, 32);
            this.btnGenerateCenterPoints.TabIndex = 45;
            this.btnGenerateCenterPoints.Text = "Create Plane Points";
            this.btnGenerateCenterPoints.UseVisualStyleBackColor = true;
            this.btnGenerateCenterPoints.Click += new EventHandler(this.btnGenerateCenterPoints_Click);
            // 
            // btnResetEntities
            // 
            this.btnResetEntities.Location = new Point(37, 485);
            this.btnResetEntities.Name = "btnResetEntities";
            this.btnResetEntities.Size = new Size(125, 31);
            this.btnResetEntities.TabIndex = 40;
            this.btnResetEntities.Text = "Reset";
            this.btnResetEntities.UseVisualStyleBackColor = true;
            this.btnResetEntities.Click += new EventHandler(this.btnResetEntities_Click);
            // 
            // PMPCrossEntity
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(247, 247, 247);
            this.ClientSize = new Size(248, 736);
            this.ControlBox = false;
            this.Controls.Add(this.btnResetEntities);
            this.Controls.Add(this.btnGenerateCenterPoints);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnGenerateCenterAxis);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnGeneratePlane);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PMPCrossEntity";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Form1";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
