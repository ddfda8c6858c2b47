using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using PL;
using SolidWorksTools;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorksTools.File;
using License;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection.Emit;
using System.Timers;
using System.Runtime.ExceptionServices;

namespace jallaRen
{
	/// <summary>
	/// Summary description for SwAddin.
	/// </summary>
	[Guid("bb87b9de-788c-4929-86cb-ea9484ad5e7c"), ComVisible(true)]
	[SwAddin(
		Description = "XTract3D Mesh Processor. Create CAD directly from 3D Scan data",
		Title = "XTract3D",
		LoadAtStartup = true
		)]
	public partial class SwAddin : SolidWorks.Interop.swpublished.ISwAddin, SolidWorks.Interop.swpublished.ISwComFeature
	{
		/// <summary>
		/// The order must match the order of the AddCommandItem2 calls in AddCommandMgr, because
		/// each value is used as an index into cmdIndexes and the tab arrays. IDEnd is not a
		/// command; it only gives the count used to size those arrays.
		/// </summary>
		public enum MenuItemIds
		{
			ImportMesh,
			ExportMesh,
			MeshSettings,
			EditMesh,
			MoveMesh,
			OrientMesh,
			UseCoordinateSystem,
			AlignMesh,
			CreatePoints,
			CreatePlane,
			CrossSectionEntity,
			Slice,
			SnapPoint,
			FitSketch,
			ProjectPoint,
			HideAllMeshes,
			HideSolids,
			Clip,
			ClipCube,
			Deviation,
			Settings,
			IDEnd
		};

		/// <summary>
		/// SnapPoint, FitSketch and ProjectPoints pass MV_SNAP, MV_FIT and MV_PROJECT. MoveEntity
		/// picks the render call for each entity from this mode together with whether the active
		/// sketch is 3D.
		/// </summary>
		public enum MoveMode
		{
			MV_SNAP, MV_FIT, MV_PROJECT
		};


		/// <summary>
		/// Property page host that ShowPMP forwards to. While it is null, ShowPMP does nothing, and
		/// DisconnectFromSW sets it to null.
		/// </summary>
		public PMPClass mUserPage;

		public License.LicenseCore mLicenseCore;

		private ISldWorks iSwApp = null;
		private ICommandManager iCmdMgr = null;
		private ICommandGroup cmdGroup;
		/// <summary>
		/// Its mDocs table is indexed by a ModelDoc2 and yields that document's Document handler.
		/// DocView, LoadMacroFeature, FeatureToMesh and DeleteCorruptedMeshes all depend on this
		/// lookup.
		/// </summary>
		public static DocumentManager mDocumentManager;
		private int addinID = 0;
		private SldWorks swApp;
		public Settings mSettings;
		/// <summary>
		/// Static handle to the running add-in, used by static code such as CheckForUpdate and by
		/// Edit. DisconnectFromSW clears it.
		/// </summary>
		public static SwAddin I = null;

		public const int mainCmdGroupID = 1;
		public static int DEFAULT_DOCUMENT_ID = Int32.MaxValue;

		//User Interface Setting
		private bool mHideMeshes = false;
		/// <summary>
		/// mHideMeshes and mHideSolids hold the toolbar toggle states. HideMeshEnable and
		/// HideSolidsEnable return -1 while they are set, and ResetUISettings clears both when the
		/// command group is built.
		/// </summary>
		private bool mHideSolids = false;

		/// <summary>
		/// Last mesh feature seen by MeshSelectedEnable. Comparing against it means the
		/// missing-mesh prompt appears only when a different feature becomes selected, not on every
		/// poll.
		/// </summary>
		private Feature mSelectedFeature;

		public enum ERROR_CODE
		{
			SetAddinCallbackInfoFail = 1,
			LoadSettingFail = 2,
			PLRenderInitFail = 3
		}
		/// <summary>
		/// Edit callback for the macro feature. It resolves the feature to its PLMesh and, only if
		/// one is found, opens the mesh info page for that mesh with aCancel false; it returns null
		/// in both cases.
		/// </summary>
		public object Edit(object app, object modelDoc, object feature)
		{
			dynamic iSwApp = (ISldWorks)app;
			dynamic swModel = (ModelDoc2)modelDoc;
			Document docHandler;
			PLMesh mesh;
			FeatureToMesh((Feature)feature, out docHandler, out mesh);
			if (mesh == null)
			{
				return null;
			}
			I.ShowPMP(new PMPMeshInfo(mesh), false);
			return null;
		}

		/// <summary>
		/// Returns null, so the add-in does no work when the macro feature regenerates; Security
		/// below does the same.
		/// </summary>
		public object Regenerate(object app, object modelDoc, object feature)
		{
			return null;
		}

		public object Security(object app, object modelDoc, object feature)
		{
			return null;
		}


		public SolidWorks.Interop.sldworks.ISldWorks SwApp
		{
			get { return iSwApp; }
		}
		public SolidWorks.Interop.sldworks.ICommandManager CmdMgr
		{
			get { return iCmdMgr; }
		}
		public SwAddin()
		{

		}

		[ComRegisterFunction] public static void RegisterFunction(Type t) { }
		[ComUnregisterFunction] public static void UnregisterFunction(Type t) { }

		/// <summary>
		/// Builds the message from the software and publisher names in the application settings and
		/// appends the numeric code; for example PLRenderInitFail is shown as error code 3.
		/// </summary>
		public static void PopupErrorMessage(ERROR_CODE code)
		{
			MessageBox.Show(string.Format("Failed to launch {0}. Ask support to {1} (error code ", Properties.Settings.Default.Software_Name, Properties.Settings.Default.Publisher_Name) + (int)code + ")", string.Format("{0} Error", Properties.Settings.Default.Software_Name));
		}

		/// <summary>
		/// Compares this assembly's version with a version read from the name of the file the
		/// download request finally lands on, and offers the download when the remote version is
		/// newer. With silentlyIgnoreMessage true, the "latest version" and "not responding" boxes
		/// are suppressed, and the offer appears only while mIgnoreUpdateMessage is false. Any
		/// exception, including one from parsing a name of an unexpected shape, is only logged.
		/// </summary>
		public static void CheckForUpdate(bool silentlyIgnoreMessage)
		{
			string url = @"https://downloads.example/download/XTract3D_Setup.exe";
			var httpReq = (HttpWebRequest)WebRequest.Create(url);
			httpReq.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
			try
			{
				using (HttpWebResponse resp = (HttpWebResponse)httpReq.GetResponse())
				{
					if (resp.StatusCode != HttpStatusCode.OK)
					{
						return;
					}
					// ResponseUri is the address after any redirects, so its last path segment
					// names the file actually served.
					var path = resp.ResponseUri.ToString().Split('/');
					if (path.Length < 3)
					{
						if (!silentlyIgnoreMessage)
						{
							MessageBox.Show("Server is not responding. Please try again.",
											"Failed to check",
											MessageBoxButtons.OK,
											MessageBoxIcon.Error);
						}
					}

					var setup = path[path.Length - 1];
					// The version is taken from fields 2 to 5 after splitting on '_' and '.'. For
					// a name like Name_Setup_1_2_3_4.exe the split gives [Name, Setup, 1, 2, 3, 4,
					// exe], so newVersion becomes 1.2.3.4.
					var remoteVersionSplit = setup.Split(new[] { '_', '.' });
					string newVersion = remoteVersionSplit[2] + "." + remoteVersionSplit[3] + "." + remoteVersionSplit[4] + "."
						+  remoteVersionSplit[5] ;

					// remote version
					var remote_version = newVersion.Split('.');

					// current version out of file
					var current_version = Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.');


					// check for the first number which is different.
					var is_smaller = false;
					for (var i = 0; i < 4; i++)
						if (int.Parse(current_version[i]) != int.Parse(remote_version[i]))
						{
							is_smaller = int.Parse(current_version[i]) < int.Parse(remote_version[i]);
							break;
						}


					if (!is_smaller)
					{
						if (!silentlyIgnoreMessage)
						{
							MessageBox.Show("Current XTract3D version is the latest.", "Up-to date", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						return; // no new version
					}

					// A check started by the user always shows the offer; a silent check shows it
					// only if the user has not cancelled an earlier offer.
					if (!silentlyIgnoreMessage || !I.mSettings.mS.mIgnoreUpdateMessage)
					{
						DialogResult dialogResult = MessageBox.Show("New XTract3D version " + newVersion + " is available. Want to download?",
										"Found latest version",
										MessageBoxButtons.OKCancel,
										MessageBoxIcon.Warning);
						// The offered version is stored whatever the answer. OK opens the download
						// address through the shell. Cancel sets mIgnoreUpdateMessage, so later
						// silent checks stay quiet.
						I.mSettings.mS.mLastVersion = newVersion;
						if (dialogResult == DialogResult.OK)
						{
							Process.Start(url);
						}
						else if (dialogResult == DialogResult.Cancel)
						{
							I.mSettings.mS.mIgnoreUpdateMessage = true;
						}
					}
				}
				return;
			}
			catch (Exception ex)
			{
				Log.I.Error(ex.Message);
				Log.I.Error(ex.StackTrace);
			}
		}

		/// <summary>
		/// Timer handler that reloads the license. On any result other than Success, it shows that
		/// result's message and disconnects the add-in.
		/// </summary>
		private void CheckIfLicenseIsStillAvailable(object source, ElapsedEventArgs e)
		{
			LicenseResult licenseResult = mLicenseCore.Load();

			// no need to check anymore
			if (licenseResult == LicenseResult.Success)
				return;

			License.LicenseForm.PopupLicenseResultMessage(licenseResult);

			DisconnectFromSW();
		}

		/// <summary>
		/// Shows a box for every first-chance exception, which is raised before any catch block
		/// runs. So it also fires for exceptions that code such as CheckForUpdate later catches and
		/// logs.
		/// </summary>
		private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
		{
			MessageBox.Show(string.Format("Message : {0}", e.Exception.Message), string.Format("{0} Error", Properties.Settings.Default.Software_Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Saves settings first, then drops the add-in references, removes the command group and
		/// detaches document events. If any step throws, the rest are skipped, the error is logged
		/// and false is returned.
		/// </summary>
		public bool DisconnectFromSW()
		{
			try
			{
				mSettings.Save();

				mUserPage = null;
				I = null;


				mLicenseCore = null;

				RemoveCommandMgr();
				mDocumentManager.DetachSwEvents();
				MathUtil.mSwApp = null;

				iCmdMgr = null;
				iSwApp = null;

				//The addin _must_ call GC.Collect() here in order to retrieve all managed code pointers 
				GC.Collect();
				GC.WaitForPendingFinalizers();

				Log.I.Info("Successfully disconnected from Solidworks");
				return true;
			}
			catch (System.Exception e)
			{
				Log.I.Error("Had problem when disconnecting from Solidworks");
				Log.I.Error(e.Message);
			}
			return false;
		}

		/// <summary>
		/// Shortcut for the overload below with aCancel true.
		/// </summary>
		public void ShowPMP(PMPInterface aPMPInterface)
		{
			ShowPMP(aPMPInterface, true);
		}

		/// <summary>
		/// Does nothing while mUserPage is null, which is the case after DisconnectFromSW.
		/// </summary>
		public void ShowPMP(PMPInterface aPMPInterface, bool aCancel)
		{
			if (mUserPage != null)
				mUserPage.Show(aPMPInterface, aCancel);
		}

		/// <summary>
		/// Uses the enable convention: 1 when a document is active, otherwise 0.
		/// </summary>
		public int EnablePMP()
		{
			return (iSwApp.ActiveDoc != null) ? (1) : (0);
		}

		/// <summary>
		/// Builds the command group. Then, for each of the assembly, drawing and part document
		/// types, it rebuilds a command tab from the group. Last, it adds a Show / Hide item to the
		/// right-click menu for body features in parts. The callback and enable names passed to
		/// AddCommandItem2 must match public methods of this class, because the host calls them by
		/// name.
		/// </summary>
		public void AddCommandMgr()
		{
			BitmapHandler iBmp = new BitmapHandler();
			Assembly thisAssembly = Assembly.GetAssembly(this.GetType());
			int cmdGroupErr = 0;
			string title = Properties.Settings.Default.Software_Name;


			// Receives the index returned by AddCommandItem2 for each command, in MenuItemIds
			// order. The tab loop turns these indices into command IDs.
			int[] cmdIndexes = new int[(int)MenuItemIds.IDEnd];

			// API help says any size could be passed in, but in reality the image 
			// height must be 16, 20, 24, 32, 40, 64, 96, or 128
			// it will fit into an area no bigger than 97x94.
			//Something strange: The images are sorted in order of descending height, not width.
			
			int[] docTypesforAll = new int[3] { (int)(swDocumentTypes_e.swDocASSEMBLY), (int)(swDocumentTypes_e.swDocDRAWING), (int)(swDocumentTypes_e.swDocPART) };
			// The command group is created afresh here, so both hide toggles start cleared and the
			// enable methods don't report a hidden state left from before.
			ResetUISettings();
			cmdGroupErr = 0;
			bool ignorePreviousVersion = true;
			// ignorePreviousVersion true asks the command manager to disregard any command layout
			// stored from an earlier load.
			cmdGroup = iCmdMgr.CreateCommandGroup2(mainCmdGroupID, title, title, Properties.Settings.Default.Software_Name, -1, ignorePreviousVersion, ref cmdGroupErr);


			// The icon strips are written from embedded resources to files because the command
			// group takes file paths.
			cmdGroup.LargeIconList = iBmp.CreateFileFromResourceBitmap("jallaRen.Icons.ToolbarLarge.bmp", thisAssembly);
			cmdGroup.SmallIconList = iBmp.CreateFileFromResourceBitmap("jallaRen.Icons.ToolbarSmall.bmp", thisAssembly);
			cmdGroup.LargeMainIcon = iBmp.CreateFileFromResourceBitmap("jallaRen.Icons.jallaRenLarge.bmp", thisAssembly);
			cmdGroup.SmallMainIcon = iBmp.CreateFileFromResourceBitmap("jallaRen.Icons.jallaRen.bmp", thisAssembly);

			// Each command appears both as a menu item and as a toolbar button.
			int menuToolbarOption = (int)(swCommandItemType_e.swMenuItem | swCommandItemType_e.swToolbarItem);
			int cmdIndex0 = 0;
			// Position -1 appends the item. cmdIndex0 is passed as the image index and as the user
			// ID, so the n-th command uses the n-th icon in the toolbar strips. The two names
			// after the image index are the click callback and the enable method.
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("ImportMesh", -1, "Import Mesh or Point Cloud", "Import", cmdIndex0, "ImportMesh", "LicenseEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("ExportMesh", -1, "Export a Mesh", "Export Mesh", cmdIndex0, "ExportMesh", "ExportEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("MeshSettings", -1, "Mesh Info", "Mesh Info", cmdIndex0, "MeshSettings", "MeshSelectedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("EditMesh", -1, "Edit Mesh", "Edit Mesh", cmdIndex0, "EditMesh", "MeshEditEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("MoveMesh", -1, "Move Mesh", "Move Mesh", cmdIndex0, "MoveMesh", "MeshSelectedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("OrientMesh", -1, "Orient Mesh", "Orient Mesh", cmdIndex0, "OrientMesh", "MeshSelectedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("Use Coordinate System", -1, "Use Coordinate System", "Use Coordinate System", cmdIndex0, "UseCoordinateSystem", "MeshSelectedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("Align", -1, "Align Mesh to Solids", "Align Mesh to Solids", cmdIndex0, "AlignMesh", "MeshSelectedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("CreatePoints", -1, "3D Sketch Points, Lines and Splines", "Create Entity", cmdIndex0, "CreatePoints", "MeshLoadedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("CreatePlane", -1, "Create Reference Plane", "Create Plane", cmdIndex0, "CreatePlane", "MeshLoadedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("CrossSectionEntity", -1, "Create Cross Section Entities of the mesh", "Cross Section Entity", cmdIndex0, "CrossSectionEntity", "MeshLoadedEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			// Slice's hint tells the user what enables it; SliceEnable implements that rule with
			// planes, planar faces or a section view.
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("Slice", -1, "Slice. Select a plane or face, or define a section view to enable.", "Slice", cmdIndex0, "Slice", "SliceEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("SnapPoint", -1, "2D/3D - Snap Points, Lines, Arcs, Circles, Splines", "Snap", cmdIndex0, "SnapPoint", "SnapSliceEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("FitSketch", -1, "2D - Fit Lines, Arcs, Circles", "Fit", cmdIndex0, "FitSketch", "FitSliceEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			// The callback is ProjectPoints rather than the item name, so renaming that method
			// would break this button.
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("ProjectPoint", -1, "Move 3D Points, Lines, Splines to Closest Surface", "Project", cmdIndex0, "ProjectPoints", "ProjectEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("HideAllMeshes", -1, "Hide All Meshes", "Hide All Meshes", cmdIndex0, "HideAllMeshes", "HideMeshEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("HideSolids", -1, "Hide Solids", "Hide Solids", cmdIndex0, "HideSolids", "HideSolidsEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("Clip", -1, "Clip PointCloud using Sphere", "Clip PCD Sphere", cmdIndex0, "Clip", "ClipEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("ClipCube", -1, "Clip PointCloud using Cube", "Clip PCD Cube", cmdIndex0, "ClipCube", "ClipEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("Deviation", -1, "Mesh Deviation", "Mesh Deviation", cmdIndex0, "Deviation", "DeviationEnable", cmdIndex0, menuToolbarOption);
			cmdIndex0++;
			// The enable name is empty, so Settings is not gated by LicenseEnable like the other
			// items.
			cmdIndexes[cmdIndex0] = cmdGroup.AddCommandItem2("Settings", -1, "Settings", "Settings", cmdIndex0, "Settings", "", cmdIndex0, menuToolbarOption);
			cmdIndex0++;


			cmdGroup.HasToolbar = true;
			cmdGroup.HasMenu = true;
			// Activation publishes the items; the tab code below then reads their command IDs
			// through get_CommandID.
			cmdGroup.Activate();

			foreach (var doctype in docTypesforAll)
			{
				// A tab already present with the same title is removed and rebuilt on each load,
				// so the tab matches the command list registered above.
				var cmdTab = iCmdMgr.GetCommandTab(doctype, title);
				if (cmdTab != null)
				{
					iCmdMgr.RemoveCommandTab(cmdTab);
					cmdTab = null;
				}

				if (cmdTab == null)
				{
					cmdTab = iCmdMgr.AddCommandTab(doctype, title);

					CommandTabBox cmdBox = cmdTab.AddCommandTabBox();
					// Both arrays are sized to the 21 command items registered above, so
					// cmdIndexes[i] lines up with the i-th AddCommandItem2 call. Adding or
					// removing a command means updating MenuItemIds, which gives these sizes
					// and the loop bound.
					var cmdIDSw = new int[(int)MenuItemIds.IDEnd];
					int[] tabTextDisplayStyleBoth = new int[(int)MenuItemIds.IDEnd];

					// or use toolbar + text
					for (var i = 0; i < (int)MenuItemIds.IDEnd; i++)
					{
						// get_CommandID maps the index from AddCommandItem2 to the command ID that
						// the tab box needs.
						cmdIDSw[i] = cmdGroup.get_CommandID(cmdIndexes[i]);
						tabTextDisplayStyleBoth[i] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextHorizontal;
					}

					// Most buttons show their text beside the icon. These ten show it below:
					// import, align, the four sketch-creation and slice tools, snap, fit, project
					// and settings.
					tabTextDisplayStyleBoth[(int)MenuItemIds.ImportMesh] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.CreatePoints] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.CreatePlane] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.CrossSectionEntity] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.Slice] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.SnapPoint] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.FitSketch] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.ProjectPoint] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.AlignMesh] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					tabTextDisplayStyleBoth[(int)MenuItemIds.Settings] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow;
					cmdBox.AddCommands(cmdIDSw, tabTextDisplayStyleBoth);

					//add separator for viewing convenience
					cmdBox = cmdTab.AddSeparator(cmdBox, cmdIDSw[(int)MenuItemIds.MoveMesh]);
					// Each AddSeparator splits the box before the given command and returns the
					// box that starts there, so the next split chains from it. The result is six
					// groups: import to edit, move to align, the three create commands, slice to
					// project, hide to deviation, and settings.
					cmdBox = cmdTab.AddSeparator(cmdBox, cmdIDSw[(int)MenuItemIds.CreatePoints]);
					cmdBox = cmdTab.AddSeparator(cmdBox, cmdIDSw[(int)MenuItemIds.Slice]);
					cmdBox = cmdTab.AddSeparator(cmdBox, cmdIDSw[(int)MenuItemIds.HideAllMeshes]);
					cmdBox = cmdTab.AddSeparator(cmdBox, cmdIDSw[(int)MenuItemIds.Settings]);
				}
			}

			// The Show / Hide popup item appears when a body feature is right-clicked in a part.
			// It calls ShowHideMesh and is polled through ShowHideMeshEnable.
			string picShowHideMesh = iBmp.CreateFileFromResourceBitmap("jallaRen.Icons.EyeIcon.bmp", thisAssembly);
			((Frame)iSwApp.Frame()).AddMenuPopupIcon2((int)(swDocumentTypes_e.swDocPART), (int)(swSelectType_e.swSelBODYFEATURES), "Show / Hide", addinID, "ShowHideMesh", "ShowHideMeshEnable", "MacroFeature", picShowHideMesh);
			thisAssembly = null;
			iBmp.Dispose();

		}

		/// <summary>
		/// Removes the group built by AddCommandMgr, matched by the same mainCmdGroupID.
		/// </summary>
		public void RemoveCommandMgr()
		{
			iCmdMgr.RemoveCommandGroup(mainCmdGroupID);
		}

		public void PreCreateIcons()
		{

		}

		/// <summary>
		/// Compares the arrays without regard to order. Both are copied and sorted, then compared
		/// element by element: {3,1,2} and {1,2,3} match, while arrays of different lengths, or
		/// with different counts of a repeated value, do not. Sorting the copies leaves the
		/// caller's arrays untouched.
		/// </summary>
		public bool CompareIDs(int[] storedIDs, int[] addinIDs)
		{
			List<int> storedList = new List<int>(storedIDs);
			List<int> addinList = new List<int>(addinIDs);

			addinList.Sort();
			storedList.Sort();

			if (addinList.Count != storedList.Count)
			{
				return false;
			}
			else
			{

				for (int i = 0; i < addinList.Count; i++)
				{
					if (addinList[i] != storedList[i])
					{
						return false;
					}
				}
			}
			return true;
		}


		public void ResetUISettings()
		{
			mHideMeshes = false;
			mHideSolids = false;
		}

		/// <summary>
		/// Render of the active view's Document, or null when there is no active document, view or
		/// registered handler. IsMeshLoaded checks for null before using it.
		/// </summary>
		public PL.PLRender Render
		{
			get
			{
				if (DocView != null)
					return DocView.mRender;
				return null;
			}
		}

		/// <summary>
		/// The preview state doubles as the slice toggle: while it is on, SliceEnable returns -1
		/// and Slice turns the preview off.
		/// </summary>
		private bool IsShowPreview()
		{
			return (Render != null && Render.IsPreview());
		}

		public IModelDoc2 ModelDoc()
		{
			return (IModelDoc2)iSwApp.ActiveDoc;
		}

		public PLMesh GetSelectedMesh()
		{
			Document docHandler;
			PLMesh mesh;
			return SelectedMesh(out docHandler, out mesh) ? mesh : null;
		}

		/// <summary>
		/// Returns null at the first missing link: no active document, no active view, or no
		/// Document registered for it in mDocumentManager.mDocs.
		/// </summary>
		public DocumentView DocView
		{
			get
			{
				ModelDoc2 doc = (ModelDoc2)iSwApp.ActiveDoc;
				if (doc == null)
					return null;
				ModelView view = doc.ActiveView;
				if (view == null)
					return null;

				Document handler = (Document)mDocumentManager.mDocs[doc];
				if (handler == null)
					return null;
				return handler.mOwnedView;
			}
		}

		/// <summary>
		/// True when any char is above 255. For example, a path with 'é' (233) passes, but one with
		/// 'Ω' (937) is refused by ImportMesh.
		/// </summary>
		public bool ContainsUnicodeCharacter(string input)
		{
			const int MaxAnsiCode = 255;
			return input.Any(c => c > MaxAnsiCode);
		}

		/// <summary>
		/// Lets the user pick one or more files and refuses the batch if any path has a character
		/// above 255. It shows the import options unless default import settings are on, then loads
		/// each file as its own mesh feature. The visible box and zoom run once, after all files.
		/// </summary>
		public void ImportMesh()
		{
			var iSwModel = (ModelDoc2)iSwApp.ActiveDoc;


			var openFileDialog = new OpenFileDialog();
			// Filter index 1 selects the point cloud group; .ply appears in both groups.
			openFileDialog.Filter = "Point Cloud Files |*.ply;*.e57;*.asc;*.csv;*.pts;*.txt;*.laz;*.las" +
									"|Mesh |*.stl;*.ply;*.obj";

			openFileDialog.FilterIndex = 1;
			openFileDialog.CheckFileExists = true;
			openFileDialog.Multiselect = true;

			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;
			// The selection is refused when any of its paths has a character above code 255,
			// before the import settings dialog opens.
			if (openFileDialog.FileNames.Any(ContainsUnicodeCharacter))
			{
				MessageBox.Show("We don't support Unicode character on the path. Please change the name of your file " +
						"with only english characters",
								@"Import Mesh", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			

			if (!mSettings.mS.mDefaultImportSettings)
			{
				// if user cancel import setting, just cancel
				if (new jallaRen.Forms.FileImport().ShowDialog(this) != DialogResult.OK)
					return;
			}

			for (int i = 0; i < openFileDialog.FileNames.Length; i++)
			{
				// FileNames and SafeFileNames are parallel, so index i pairs a full path with the
				// bare name that becomes the feature name.
				LoadMacroFeature(openFileDialog.FileNames[i], openFileDialog.SafeFileNames[i]);
			}

			// Runs after the loop so the visible box covers every newly loaded mesh before
			// zoom-to-fit.
			UpdateVisibleBox();
			iSwModel.ViewZoomtofit2();
		}

		/// <summary>
		/// Imports one file into the active document's Document, then inserts a macro feature named
		/// after the file without its extension, which records the returned mesh ID. A failed
		/// import shows an error and creates no feature. Any exception is logged and reported in a
		/// message box.
		/// </summary>
		public void LoadMacroFeature(string fileName, string safeFileName)
		{
			try
			{
				ModelDoc2 doc = (ModelDoc2)iSwApp.ActiveDoc;
				Document xdoc = (Document)mDocumentManager.mDocs[doc];

				if (xdoc != null)
				{
					// Marks the document's mesh data and feature tree as modified before the
					// import starts.
					xdoc.mDocumentMeshModified = true;
					xdoc.featureTreeMeshModified = true;
				}
				IFeatureManager featMgr = doc.FeatureManager;
				ModelDocExtension docExtension = doc.Extension;

				// Scale and filter mode are pushed into the render before ImportMesh, so
				// GetImportMeshScale returns the scale from the current settings.
				Render.SetImportMeshScale(mSettings.mS.mMeshScale, mSettings.mS.mCustomScaleValue);
				Render.SetFilterMode(mSettings.mS.mFilterMode);
				// Filled in by ImportMesh, then stored in the feature's MeshId parameter, where
				// FeatureToMesh and SelectMeshId read it back.
				int meshId = 0;
				if (!xdoc.ImportMesh(fileName,
										Render.GetImportMeshScale(),
										mSettings.mS.mCenterOnImport,
										mSettings.mS.mFilterPointCloud,
										mSettings.mS.mUniformFilterSpacing,
										mSettings.mS.mDoNormalEstimation,
										ref meshId))
				{
					MessageBox.Show("Failed to Import Mesh", @"Import Mesh", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				Log.I.Info("Imported Mesh File");
				string featureName = Path.GetFileNameWithoutExtension(safeFileName);
				string[] paramName = new string[3];
				int[] paramType = new int[3];
				string[] paramValue = new string[3];
				// "jallaRen" = 1 marks the macro feature as belonging to this add-in; IsJALLARENFeature
				// checks that value. "MeshId" links the feature to the mesh just imported.
				paramName[0] = "jallaRen";
				paramName[1] = "MeshId";
				paramName[2] = "Version";
				paramType[0] = (int)swMacroFeatureParamType_e.swMacroFeatureParamTypeInteger;
				paramType[1] = (int)swMacroFeatureParamType_e.swMacroFeatureParamTypeInteger;
				paramType[2] = (int)swMacroFeatureParamType_e.swMacroFeatureParamTypeDouble;
				paramValue[0] = "1";
				paramValue[1] = meshId.ToString();
				paramValue[2] = "1.0";
				int featureOptions = 0;
				Assembly thisAssembly = Assembly.GetAssembly(this.GetType());
				BitmapHandler iBmp = new BitmapHandler();
				// Three icon paths for the feature tree; the third one reuses the first.
				string[] dummyPixMapNames = new string[3];
				dummyPixMapNames[0] = iBmp.CreateFileFromResourceBitmap("jallaRen.Icons.MeshIconDefault.bmp", thisAssembly);
				dummyPixMapNames[1] = iBmp.CreateFileFromResourceBitmap("jallaRen.Icons.MeshSuppress.bmp", thisAssembly);
				dummyPixMapNames[2] = dummyPixMapNames[0];

				doc.ClearSelection2(true);
				// The second argument names this class as the handler, so the host routes the
				// feature's Edit, Regenerate and Security callbacks back to SwAddin.
				IFeature myFeature = featMgr.InsertMacroFeature3(featureName,
																	"jallaRen.SwAddin",
																	null,//const LPVARIANT variant,
																	paramName,
																	paramType,
																	paramValue,
																	null,//const LPVARIANT variant,
																	null,//const LPVARIANT variant,
																	null,//const LPVARIANT variant,
																	dummyPixMapNames,
																	featureOptions
																	);

				// With mReorderOnImport on, the new feature is moved to the end of the feature
				// tree.
				if (mSettings.mS.mReorderOnImport)
				{
					docExtension.ReorderFeature(myFeature.Name, "", (int)swMoveLocation_e.swMoveToEnd);
				}
				
				Log.I.Info("Created a feature : " + featureName);
			}
			catch (Exception e)
			{
				Log.I.Error(e.Message);
				MessageBox.Show("Failed to Import Mesh\n\n" + e.Message, @"Import Mesh", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Writes the selected mesh to the chosen path. PLMesh.ExportMesh receives only the file
		/// name, so the extension typed or picked is all it has to choose a format from.
		/// </summary>
		public void ExportMesh()
		{
			PLMesh mesh = GetSelectedMesh();
			if (mesh == null)
			{
				MessageBox.Show("Please select a valid Mesh", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "Mesh Files |*.stl;*.ply;*.obj" +
									"|All Files |*.*";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.Title = "Export Mesh File";
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				if (mesh.ExportMesh(saveFileDialog.FileName))
				{
					MessageBox.Show("Mesh Exported", "Success", MessageBoxButtons.OK, MessageBoxIcon.None);
				}
				else
				{
					MessageBox.Show("Export Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Each command from here to ClipCube opens its own property page through ShowPMP. The ones
		/// passing false set aCancel to false.
		/// </summary>
		public void MoveMesh()
		{
			ShowPMP(new PMPTransform());
		}

		public void OrientMesh()
		{
			ShowPMP(new PMPOrient());
		}
		
		public void UseCoordinateSystem()
		{
			ShowPMP(new PMPUseCoordinate());
		}
		
		public void AlignMesh()
		{
			ShowPMP(new PMPAlign());
		}

		/// <summary>
		/// Passes null instead of a mesh, unlike Edit, which passes the mesh resolved from the
		/// edited feature.
		/// </summary>
		public void MeshSettings()
		{
			ShowPMP(new PMPMeshInfo(null), false);
		}

		public void EditMesh()
		{
			ShowPMP(new PMPMeshEdit(), false);
		}

		public void CreatePoints()
		{
			ShowPMP(new PMPPoints());
		}

		public void CreatePlane()
		{
			ShowPMP(new PMPPlane());
		}

		public void CrossSectionEntity()
		{
			ShowPMP(new PMPCrossEntity());
		}

		public void ConvertSlice()
		{
			ShowPMP(new PMPSection());
		}

		public void Deviation()
		{
			ShowPMP(new PMPAnalyze(), false);
		}

		public void Settings()
		{
			ShowPMP(new PMPSettings(), false);
		}

		public void Clip()
		{
			ShowPMP(new PMPClipPC(), false);
		}

		public void ClipCube()
		{
			ShowPMP(new PMPClipCube(), false);
		}

		/// <summary>
		/// Toolbar toggle: passes the opposite of the current mHideMeshes to the overload below.
		/// </summary>
		public void HideAllMeshes()
		{
			if (mHideMeshes)
			{
				HideAllMeshes(false);
			}
			else
			{
				HideAllMeshes(true);
			}
		}

		/// <summary>
		/// Sets the flag before calling the render, so HideMeshEnable reports -1 while meshes are
		/// hidden. The redraw makes the change visible.
		/// </summary>
		public void HideAllMeshes(bool aHide)
		{
			mHideMeshes = aHide;
			Render.HideMeshes(mHideMeshes);

			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();
		}

		/// <summary>
		/// Flips mHideSolids, then hides or shows the bodies of the active document's feature
		/// manager to match, and refreshes the feature tree and the graphics.
		/// </summary>
		public void HideSolids()
		{
			ModelDoc2 Doc = (ModelDoc2)SwApp.ActiveDoc;

			if (mHideSolids)
			{
				mHideSolids = false;
			}
			else
			{
				mHideSolids = true;
			}
			if (mHideSolids)
			{
				Doc.FeatureManager.HideBodies();
			}
			else
			{
				Doc.FeatureManager.ShowBodies();
			}
			Doc.FeatureManager.UpdateFeatureTree();

			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();
		}

		/// <summary>
		/// Toggles only between Hidden and Normal. Any other render mode counts as visible and
		/// becomes Hidden.
		/// </summary>
		public void ShowHideMesh()
		{
			PLMesh selectedMesh = GetSelectedMesh();
			if (selectedMesh == null)
				return;

			// toggle visible property
			if (selectedMesh.GetRenderMode() == RenderMode.Hidden)
				selectedMesh.SetRenderMode(RenderMode.Normal);
			else
				selectedMesh.SetRenderMode(RenderMode.Hidden);

			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();
		}

		/// <summary>
		/// Fills both outs from the active document even when it returns false because nothing is
		/// selected.
		/// </summary>
		public bool GetSelectionClasses(out SelectionMgr swSelMgr, out SketchManager swSketchManager)
		{
			ModelDoc2 Doc = (ModelDoc2)SwApp.ActiveDoc;

			swSelMgr = (SelectionMgr)Doc.SelectionManager;
			swSketchManager = Doc.SketchManager;

			// check if objects are selected
			if (swSelMgr.GetSelectedObjectCount2(-1) == 0)
				return false;
			return true;
		}

		/// <summary>
		/// Calls Insert3DSketch2 or InsertSketch2 to match the open sketch's type, closing that
		/// sketch. Returns false when no sketch is open.
		/// </summary>
		public bool CloseActiveSketch()
		{
			ModelDoc2 swModel = SwApp.ActiveDoc;
			SketchManager scMgr = swModel.SketchManager;
			if (scMgr == null)
			{
				return false;
			}

			Sketch aSketch = scMgr.ActiveSketch;
			if (aSketch == null)
			{
				return false;
			}

			if (aSketch.Is3D())
			{
				swModel.Insert3DSketch2(true);
			}
			else
			{
				swModel.InsertSketch2(true);
			}
			return true;
		}

		public void SnapPoint()
		{
			MoveEntity(MoveMode.MV_SNAP);
		}

		public void FitSketch()
		{
			MoveEntity(MoveMode.MV_FIT);
		}

		public void ProjectPoints()
		{
			MoveEntity(MoveMode.MV_PROJECT);
		}

		/// <summary>
		/// Walks each selected item in the active sketch and rewrites its geometry from the render.
		/// Points, lines, circles, arcs and splines are read into GL types, passed to the snap, fit
		/// or project call chosen by aMoveMode and the sketch dimension, then written back. The 2D
		/// calls also receive the model-to-sketch transform. A message appears if no entity reports
		/// success.
		/// </summary>
		public void MoveEntity(MoveMode aMoveMode)
		{
			//Declare selection manager and get selected item
			SelectionMgr swSelMgr;
			SketchManager swSketchManager;
			if (!GetSelectionClasses(out swSelMgr, out swSketchManager))
				return;

			bool processed = false;
			Sketch swSketch = swSketchManager.ActiveSketch;
			if (swSketch == null)
			{
				MessageBox.Show("No active sketch found", "Nothing Processed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Converted once and reused for every 2D call in the loop.
			GLTransform glSketchTransform = MathUtil.GLTransformFromMT(swSketch.ModelToSketchTransform);

			// While coordinates are edited, AddToDB true writes them straight to the sketch
			// without inference snapping, and DisplayWhenAdded false holds back the display. Both
			// settings are restored after the loop.
			swSketchManager.AddToDB = true;
			swSketchManager.DisplayWhenAdded = false;
			PLRender render = Render;
			//Iterate through selection list and perform selections
			for (int i = 0; i < swSelMgr.GetSelectedObjectCount2(-1); i++)
			{
				// Selection indices start at 1, hence 1 + i; the -1 mark matches any selection
				// mark.
				int objType = swSelMgr.GetSelectedObjectType3(1 + i, -1);

				if (objType == (int)swSelectType_e.swSelSKETCHPOINTS)
				{
					List<GLPoint3> vertices = new List<GLPoint3>();
					dynamic swSketchPoint = (SketchPoint)swSelMgr.GetSelectedObject6(1 + i, -1);
					vertices.Add(new GLPoint3(swSketchPoint.X,
												swSketchPoint.Y,
												swSketchPoint.Z));
					bool snapped = false;

					// For a single point, FIT behaves like SNAP. PROJECT acts only in 3D sketches,
					// so in a 2D sketch snapped stays false and the point is left untouched.
					if (aMoveMode == MoveMode.MV_SNAP || aMoveMode == MoveMode.MV_FIT)
					{
						if (swSketch.Is3D())
						{
							snapped = render.SnapPoints3D(ref vertices);
						}
						else
						{
							snapped = render.SnapPoints2D(glSketchTransform, ref vertices);
						}
					}
					else if (aMoveMode == MoveMode.MV_PROJECT)
					{
						if (swSketch.Is3D())
						{
							snapped = render.ProjectPoints3D(ref vertices);
						}
					}

					// Point coordinates are written only when the render reports success.
					if (snapped)
					{
						swSketchPoint.SetCoords(vertices[0].x,
												vertices[0].y,
												vertices[0].z);
						processed = true;
					}
				}
				if (objType == (int)swSelectType_e.swSelSKETCHSEGS)
				{
					dynamic swSeg = (SketchSegment)(swSelMgr.GetSelectedObject6(1 + i, -1));
					List<GLPoint3> ptList = new List<GLPoint3>();
					if (((ISketchSegment)swSeg).GetType() == (int)swSketchSegments_e.swSketchLINE)
					{
						SketchLine swLine = (SketchLine)swSeg;
						bool lineProcessed = false;

						// SNAP and PROJECT move the two end points as a two-point list; FIT fits
						// the whole segment and only in 2D. The end points are written back
						// whatever the call returned, so with PROJECT in a 2D sketch they receive
						// their own values again.
						if (aMoveMode == MoveMode.MV_SNAP || aMoveMode == MoveMode.MV_PROJECT)
						{
							ptList.Add(MathUtil.GLPointFromSketchPoint(swLine.GetStartPoint2()));
							ptList.Add(MathUtil.GLPointFromSketchPoint(swLine.GetEndPoint2()));
							if (aMoveMode == MoveMode.MV_SNAP && swSketch.Is3D())
							{
								lineProcessed = render.SnapPoints3D(ref ptList);
							}
							else if (aMoveMode == MoveMode.MV_SNAP && !swSketch.Is3D())
							{
								lineProcessed = render.SnapPoints2D(glSketchTransform, ref ptList);
							}
							else if (aMoveMode == MoveMode.MV_PROJECT && swSketch.Is3D())
							{
								lineProcessed = render.ProjectPoints3D(ref ptList);
							}
							swLine.GetStartPoint2().SetCoords(ptList[0].x,
																ptList[0].y,
																ptList[0].z);
							swLine.GetEndPoint2().SetCoords(ptList[1].x,
															ptList[1].y,
															ptList[1].z);

						}
						else if (aMoveMode == MoveMode.MV_FIT && !swSketch.Is3D())
						{
							GLSegment segData = new GLSegment();
							segData.p0 = MathUtil.GLPointFromSketchPoint(swLine.GetStartPoint2());
							segData.p1 = MathUtil.GLPointFromSketchPoint(swLine.GetEndPoint2());
							lineProcessed = render.FitSegment2D(glSketchTransform, ref segData);
							swLine.GetStartPoint2().SetCoords(segData.p0.x,
																segData.p0.y,
																segData.p0.z);
							swLine.GetEndPoint2().SetCoords(segData.p1.x,
															segData.p1.y,
															segData.p1.z);
						}

						if (lineProcessed)
						{
							processed = true;
						}
					}
					else if (((ISketchSegment)swSeg).GetType() == (int)swSketchSegments_e.swSketchARC)
					{
						bool processedArc = false;
						SketchArc swArc = (SketchArc)swSeg;
						// IsCircle returns 1 for a full circle, which is passed as a center and
						// radius only.
						if (swArc.IsCircle() == 1)
						{
							GLCircle circleData = new GLCircle();
							circleData.center = MathUtil.GLPointFromSketchPoint(swArc.GetCenterPoint2());
							circleData.radius = (float)swArc.GetRadius();

							if (aMoveMode == MoveMode.MV_SNAP && swSketch.Is3D())
							{
								processedArc = render.SnapCircle3D(ref circleData);
							}
							else if (aMoveMode == MoveMode.MV_SNAP && !swSketch.Is3D())
							{
								processedArc = render.SnapCircle2D(glSketchTransform, ref circleData);
							}
							if (aMoveMode == MoveMode.MV_FIT && !swSketch.Is3D())
							{
								processedArc = render.FitCircle2D(glSketchTransform, ref circleData);
							}


							//Set Data
							swArc.GetCenterPoint2().SetCoords(circleData.center.x,
																circleData.center.y,
																circleData.center.z);

							swArc.SetRadius(circleData.radius);
						}
						else
						{
							GLArc arcData = new GLArc();
							SketchPoint ptStart = swArc.GetStartPoint2();
							SketchPoint ptEnd = swArc.GetEndPoint2();
							// When GetRotationDir is -1, start and end are swapped, so the render
							// always receives the arc's end points in one direction. The swapped
							// SketchPoints also receive the results below.
							if (swArc.GetRotationDir() == -1)
							{
								ptStart = swArc.GetEndPoint2();
								ptEnd = swArc.GetStartPoint2();

							}
							arcData.center = MathUtil.GLPointFromSketchPoint(swArc.GetCenterPoint2());
							arcData.start = MathUtil.GLPointFromSketchPoint(ptStart);
							arcData.end = MathUtil.GLPointFromSketchPoint(ptEnd);
							arcData.radius = (float)(swArc.GetRadius());
							if (aMoveMode == MoveMode.MV_SNAP && swSketch.Is3D())
							{
								processedArc = render.SnapArc3D(ref arcData);
							}
							else if (aMoveMode == MoveMode.MV_SNAP && !swSketch.Is3D())
							{
								processedArc = render.SnapArc2D(glSketchTransform, ref arcData);
							}

							if (aMoveMode == MoveMode.MV_FIT && !swSketch.Is3D())
							{
								processedArc = render.SnapArc2D(glSketchTransform, ref arcData);
							}

							//Set Data
							swArc.GetCenterPoint2().SetCoords(arcData.center.x,
																arcData.center.y,
																arcData.center.z);
							swArc.SetRadius(arcData.radius);
							ptStart.SetCoords(arcData.start.x, arcData.start.y, arcData.start.z);
							ptEnd.SetCoords(arcData.end.x, arcData.end.y, arcData.end.z);
						}

						if (processedArc)
						{
							processed = true;
						}
					}
					else if (((ISketchSegment)swSeg).GetType() == (int)swSketchSegments_e.swSketchSPLINE)
					{
						SketchSpline swSpline = (SketchSpline)swSeg;
						int numPoints = swSpline.GetPointCount();
						object points = swSpline.GetPoints2();
						bool splineProcessed = false;
						// The spline's points are read through dynamic indexing, snapped or
						// projected as one list, then written back in the same order, so ptList
						// index i matches points index i.
						if (points != null && numPoints > 0) // note that array is 0 indexed
						{
							for (int ptIndex = 0; ptIndex < numPoints; ptIndex++)
							{
								ptList.Add(MathUtil.GLPointFromSketchPoint(((dynamic)points)[ptIndex]));
							}
							if (aMoveMode == MoveMode.MV_SNAP || aMoveMode == MoveMode.MV_FIT)
							{
								if (swSketch.Is3D())
								{
									splineProcessed = render.SnapPoints3D(ref ptList);
								}
								else
								{
									splineProcessed = render.SnapPoints2D(glSketchTransform, ref ptList);
								}
							}
							else if (aMoveMode == MoveMode.MV_PROJECT)
							{
								if (swSketch.Is3D())
								{
									splineProcessed = render.ProjectPoints3D(ref ptList);
								}
							}

							//Set Data
							for (int ptIndex = 0; ptIndex < numPoints; ptIndex++)
							{
								((dynamic)points)[ptIndex].SetCoords(ptList[ptIndex].x,
																		ptList[ptIndex].y,
																		ptList[ptIndex].z);
							}
						}
						if (splineProcessed)
						{
							processed = true;
						}
					}
				}
			}
			// Restores the sketch manager settings changed before the loop.
			swSketchManager.AddToDB = false;
			swSketchManager.DisplayWhenAdded = true;

			if (!processed)
			{
				MessageBox.Show("No suitable entity found for moving", "Nothing Processed", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();
		}
		/// <summary>
		/// Toggles the slice arrow. When the arrow is hidden, a plane is taken from the render
		/// preview, converted to point-normal form and the arrow is shown there. When it is
		/// visible, it is hidden. Without a usable preview plane, an error is shown instead.
		/// </summary>
		public void MoveSlicer()
		{
			DocumentView docView = DocView;
			if (docView == null)
				return;

			if (!docView.SliceArrowVisible())
			{
				GLPlane glPlane = new GLPlane();
				if (!Render.PlaneFromPreview(ref glPlane))
				{
					MessageBox.Show("Unable to find a movable plane or sketch", "No Plane or Sketch Selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				Render.PlaneToPointNormal(ref glPlane);
				docView.ShowSliceArrow(glPlane);
			}
			else
				docView.HideSliceArrow();

			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();
		}

		/// <summary>
		/// Also a toggle: opens the slice page while no preview is shown, otherwise turns the
		/// preview off.
		/// </summary>
		public void Slice()
		{
			if (!IsShowPreview())
				ShowPMP(new PMPSlice());
			else
				HideSketchPreview();

			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();
		}

		public void HideSketchPreview()
		{
			Render.SetPreview(false);
		}

		/// <summary>
		/// Sets the document's visible box to the render's bounding box so zoom-to-fit covers the
		/// meshes, or removes the box when the render reports no bounds.
		/// </summary>
		public void UpdateVisibleBox()
		{
			ModelDocExtension docExtension = ((ModelDoc2)SwApp.ActiveDoc).Extension;

			GLSegment bbox = new GLSegment();

			if (Render == null)
				return;

			if (Render.BoundingBox(ref bbox))
			{
				MathPoint p0 = MathUtil.MPFromReal(bbox.p0.x, bbox.p0.y, bbox.p0.z);
				MathPoint p1 = MathUtil.MPFromReal(bbox.p1.x, bbox.p1.y, bbox.p1.z);
				docExtension.SetVisibleBox(p0, p1);
			}
			else
			{
				docExtension.RemoveVisibleBox();
			}
		}
		//------------------------------------------
		//Convenience functions
		public int Sketch2DSelected()
		{
			// Returns 1 only with a selection, a loaded mesh and an open sketch that is 2D.
			// FitSliceEnable depends on it because fitting works only on 2D sketches.
			ModelDoc2 swModel = (ModelDoc2)SwApp.ActiveDoc;
			SelectionMgr selMgr = swModel.SelectionManager;
			if ((selMgr.GetSelectedObjectCount2(-1) == 0) || (!IsMeshLoaded()))
				return 0;
			SketchManager scMgr = swModel.SketchManager;
			if (scMgr.ActiveSketch == null)
				return 0;
			if (scMgr.ActiveSketch.Is3D())
				return 0;
			return 1;
		}
		/// <summary>
		/// The same test without the 2D requirement; SnapSliceEnable and ProjectEnable use it.
		/// </summary>
		public int SketchSelected()
		{
			ModelDoc2 swModel = (ModelDoc2)SwApp.ActiveDoc;
			SelectionMgr selMgr = swModel.SelectionManager;
			if ((selMgr.GetSelectedObjectCount2(-1) == 0) || (!IsMeshLoaded()))
				return 0;
			if (swModel.SketchManager.ActiveSketch == null)
				return 0;
			return 1;
		}
		public int Disabled()
		{
			return 0;
		}

		/// <summary>
		/// Every toolbar command except Settings has an enable method that starts with this check,
		/// so without a license those items are disabled.
		/// </summary>
		public bool LicenseEnable()
		{
			return mLicenseCore.Licensed;
		}
		/// <summary>
		/// Requires a selected mesh with at least one face, so a mesh with zero faces cannot be
		/// exported.
		/// </summary>
		public int ExportEnable()
		{
			if (!LicenseEnable())
				return 0;

			PLMesh mesh = GetSelectedMesh();
			if (mesh == null)
				return 0;

			if (mesh.NumFaces() == 0)
				return 0;
			return 1;
		}
		public int MeshEditEnable()
		{
			if (!LicenseEnable())
				return 0;
			PLMesh mesh = GetSelectedMesh();
			if (mesh == null)
				return 0;
			if (mesh.NumFaces() == 0)
				return 0;
			return 1;
		}

		/// <summary>
		/// Besides reporting state, this can prompt the user. The first time a given marked feature
		/// is seen selected without a matching PLMesh, the user may run DeleteCorruptedMeshes.
		/// Because the host polls enable methods repeatedly, mSelectedFeature limits the prompt to
		/// once per newly selected feature.
		/// </summary>
		public int MeshSelectedEnable()
		{
			if (!LicenseEnable())
				return 0;
			Feature feature;
			MacroFeatureData macroFeatureData;
			if (IsMeshSelected(out feature, out macroFeatureData))
			{
				if (feature == mSelectedFeature)
				{
					return 1;
				}

				mSelectedFeature = feature;
				if(GetSelectedMesh() == null && MessageBox.Show(string.Format("Found missing {0} meshes in this document. Want to sync and delete now?", Properties.Settings.Default.Software_Name),
									"Error",
									MessageBoxButtons.OKCancel,
									MessageBoxIcon.Error) == DialogResult.OK)
				{
					DeleteCorruptedMeshes(true);
				}
				return 1;
			}

			return 0;
		}
		public int MeshLoadedEnable()
		{
			if (!LicenseEnable())
				return 0;
			return IsMeshLoaded() ? 1 : 0;
		}

		/// <summary>
		/// Tries a selected plane first, then a selected planar face, and requires a loaded mesh
		/// either way.
		/// </summary>
		public bool PlaneSelectedEnable()
		{
			if (!LicenseEnable())
				return false;
			GLPlane glPlane = PlaneUtil.GetGLPlane();
			if (glPlane == null)
				glPlane = PlaneUtil.GetSelectedFacePlane();
			return (glPlane != null && IsMeshLoaded());

		}

		/// <summary>
		/// Snapping needs a part document, an active preview, and a selection inside an open
		/// sketch.
		/// </summary>
		public int SnapSliceEnable()
		{
			if (!LicenseEnable())
				return 0;

			if (!IsActiveDocPartDocument())
				return 0;

			if (!IsShowPreview())
				return 0;

			return SketchSelected();
		}

		public int FitSliceEnable()
		{
			if (!LicenseEnable())
				return 0;

			if (!IsActiveDocPartDocument())
				return 0;

			if (!IsShowPreview())
				return 0;

			return Sketch2DSelected();
		}

		public int ProjectEnable()
		{
			if (!LicenseEnable())
				return 0;

			if (!IsActiveDocPartDocument())
				return 0;

			return SketchSelected();
		}

		/// <summary>
		/// Returns 0 while a property page is open and -1 while a preview is shown. It returns 1
		/// when a plane, planar face or section view is available and a mesh is loaded; the section
		/// view case skips the mesh check.
		/// </summary>
		public int SliceEnable()
		{
			if (!LicenseEnable())
				return 0;
			if (mUserPage.PMPIsOpen())
				return 0;
			if (IsShowPreview())
				return -1;
			if (PlaneSelectedEnable() || HasSectionView())
				return 1;
			return 0;
		}
		/// <summary>
		/// Returns -1 while HideAllMeshes has hidden the meshes and 1 while they are visible; both
		/// cases need a loaded mesh.
		/// </summary>
		public int HideMeshEnable()
		{
			if (!LicenseEnable())
				return 0;
			if (!IsMeshLoaded())
				return 0;
			if (mHideMeshes)
			{
				return -1;
			}
			return 1;
		}
		public int HideSolidsEnable()
		{
			if (!LicenseEnable())
				return 0;
			if (!IsActiveDocPartDocument())
				return 0;
			if (!IsMeshLoaded())
				return 0;
			if (mHideSolids)
			{
				return -1;
			}
			return 1;
		}
		/// <summary>
		/// Needs a part with a loaded point cloud and meshes not hidden; returns -1 once the render
		/// is already clipped.
		/// </summary>
		public int ClipEnable()
		{
			if (!LicenseEnable())
				return 0;
			if (!IsActiveDocPartDocument())
				return 0;
			if (!IsMeshLoaded())
				return 0;
			if (mHideMeshes)
				return 0;
			if (!Render.IsPointCloudLoaded())
				return 0;
			if (Render.IsClipped())
				return -1;
			return 1;
		}

		/// <summary>
		/// Unlike the toolbar enable methods, this one does not check the license.
		/// </summary>
		public int ShowHideMeshEnable()
		{
			PLMesh selectedMesh = GetSelectedMesh();
			if (selectedMesh == null)
				return 0;

			// toggle visible property
			if (selectedMesh.GetRenderMode() == RenderMode.Hidden)
				return -1;
			return 1;
		}

		/// <summary>
		/// Adds the part-document test to MeshEditEnable's license and non-empty mesh tests.
		/// </summary>
		public int DeviationEnable()
		{
			if (!LicenseEnable())
				return 0;
			if (!IsActiveDocPartDocument())
				return 0;
			return MeshEditEnable();
		}

		public bool IsActiveDocPartDocument()
		{
			var doc = (ModelDoc2)SwApp.ActiveDoc;
			if (doc == null)
				return false;

			if (((IModelDoc2)doc).GetType() != (int)swDocumentTypes_e.swDocPART)
				return false;

			return true;
		}
		/// <summary>
		/// Only macro features whose integer parameter "jallaRen" equals 1 qualify. aMacroFeatureData
		/// is null whenever this returns false.
		/// </summary>
		public bool IsJALLARENFeature(Feature aFeature, out MacroFeatureData aMacroFeatureData)
		{
			// Features that are not macro features are rejected by type name before their
			// definition is read.
			if (aFeature.GetTypeName2() == "MacroFeature")
			{
				MacroFeatureData mfData = aFeature.GetDefinition();
				if (mfData != null)
				{
					int isJALLAREN = -1;
					mfData.GetIntegerByName("jallaRen", out isJALLAREN);
					if (isJALLAREN == 1)
					{
						aMacroFeatureData = mfData;
						return true;
					}
				}
			}
			aMacroFeatureData = null;
			return false;
		}
		/// <summary>
		/// Walks the feature tree from the first feature and selects the first marked feature whose
		/// MeshId matches, adding it to the current selection. Returns false if none matches.
		/// </summary>
		public bool SelectMeshId(int aMeshId)
		{
			ModelDoc2 Doc = (ModelDoc2)SwApp.ActiveDoc;
			Feature swFeat = (Feature)Doc.FirstFeature();
			while ((swFeat != null))
			{
				MacroFeatureData mfData;
				if (IsJALLARENFeature(swFeat, out mfData))
				{
					int meshId = -1;
					mfData.GetIntegerByName("MeshId", out meshId);
					if (meshId == aMeshId)
					{
						swFeat.Select(true);
						return true;
					}
				}
				swFeat = (Feature)swFeat.GetNextFeature();
			}
			return false;
		}

		/// <summary>
		/// Combines IsMeshSelected with FeatureToMesh; both outs are null whenever it returns
		/// false.
		/// </summary>
		public bool SelectedMesh(out Document docHandler, out PL.PLMesh mesh)
		{
			Feature swFeat;
			MacroFeatureData mfData;
			if (IsMeshSelected(out swFeat, out mfData))
			{
				return FeatureToMesh(swFeat, out docHandler, out mesh);
			}
			docHandler = null;
			mesh = null;
			return false;

		}

		/// <summary>
		/// Looks up the feature's MeshId in every registered Document, not just the active one. A
		/// hit counts only if the mesh's document GUID equals that Document's mDocumentGUID, so a
		/// mesh is accepted only from the Document whose GUID it carries. ToList makes the loop run
		/// over a snapshot of mDocs.
		/// </summary>
		public bool FeatureToMesh(Feature feature, out Document docHandler, out PL.PLMesh mesh)
		{
			int meshId = -1;
			MacroFeatureData mfData;
			if (IsJALLARENFeature(feature, out mfData))
			{
				mfData.GetIntegerByName("MeshId", out meshId);
				foreach (Document xdoc in mDocumentManager.mDocs.Values.Cast<Document>().ToList())
				{
					PLMesh plmesh = xdoc.GetMesh(meshId);
					if (plmesh != null && plmesh.DocumentGUID() == xdoc.mDocumentGUID)
					{
						docHandler = xdoc;
						mesh = plmesh;
						return true;
					}
				}



			}
			docHandler = null;
			mesh = null;
			return false;
		}

		public List<int> GetAllMeshIds()
		{
			ModelDoc2 swModel = (ModelDoc2)SwApp.ActiveDoc;
			return GetAllMeshIds(swModel);
		}

		/// <summary>
		/// Collects the MeshId of each marked feature in tree order, duplicates included.
		/// DeleteCorruptedMeshes passes this list to the render as the set of meshes still
		/// referenced.
		/// </summary>
		public List<int> GetAllMeshIds(ModelDoc2 swModel)
		{
			Feature swFeat = (Feature)swModel.FirstFeature();
			List<int> list = new List<int>();

			while (swFeat != null)
			{
				MacroFeatureData mfData;
				if (IsJALLARENFeature(swFeat, out mfData))
				{
					if (mfData != null)
					{
						int meshId = -1;
						mfData.GetIntegerByName("MeshId", out meshId);
						
						list.Add(meshId);
					}
				}
				swFeat = (Feature)swFeat.GetNextFeature();
			}
			return list;
		}
		/// <summary>
		/// Scans the selection in order and returns the first body feature that is a marked macro
		/// feature; other selected items are skipped.
		/// </summary>
		public bool IsMeshSelected(out Feature aFeature, out MacroFeatureData aMacroFeatureData)
		{
			ModelDoc2 Doc = (ModelDoc2)SwApp.ActiveDoc;
			SelectionMgr SelMgr = Doc.SelectionManager;

			aFeature = null;
			aMacroFeatureData = null;
			int selCount = SelMgr.GetSelectedObjectCount2(-1);
			if (selCount == 0)
				return false;
			for (var i = 0; i < selCount; i++)
			{
				if (SelMgr.GetSelectedObjectType3(1 + i, -1) == (int)swSelectType_e.swSelBODYFEATURES)
				{
					Feature feat = SelMgr.GetSelectedObject6(1 + i, -1);
					if (IsJALLARENFeature(feat, out aMacroFeatureData))
					{
						aFeature = feat;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Syncs features with render meshes across every open document. Unless onlyFromRender is
		/// set, it first deletes marked features whose mesh the render no longer holds. Then it has
		/// the render drop meshes that no feature references and removes those from the Document.
		/// It returns false without a view or render, or when an open document has no Document
		/// handler. verbose shows a summary report.
		/// </summary>
		public bool DeleteCorruptedMeshes(bool verbose, bool onlyFromRender = false)
		{
			ModelDoc2 swModel = (ModelDoc2)SwApp.GetFirstDocument();
			if (DocView == null)
				return false;
			if (Render == null)
				return false;
			int numMissingForDocument = 0;
			string deletedNameList = "";
			int numMissingForRender = 0;
			int numCorrect = 0;

			while (swModel != null)
			{
				swModel.ClearSelection2(true);
				Feature swFeat = (Feature)swModel.FirstFeature();
				Document xdoc = (Document)mDocumentManager.mDocs[swModel];
				if (xdoc == null)
				{
					return false;
				}
				if(!onlyFromRender)
				{
					while (swFeat != null)
					{
						// Until this document's mLoadFromStorageFinished is set, the walk only
						// steps through its features without checking or deleting any.
						if (!xdoc.mLoadFromStorageFinished)
						{
							swFeat = (Feature)swFeat.GetNextFeature();
						}
						else
						{
							// Taken before a deletion below, which leaves swFeat out of the tree.
							Feature swNext = (Feature)swFeat.GetNextFeature();
							MacroFeatureData mfData;
							if (IsJALLARENFeature(swFeat, out mfData))
							{
								int docId = xdoc.mDocumentId;
								string docGUID = xdoc.mDocumentGUID;
								int meshId;
								mfData.GetIntegerByName("MeshId", out meshId);
								if (!Render.ContainsMesh(docId, docGUID, meshId))
								{
									string modelName = swModel.GetTitle();
									string featureName = swFeat.Name;
									deletedNameList += "[" + modelName + "] - " + featureName + "\n";
									numMissingForDocument += 1;
									swFeat.Select(false);
									swModel.DeleteSelection(false);
									// Each deletion is followed by clearing the undo list and
									// marking the document's meshes as modified.
									swModel.ClearUndoList();
									xdoc.mDocumentMeshModified = true;
								}
								else
								{
									numCorrect += 1;
								}
							}
							swFeat = swNext;
						}
					}
				}
				

				// check if there are is any mesh with no document
				List<int> meshList = GetAllMeshIds(swModel);
				List<int> deletedList = new List<int>();

				// meshList is read after the deletions above, so it lists only the remaining
				// features. The render deletes this document's meshes that none of them references
				// and returns their IDs for removal from the Document.
				if (Render.DeleteUnreferencedMeshes(xdoc.mDocumentId, xdoc.mDocumentGUID, meshList, ref deletedList))
				{
					if (deletedList.Count != 0)
					{
						numMissingForRender += deletedList.Count;
						xdoc.mDocumentMeshModified = true;
						foreach (int id in deletedList)
						{
							xdoc.DeleteMesh(id);
						}
					}
				}

				swModel = (ModelDoc2)swModel.GetNext();
			}

			string additionalInformation = "";
			if (deletedNameList != string.Empty)
			{
				additionalInformation = "\n\nThese meshes has deleted...\n" + deletedNameList;
			}
			// Forces the render to refresh its mesh buffers after any deletions, then redraws the
			// active document.
			Render.ForceGLMeshRenderUpdates();

			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();

			if (verbose)
			{

				// When nothing was out of sync, only a short notice is shown; otherwise the counts
				// and the names of deleted features follow.
				if (numMissingForDocument == 0 && numMissingForRender == 0)
				{
					MessageBox.Show("Nothing detected", @"XTract3D Mesh Sync Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return true;
				}
				MessageBox.Show("Missing Meshes on Document : " + numMissingForDocument.ToString()
								+ "\nMissing Meshes on Render : " + numMissingForRender.ToString()
								+ "\nCorrect Meshes Found : " + numCorrect.ToString()
								+ additionalInformation
								, @"XTract3D Mesh Sync Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return true;
		}

		/// <summary>
		/// True only when the active view has a render holding at least one mesh; many enable
		/// methods build on it.
		/// </summary>
		public bool IsMeshLoaded()
		{
			if (Render == null)
			{
				return false;
			}
			return (Render.NumMeshes() > 0);
		}
		/// <summary>
		/// Non-null section view data means a section view is defined in the active document, which
		/// also enables Slice.
		/// </summary>
		public bool HasSectionView()
		{
			return (((ModelDoc2)SwApp.ActiveDoc).ModelViewManager.GetSectionViewData("") != null);
		}

		/// <summary>
		/// Passes the new selection to an open property page. It then clears the render's mesh
		/// highlight and highlights the newly selected mesh, if there is one.
		/// </summary>
		public void OnNewSelection()
		{
			//if already open
			if (mUserPage.PMPIsOpen())
			{
				mUserPage.mPMPInterface.PMPOnNewSelection();
			}



			Render.SetMeshSelect(false);
			PLMesh mesh = GetSelectedMesh();
			if (mesh != null)
				mesh.SetMeshSelect(true);
			ModelDoc2 activeDoc = (ModelDoc2)SwApp.ActiveDoc;
			activeDoc.GraphicsRedraw2();
		}
		/// <summary>
		/// Draws a colored dot on an embedded bitmap and caches it in the config path, keyed by
		/// color and saveName; an existing file is reused as is. The 9×9 black circle at (3,3)
		/// shrinks by one pixel per side to 7×7 at (4,4) and is filled with the mesh color, leaving
		/// a one-pixel black ring. A color such as -16776961 is written as its unsigned form,
		/// 4278190335, in the file name.
		/// </summary>
		private string CreateCustomIcon(string bitmap, string saveName, int meshColor)
		{
			string savePath = jallaRen.Settings.mConfigPath + ((uint)meshColor).ToString() + saveName;
			if (File.Exists(savePath))
				return savePath;
			Stream bmpStream = this.GetType().Assembly.GetManifestResourceStream(bitmap);
			Bitmap saveBmp = new Bitmap(bmpStream);
			Graphics bmpGraphics = Graphics.FromImage(saveBmp);
			SolidBrush meshBrush = new SolidBrush(Color.FromArgb(meshColor));
			SolidBrush blackBrush = new SolidBrush(Color.Black);
			Rectangle circle = new Rectangle(3, 3, 9, 9);
			bmpGraphics.FillEllipse(blackBrush, circle);
			circle.Inflate(-1, -1);


			bmpGraphics.FillEllipse(meshBrush, circle);
			saveBmp.Save(savePath, System.Drawing.Imaging.ImageFormat.Bmp);
			meshBrush.Dispose();
			blackBrush.Dispose();
			bmpGraphics.Dispose();
			saveBmp.Dispose();
			bmpStream.Dispose();
			return savePath;
		}

		/// <summary>
		/// Writes an embedded bitmap to the config path, using the resource name as the file name,
		/// and returns that path. Unlike CreateCustomIcon, it writes the file on every call.
		/// </summary>
		private string CreateFileBitmap(string aResourceString)
		{
			Bitmap bmp = new Bitmap(this.GetType().Assembly.GetManifestResourceStream(aResourceString));

			string picSaved = jallaRen.Settings.mConfigPath + aResourceString;
			bmp.Save(picSaved, System.Drawing.Imaging.ImageFormat.Bmp);
			return picSaved;
		}

		/// <summary>
		/// Tessellates the body and appends its vertices and triangles to the given lists. Face
		/// indices are offset by the number of vertices already present, so several bodies can
		/// share one vertex list.
		/// </summary>
		public void AddBodyToPointFaces(Body2 swBody, ref List<GLPoint3> aVerts, ref List<GLFace> aFaces)
		{
			Tessellation meshTess = swBody.GetTessellation(null);


			double[] box = swBody.GetBodyBox();
			MathPoint p0 = MathUtil.MPFromReal(box[0], box[1], box[2]);
			MathPoint p1 = MathUtil.MPFromReal(box[3], box[4], box[5]);
			// The body box's diagonal, from its min and max corners. For example, a 100×100×100
			// box gives about 173.2, so MaxFacetWidth below is about 0.866.
			float boxSize = (float)((p0.Subtract(p1)).GetLength());
			meshTess.NeedFaceFacetMap = true;
			meshTess.NeedVertexParams = false;
			meshTess.NeedVertexNormal = false;
			meshTess.ImprovedQuality = true;
			double angle = meshTess.SurfacePlaneAngleTolerance;
			double tolerance = meshTess.SurfacePlaneTolerance;
			// The angle tolerance is quartered for finer facets on curved faces; the distance
			// tolerance is set back to its own value.
			meshTess.SurfacePlaneAngleTolerance = angle / 4;
			meshTess.SurfacePlaneTolerance = tolerance;
			double maxFacetWidth = boxSize * 0.005;
			meshTess.MaxFacetWidth = maxFacetWidth;
			meshTess.Tessellate();

			int numVertices = meshTess.GetVertexCount();
			int numFacets = meshTess.GetFacetCount();

			int[] faceFacets, facetFins, finVertices;
			double[] coords;

			int pointsOffset = aVerts.Count;
			// Capacity is raised once before the loop so adding the vertices doesn't reallocate
			// repeatedly.
			aVerts.Capacity = pointsOffset + numVertices;
			for (int j = 0; j < numVertices; j++)
			{
				coords = meshTess.GetVertexPoint(j);
				aVerts.Add(new GLPoint3(coords[0], coords[1], coords[2]));
			}

			var facesOffset = aFaces.Count;


			aFaces.Capacity = facesOffset + numFacets;
			var vFace = new int[3];
			Face2 fcFace = swBody.GetFirstFace();
			while (fcFace != null)
			{
				faceFacets = meshTess.GetFaceFacets(fcFace);
				if (faceFacets != null)
				{
					for (var j = 0; j < faceFacets.Length; j++)
					{
						facetFins = meshTess.GetFacetFins(faceFacets[j]);

						// Each facet has three fins; the first vertex of each fin, offset by
						// pointsOffset, gives the triangle's corners in order.
						for (var k = 0; k < 3; k++)
						{
							finVertices = meshTess.GetFinVertices(facetFins[k]);
							vFace[k] = pointsOffset + finVertices[0];
						}
						aFaces.Add(new GLFace(vFace[0], vFace[1], vFace[2]));
					}
				}
				fcFace = fcFace.GetNextFace();
			}
		}

		/// <summary>
		/// Tessellates the body with the same settings as AddBodyToPointFaces but appends only
		/// vertices, each mapped through transform by MathUtil.MTMultiply when one is given. Facets
		/// are not read.
		/// </summary>
		public void AddBodyToPoint(Body2 swBody, ref List<GLPoint3> aVerts, MathTransform transform = null)
		{
			Tessellation meshTess = swBody.GetTessellation(null);


			double[] box = swBody.GetBodyBox();
			MathPoint p0 = MathUtil.MPFromReal(box[0], box[1], box[2]);
			MathPoint p1 = MathUtil.MPFromReal(box[3], box[4], box[5]);
			float boxSize = (float)((p0.Subtract(p1)).GetLength());
			meshTess.NeedFaceFacetMap = true;
			meshTess.NeedVertexParams = false;
			meshTess.NeedVertexNormal = false;
			meshTess.ImprovedQuality = true;
			double angle = meshTess.SurfacePlaneAngleTolerance;
			double tolerance = meshTess.SurfacePlaneTolerance;
			meshTess.SurfacePlaneAngleTolerance = angle / 4;
			meshTess.SurfacePlaneTolerance = tolerance;
			double maxFacetWidth = boxSize * 0.005;
			meshTess.MaxFacetWidth = maxFacetWidth;
			meshTess.Tessellate();

			int numVertices = meshTess.GetVertexCount();
			int numFacets = meshTess.GetFacetCount();

			double[] coords;

			int pointsOffset = aVerts.Count;
			aVerts.Capacity = pointsOffset + numVertices;
			if (transform != null)
			{
				for (int j = 0; j < numVertices; j++)
				{
					coords = meshTess.GetVertexPoint(j);
					GLPoint3 newPt = new GLPoint3(coords[0], coords[1], coords[2]);
					newPt = MathUtil.MTMultiply(transform, newPt);
					aVerts.Add(newPt);
				}
			}
			else
			{
				for (int j = 0; j < numVertices; j++)
				{
					coords = meshTess.GetVertexPoint(j);
					aVerts.Add(new GLPoint3(coords[0], coords[1], coords[2]));
				}
			}
		}
	}
}
