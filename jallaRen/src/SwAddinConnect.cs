using License;
using SolidWorks.Interop.sldworks;

namespace jallaRen
{
	/// <summary>
	/// The start of the add-in: the CAD host calls ConnectToSW when it loads it.
	/// </summary>
	public partial class SwAddin
	{
		private System.Timers.Timer mLicenseTimer;

		/// <summary>
		/// Any failing step shows its error code and returns false, so the host does not load the
		/// add-in. A missing settings file is not a failure: the defaults are used.
		/// </summary>
		public bool ConnectToSW(object ThisSW, int Cookie)
		{
			iSwApp = (ISldWorks)ThisSW;
			addinID = Cookie;
			I = this;
			MathUtil.mSwApp = iSwApp;
			PlaneUtil.mSwApp = iSwApp;

			if (!iSwApp.SetAddinCallbackInfo(0, this, addinID))
			{
				PopupErrorMessage(ERROR_CODE.SetAddinCallbackInfoFail);
				return false;
			}

			mSettings = new Settings();
			mSettings.Load();

			if (!PL.PLRender.Init())
			{
				PopupErrorMessage(ERROR_CODE.PLRenderInitFail);
				return false;
			}

			mLicenseCore = new License.LicenseCore();
			// Only a loaded licence is checked again, hourly; a failed check unloads the add-in.
			if (mLicenseCore.Load() == LicenseResult.Success)
			{
				mLicenseTimer = new System.Timers.Timer(60 * 60 * 1000);
				mLicenseTimer.Elapsed += CheckIfLicenseIsStillAvailable;
				mLicenseTimer.Start();
			}

			iCmdMgr = iSwApp.GetCommandManager(Cookie);
			AddCommandMgr();

			mDocumentManager = new DocumentManager((SldWorks)iSwApp);
			mDocumentManager.AttachSwEvents();
			mDocumentManager.AddExistingDocuments();

			mUserPage = new PMPClass(this);

			CheckForUpdate(true);
			return true;
		}
	}
}
