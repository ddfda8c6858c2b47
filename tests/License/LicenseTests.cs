/*
 * Checks the licence core and its form when no licence is installed. Loading and installing both
 * fail, and the state keeps reading Unlicensed. The form's Install button checks the email and key
 * fields before anything else happens. The dialog test calls Load before handing the core to the
 * form, and it reads the message texts that Dialogs records in Seen.
 */
using System.Linq;
using System.Windows.Forms;
using License;
using Xunit;

namespace Tests.License
{
	public class LicenseTests
	{
		[Fact]
		public void NothingInstalledAndInstallIsRefused()
		{
			var core = new LicenseCore();
			// Any non-success result is accepted, so the test does not fix which failure Load
			// reports.
			Assert.NotEqual(LicenseResult.Success, core.Load());
			Assert.False(core.Licensed);
			Assert.Equal("Unlicensed", core.LicenseInfo);

			// A key in the expected shape still fails, and the state stays fully Unlicensed.
			Assert.NotEqual(LicenseResult.Success, core.InstallLicense("user@example.com", "X3DE-30-ABCD"));
			Assert.False(core.Licensed);
			Assert.Equal("Unlicensed", core.LicenseInfo);
		}

		[Fact]
		public void DialogShowsUnlicensedAndInstallChecksFieldsFirst()
		{
			var core = new LicenseCore();
			core.Load();
			using (var form = new LicenseForm())
			using (var d = new Dialogs())
			{
				form.SetLicenseCore(core);
				form.Show();
				Control C(string name) => form.Controls[name];
				Assert.Equal("Unlicensed", C("lStatus").Text);
				Assert.True(C("bInstall").Visible);
				Assert.False(C("bUninstall").Visible || C("bActivate").Visible || C("bDeactivate").Visible || C("bShow_Devices").Visible);

				// The log count is taken here so the two invalid clicks below can be shown to add
				// no entry to core.Logs.
				var logs = core.Logs.Count;
				C("tbEmail").Text = "";
				C("tbLicense").Text = "KEY";
				((Button)C("bInstall")).PerformClick();
				C("tbEmail").Text = "user.example.com";
				((Button)C("bInstall")).PerformClick();
				Assert.Equal(logs, core.Logs.Count);
				// There is one dialog per invalid click: first for the empty email, then for the
				// email with no '@'.
				Assert.Equal(2, d.Seen.Count);
				Assert.Contains("Please enter both email and license key", d.Seen[0]);
				Assert.Contains("Email address is not correct", d.Seen[1]);

				// Both filled: the licence server refuses and the failure dialog offers Show Details.
				C("tbEmail").Text = "user@example.com";
				((Button)C("bInstall")).PerformClick();
				// Only the newest dialog is checked, because the earlier two are still in Seen.
				Assert.Contains("Show Details", d.Seen.Last());
				Assert.False(core.Licensed);
			}
		}
	}
}
