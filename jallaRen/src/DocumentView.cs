using PL;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using static jallaRen.MathUtil;

namespace jallaRen
{
    public partial class DocumentView
    {
        public ModelView view { get; private set; }
        public Document windowDocument { get; private set; }
        public Mouse mouse;
        public PLRender mRender { get; private set; }
        private bool mRenderConstructed;
        private volatile System.Timers.Timer fastRenderTimer;
        private volatile bool mouseMBtnDown;
        public PlaneHandler mPlaneHandler;
        public Manipulator mManipulator;
        private DocumentView() { }
        public DocumentView(Document doc)
        {
            windowDocument = doc;
            UpdateActiveView();
            mRenderConstructed = false;
            mRender = new PLRender();
            fastRenderTimer = new System.Timers.Timer();
            fastRenderTimer.Elapsed += new ElapsedEventHandler(timerCallback);
            fastRenderTimer.Interval = 200;
            fastRenderTimer.Enabled = true;
        }
        public void Dispose()
        {
#if DEBUG
                Log.I.Write("DocumentView is being removed");
#endif
            DetachEventHandlers();
            SwAddin.mDocumentManager.RemoveViewFromAllDocuments(this);
            windowDocument.DetachOwnedView();
            if (mRender != null)
            {
                mRender.CleanupGL();
                mRender.DeleteGLRender();
            }
            fastRenderTimer.Stop();
            fastRenderTimer = null;
            mPlaneHandler = null;
            mManipulator = null;
            mRender = null;
            mRenderConstructed = false;
            mouse = null;
            view = null;
            windowDocument = null;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
        private void timerCallback(Object o, ElapsedEventArgs e)
        {
            if (!mouseMBtnDown)
            {
                fastRenderTimer.Stop();
                mRender.SetRenderFastMode(false);
                if (view != null)
                {
                    view.GraphicsRedraw(null);
                }
            }
        }
        /// <summary>
        /// Notify this class to fetch a new ModelView from the attached Document object.
        /// Subscribes to MouseMove / MouseButton events again for the new view.
        /// Does NOT Re/Create the render window.
        /// </summary>
        public void RefreshView()
        {
            if (view == null)
            {
                return;
            }
            DetachEventHandlers();
            UpdateActiveView();
            AttachEventHandlers();
        }
        /// <summary>
        /// Compare the current ActiveView to the one in view.
        /// If they are different, update all view components
        ///   e.g. mouse event interface.
        /// </summary>
        private void UpdateActiveView()
        {
            // get next active
            view = (ModelView)windowDocument.mSwModelDoc.ActiveView;

            if (view != null)
            {
#if DEBUG
                    Log.I.Write("Got new active view");
#endif
                mouse = view.GetMouse();
            }
        }
        public int OnDestroy(int destroyType)
        {
#if DEBUG
                Log.I.Write("Document destroyed");
#endif
            if (destroyType != (int)swDestroyNotifyType_e.swDestroyNotifyDestroy)
                return 0;
            Dispose();
            return 0;
        }
        public int OnRepaint(int repaintType)
        {
            return 0; // success
        }
        /// <summary>
        /// Constructs the mRender class. For this to happen,
        /// the Document member (which this class is associated with)
        /// must be mProcessing.
        /// This handles the hWnd creation for OpenGL in mRender
        /// </summary>
        public void ConstructRender()
        {
            IModelDoc2 modelDoc = (IModelDoc2)this.view.GetModelDoc();
            IntPtr hWnd = (IntPtr)this.view.GetViewHWnd();
            this.view.InitializeShading();
            mRender.AttachGLWindow(hWnd);

            ModelDocExtension extension = modelDoc.Extension;
            // indexed by swLengthUnit_e
            MeshScale[] unitScales = new MeshScale[]
            {
                MeshScale.Millimeter,
                MeshScale.Centimeter,
                MeshScale.Meter,
                MeshScale.Inch,
                MeshScale.Foot,
                MeshScale.Inch,
                MeshScale.Micrometer,
                MeshScale.Micrometer,
                MeshScale.Micrometer,
                MeshScale.Millimeter,
                MeshScale.Microinch
            };
            swLengthUnit_e lengthUnit = (swLengthUnit_e)extension.GetUserPreferenceInteger(
                (int)swUserPreferenceIntegerValue_e.swUnitsLinear,
                (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);
            if ((int)lengthUnit >= 0 && (int)lengthUnit < unitScales.Length)
            {
                mRender.SetSystemMeshScale(unitScales[(int)lengthUnit]);
            }
            mRender.SetPointRenderSize(SwAddin.I.mSettings.mS.mPointSize);
        }
        /// <summary>
        /// Constructs the render on the first post-render notification.
        /// </summary>
        /// <returns></returns>
        public int OnGraphicsRenderPost()
        {
            if (!mRenderConstructed)
            {
                ConstructRender();
                mRenderConstructed = true;
            }
            return 0;
        }
        public int OnBufferSwap()
        {
            IModelDoc2 modelDoc = (IModelDoc2)view.GetModelDoc();

            if (modelDoc.GetType() == (int)swDocumentTypes_e.swDocASSEMBLY)
            {
                AssemblyDoc modelAssembly = (AssemblyDoc)modelDoc;
                AssemblyDocument assemblyDocument = (AssemblyDocument)SwAddin.mDocumentManager.mDocs[modelAssembly];
                if (assemblyDocument != null &&
                    assemblyDocument.mReadyToLoadComponents &&
                    !assemblyDocument.mSuccesfullyLoadedComponents)
                {
                    assemblyDocument.AssemblyLazyLoadComponents();
                }
            }
            if (!SwAddin.I.IsMeshLoaded())
            {
                return 0;
            }
            if (modelDoc.GetType() == (int)swDocumentTypes_e.swDocASSEMBLY)
            {
                AssemblyDoc assemblyDoc = (AssemblyDoc)modelDoc;

                var components = (object[])assemblyDoc.GetComponents(true);
                if (components != null)
                {
                    foreach (IComponent2 component in components)
                    {
                        UpdateGlobalMeshPositions(component);
                    }
                }
            }
            if (mRenderConstructed)
            {
                int meshClickId = mRender.Draw();
                if (meshClickId != -1)
                {
                    SwAddin.I.SelectMeshId(meshClickId);
                }
            }
            return 0;
        }
        private int OnMouseMBtnDown(int x, int y, int WParam)
        {
            mouseMBtnDown = true;
            if (mRender.MouseMDown(x, y, 1,
                SwAddin.I.mSettings.mS.mFastPointCloudRendering))
            {
                view.GraphicsRedraw(null);
            }
            return 1;
        }
        private int OnMouseMBtnUp(int x, int y, int WParam)
        {
            mouseMBtnDown = false;
            if (mRender.MouseMUp(x, y, 1))
            {
                view.GraphicsRedraw(null);
            }
            return 1;
        }
        private int OnMouseLBtnDown(int x, int y, int WParam)
        {
            if (mRender.MouseDown(x, y, 1))
            {
                view.GraphicsRedraw(null);
            }
            return 1;
        }
        private int OnMouseLBtnUp(int x, int y, int WParam)
        {
            if (mRender.MouseUp(x, y, 1))
            {
                view.GraphicsRedraw(null);
            }
            return 1;
        }
        private int OnMouseMove(int x, int y, int WParam)
        {
            try
            {

                // when zooming, change to lower points for better perf
                if (SwAddin.I.mSettings.mS.mFastPointCloudRendering
                    && WParam != 0 && System.Math.Abs(WParam) == 7864320)
                {
                    fastRenderTimer.Stop();
                    fastRenderTimer.Start();
                    mRender.SetRenderFastMode(true);
                }

                if (mRender.MouseMove(x, y, WParam))
                {
                    view.GraphicsRedraw(null);
                }
            }
            catch (Exception exception)
            {
                Log.I.Error(exception.Message);
            }
            return 1;
        }
        public bool ShowSliceArrow(GLPlane glPlane)
        {
            IModelDoc2 activeDoc = (IModelDoc2)SwAddin.I.SwApp.ActiveDoc;
            ModelViewManager viewManager = activeDoc.ModelViewManager;

            if (mPlaneHandler == null)
            {
                mPlaneHandler = new PlaneHandler(SwAddin.I);
            }

            if (mManipulator != null)
            {
                HideSliceArrow();
            }

            mManipulator = viewManager.CreateManipulator((int)swManipulatorType_e.swDragArrowManipulator,
                                                          mPlaneHandler);
            mPlaneHandler.SetHeightWidth(glPlane);
            mPlaneHandler.Reset();

            DragArrowManipulator move = (DragArrowManipulator)mManipulator.GetSpecificManipulator();

            move.Origin = MathUtil.MPFromReal(glPlane.x0, glPlane.y0, glPlane.z0);
            move.Direction = (MathVector)MathUtil.MPFromReal(glPlane.x1, glPlane.y1, glPlane.z1).ConvertToVector();
            move.ShowRuler = true;
            move.Length = 0;
            move.Update();

            mManipulator.Visible = true;

            mManipulator.Show(activeDoc);
            return true;
        }
        public void HideSliceArrow()
        {
            if (mManipulator != null)
            {
                mManipulator.Visible = false;
                mManipulator.Remove();
                mManipulator = null;
            }
        }
        public bool SliceArrowVisible()
        {
            if (mManipulator == null)
            {
                return false;
            }
            if (!mManipulator.Visible)
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Gets unique component id from this sw component
        /// and updates its mesh position offset according to
        /// its global position.
        /// </summary>
        /// <param name="aComponent"></param>
        protected void UpdateGlobalMeshPositions(IComponent2 aComponent)
        {
            ModelDoc2 modelDoc = aComponent.GetModelDoc2();
            if (modelDoc == null)
            {
                return;
            }

            string documentGUID = "";
            if (SwAddin.mDocumentManager.mDocs[modelDoc] is Document document)
            {
                if (document != null && document.mDocumentGUID != "" && document.GetDocumentMeshes().Count != 0)
                {
                    documentGUID = document.mDocumentGUID;
                    List<int> meshIds = new List<int>();
                    mRender.GetAllMeshIDs(aComponent.GetID(), documentGUID, meshIds);
                    foreach (int meshId in meshIds)
                    {
                        if (mRender.ContainsMesh(aComponent.GetID(), documentGUID, meshId))
                        {
                            GLTransform t = MathUtil.GLTransformFromMT(aComponent.Transform2);
                            mRender.MeshTransform(aComponent.GetID(), documentGUID,
                                meshId, t);
                        }
                    }
                }
            }
        }

        public void CreateReferenceObjects()
        {
        }
    }
}
