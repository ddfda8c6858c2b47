/*
 * A Windows Forms dialog for installing, deleting, activating and releasing a license. After
 * construction, SetLicenseCore must be called: it stores the LicenseCore, records this form in the
 * static mainForm, and shows or hides the buttons to match the core's state. Install and delete go
 * through mCore (InstallLicense, Load, UninstallLicense). Activate, release and the device portal
 * go through static UnifiedLicense calls, whose JSON results carry "valid" and "error" fields. The
 * static popups build their dialogs in code, and PopupLicenseResultMessage reads mainForm's core
 * logs, so it needs SetLicenseCore to have run first.
 */
using Newtonsoft.Json.Linq;
using Melraria;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace License
{
    public partial class LicenseForm : Form
    {
        /// <summary>
        /// Set by SetLicenseCore so the static PopupLicenseResultMessage can reach the core's Logs;
        /// it holds whichever form was given a core last, and stays null until then.
        /// </summary>
        static LicenseForm mainForm;

        private LicenseCore mCore;

        public LicenseForm()
        {
            this.InitializeComponent();
            // Replaces the designer's fixed title with the configured Software_Name, for example
            // "XTract3D Licensing" with the default setting.
            Text = string.Format("{0} Licensing", Properties.Settings.Default.Software_Name);
        }

        /// <summary>
        /// Loads the core's status text, email and key into the controls, then toggles buttons. In
        /// the designer, Activate and Release share one position and so do Install and Delete
        /// License, so these toggles keep at most one button of each pair visible.
        /// </summary>
        public void SetLicenseCore(LicenseCore aCore)
        {
            mainForm = this;
            mCore = aCore;
            lStatus.Text = mCore.LicenseInfo;
            tbEmail.Text = mCore.mLicense.mEmail;
            tbLicense.Text = mCore.mLicense.mLicenseKey;

            //Set visiblity of buttons
            bShow_Devices.Enabled = false;
            bShow_Devices.Visible = false;
            // A licensed machine locks the input fields and hides Install. A non-network licensed
            // machine also hides both Activate and Release, leaving only Delete License and Close.
            if (aCore.Licensed)
            {
                bShow_Devices.Enabled = aCore.IsNetwork;
                bShow_Devices.Visible = aCore.IsNetwork;

                tbEmail.Enabled = false;
                tbLicense.Enabled = false;

                bInstall.Enabled = false;
                bInstall.Visible = false;

                bActivate.Enabled = false;
                bActivate.Visible = false;
                bDeactivate.Enabled = false;
                bDeactivate.Visible = false;

                // For network licenses exactly one of Release or Activate is shown, chosen by
                // whether this device is currently active.
                if (aCore.IsNetwork)
                {
                    if(aCore.mLicense.mIsActive)
                    { 
                        bDeactivate.Enabled = true;
                        bDeactivate.Visible = true;
                    }
                    else
                    {
                        bActivate.Enabled = true;
                        bActivate.Visible = true;
                    }
                }
                
            }
            else
            {
                // An unlicensed machine keeps Install and hides Delete License, Activate and
                // Release; Show Devices was already hidden above.
                bUninstall.Enabled = false;
                bUninstall.Visible = false;

                bActivate.Enabled = false;
                bActivate.Visible = false;
                bDeactivate.Enabled = false;
                bDeactivate.Visible = false;
            }
        }

        private void Activate_Click(object sender, EventArgs e)
        {
            // Registers this device with the licensing service. On success the dialog closes;
            // otherwise the returned error text decides the next step.
            JObject result = UnifiedLicense.RegisterDevice();

            string error = (string)result["error"];
            if ((bool)result["valid"])
            {
                MessageBox.Show("Device has been activated");
                Close();
            }
            else
            {
                // Hitting the concurrent-use limit offers the device portal, so the user can free
                // a seat, instead of just showing the raw error text.
                if (error.Equals(LicenseResultMessage.ExceedConcurrentUseLimit))
                {
                    PopupToRegisteredDevices();
                }
                else
                {
                    MessageBox.Show(error);
                }
            }
        }

        private void Deactivate_Click(object sender, EventArgs e)
        {
            // Releases this device's seat. On success it confirms and closes; on failure it shows
            // the returned error text and leaves the form open.
            JObject result = UnifiedLicense.ReleaseDevice();
            if ((bool)result["valid"])
            {
                MessageBox.Show("Device has been deactivated", Properties.Settings.Default.Software_Name);
                Close();
            }
            else
            {
                MessageBox.Show((string)result["error"]);
            }
        }

        private void Show_Devices_Click(object sender, EventArgs e)
        {
            UnifiedLicense.GoToDevicePortal();
        }

        private void Install_Click(object sender, EventArgs e)
        {
            // Pasted keys often carry spaces or line breaks, so both fields are trimmed of these
            // four characters before InstallLicense.
            char[] charsToTrim = { ' ', '\n', '\t', '\r' };
            // These checks run on the untrimmed text, so input made only of spaces passes them and
            // reaches InstallLicense as an empty string after trimming.
            if(tbEmail.Text.Length == 0 || tbLicense.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please enter both email and license key", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            // The only format rule is the presence of "@"; for example "a@" is accepted.
            if(tbEmail.Text.Contains("@") == false)
            {
                System.Windows.Forms.MessageBox.Show("Email address is not correct", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            bool proceed = true;
            
            // Asks before overwriting when a license is active. Floating types ask even when
            // Licensed is false.
            if(mCore.Licensed || mCore.LType == LicenseType.Permanent_Floating || mCore.LType == LicenseType.Time_Floating)
            {
                var confirmResult = System.Windows.Forms.MessageBox.Show("This will overwrite the current license. Are you sure to continue?", "License", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);

                if (confirmResult == System.Windows.Forms.DialogResult.Yes)
                {
                    proceed = true;
                }
                else
                {
                    proceed = false;
                }
            }

            if (proceed)
            {
                //Start License Installation Here
                LicenseResult result = mCore.InstallLicense(tbEmail.Text.Trim(charsToTrim), tbLicense.Text.Trim(charsToTrim));
                if (result ==  LicenseResult.Success)
                {
                    System.Windows.Forms.MessageBox.Show("License installed", Properties.Settings.Default.Software_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                    // Reloads the core so it reflects the newly installed license before the form
                    // closes.
                    mCore.Load();
                    this.Close();
                }
                else if(result == LicenseResult.LicenseConcurrentUseLimitExceeded)
                {
                    tbEmail.Enabled = false;
                    tbLicense.Enabled = false;
                    bInstall.Enabled = false;
                    bInstall.Visible = false;

                    bUninstall.Enabled = true;
                    bUninstall.Visible = true;

                    if (mCore.IsNetwork)
                    {
                        bShow_Devices.Enabled = true;
                        bShow_Devices.Visible = true;

                        bActivate.Enabled = true;
                        bActivate.Visible = true;
                    }

                    PopupToRegisteredDevices();
                }
                else
                {
                    // Any other non-success result, LicenseNotExist included, goes to the shared
                    // error dialog, which itself shows nothing for LicenseNotExist.
                    PopupLicenseResultMessage(result);
                }
            }
        }


        /// <summary>
        /// Deleting takes two confirmations: a Yes/No box whose default button is No, then a dialog
        /// that requires typing DELETE exactly.
        /// </summary>
        private void Uninstall_Click(object sender, EventArgs e)
        {

            var confirm_uninstall_dialogResult = System.Windows.Forms.MessageBox.Show("You won't be able to reclaim this install count. \n\n" +
                "\nYou should only delete the license under one of the circumstances below:" +
                "\n\n"+" \u2022"+" You get a new computer and won't be using the old one permanently"+
                "\n\n"+" \u2022"+" You obtained a new license code because the old one is no longer valid" +
                "\n\n\nAre you sure you wish to proceed?", "Delete License from machine", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            
            if (confirm_uninstall_dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                Label label = new Label()
                {
                    Text = "Warning: You won’t be able to reclaim this install count. "+
"\n\n\nYou should only delete the license under one of the circumstances below:"+
"\n\n"+" \u2022"+" You get a new computer and won’t be using the old one permanently"+
"\n\n"+" \u2022"+" You obtained a new license code because the old one is no longer valid"+ "\n\n\n",
                    Location = new Point(10, 10),
                    Size = new Size(400, 120)
                };

                // Controls are chained off each other's bounds: label.Bottom is 10 + 120 = 130, so
                // this prompt sits at y 140 and ends at 153, and the input box below it starts at
                // y 158.
                Label alertConfirm = new Label()
                {
                    Text = "Type \"DELETE\" to proceed.",
                    Location = new Point(110, label.Bottom + 10),
                    Size = new Size(150, 13),
                    ForeColor = Color.FromName("Red")
                };

                TextBox deleteInput = new TextBox()
                {
                    Location = new Point(alertConfirm.Left+20, alertConfirm.Bottom + 5),
                };
                Button confirmDeleteButton = new Button()
                {
                    Text = "OK",
                    Location = new Point(alertConfirm.Left - 10, deleteInput.Bottom + 15)
                };

                Button cancelCloseButton = new Button()
                {
                    Text = "Cancel",
                    Location = new Point(confirmDeleteButton.Right + 10, confirmDeleteButton.Top)
                };

                // Enter triggers OK (the typed-text check) and Escape triggers Cancel.
                Form confirmForm = new Form()
                {
                    Text = "Delete Xtract3D license",
                    FormBorderStyle = FormBorderStyle.FixedDialog,
                    MaximizeBox = false,
                    MinimizeBox = false,
                    AcceptButton = confirmDeleteButton,
                    CancelButton = cancelCloseButton,
                    StartPosition = FormStartPosition.CenterScreen,
                    Width = 400,
                    Height = 280
                };

                confirmDeleteButton.Click += (bSender, bE) =>
                {
                    // The comparison is exact and case-sensitive, so "delete" or "DELETE " is
                    // rejected with a reminder, and the dialog stays open for another try.
                    if (deleteInput.Text == "DELETE")
                    {
                           // This code will get executed after the OK button has been clicked by the user
                           mCore.UninstallLicense();
                        System.Windows.Forms.MessageBox.Show("Deleted License", Properties.Settings.Default.Software_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                        // Here this is the LicenseForm, so the main licensing form is closed after
                        // deletion, not only confirmForm.
                        this.Close();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Type \"DELETE\" to confirm.", Properties.Settings.Default.Software_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                    }
                };

                cancelCloseButton.Click += (bSender, bE) =>
                {
                    confirmForm.Close();
                };
                confirmForm.Controls.Add(label);
                confirmForm.Controls.Add(alertConfirm);
                confirmForm.Controls.Add(deleteInput);
                confirmForm.Controls.Add(confirmDeleteButton);
                confirmForm.Controls.Add(cancelCloseButton);
                // Modal: Uninstall_Click does not return until this dialog is closed.
                confirmForm.ShowDialog();
            }
        }
        
        private void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Maps a result to a message and shows it in an error dialog with an expandable details
        /// pane. Success and LicenseNotExist return without showing anything.
        /// </summary>
        public static void PopupLicenseResultMessage(LicenseResult result)
        {
            string message = "";
            switch (result)
            {
                case LicenseResult.Success:
                    return;
                case LicenseResult.InvalidLicense:
                    message = "Invalid License information. Check that your email and license key is correct";
                    break;
                case LicenseResult.ExpiredLicense:
                    message = "License is expired";
                    break;
                case LicenseResult.DecryptionFailed:
                    message = "Key is corrupted";
                    break;
                case LicenseResult.NoInternetConnection:
                    message = "Licensing server connection failed. Check your internet";
                    break;
                case LicenseResult.MultiAttemptsToEval:
                    message = "Demo licenses can only be activated once";
                    break;
                case LicenseResult.LicenseNotExist:
                    return;
                case LicenseResult.LicenseFailedByException:
                    message = "Licensing halted by exceptional problem";
                    break;
                case LicenseResult.LicenseFailedFromServer:
                    message = "Server cannot activate this license. Contact Support";
                    break;
                case LicenseResult.SavingKeyFailed:
                    message = "Registering License failed due to system problem. Try again";
                    break;
                case LicenseResult.LicenseTimeout:
                    message = "Licensing timed out";
                    break;
                case LicenseResult.LicenseCancel:
                    message = "Licensing Cancelled";
                    break;
                case LicenseResult.LicenseAppFailed:
                    message = "License app failed to activate your license";
                    break;
                case LicenseResult.LicenseActivationLimitExceeded:
                    message = "License exceeded activation limit";
                    break;
                case LicenseResult.LicenseConcurrentUseLimitExceeded:
                    message = "License exceeded maximum concurrent users";
                    break;
                case LicenseResult.MismatchedComputerId:
                    message = "Invalid device ID";
                    break;
                case LicenseResult.InvalidDeviceToken:
                    message = "Invalid license token";
                    break;
                // Every LicenseResult member has its own case, so this branch is reached only by
                // values cast from numbers outside the enum.
                default:
                    message = "Licensing program is corrupted. Reinstall and try again.";
                    break;
            }

            // Layout chain: this label ends at y 80, the details button spans y 95 to 125, and the
            // hidden details box starts at y 135.
            Label label = new Label(){
                    Text = String.Format("{0} failed to License.\n\nMessage: ", Properties.Settings.Default.Software_Name) + message,
                    Location = new Point(50, 10),
                    Size = new Size(300, 70)};

            Button details_button = new Button(){
                Text = "Show Details",
                Location = new Point(10, label.Bottom + 15),
                Size = new Size(100, 30)};

            Button cancelCloseButton = new Button(){
                Text = "Close",
                Location = new Point(310, details_button.Top),
                Size = new Size(60, 30)};

            TextBox details = new TextBox(){
                    Location = new Point(details_button.Left, details_button.Bottom + 10),
                    Multiline = true,
                    Name = "details",
                    ReadOnly = true,
                    ScrollBars = System.Windows.Forms.ScrollBars.Vertical,
                    Size = new Size(360, 100),
                    TabIndex = 3,
                    TabStop = false,
                    Visible = false};

            // Enter toggles the details pane rather than closing; Escape closes.
            Form errorForm = new Form()
            {
                Text = string.Format("{0} License", Properties.Settings.Default.Software_Name),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                AcceptButton = details_button,
                CancelButton = cancelCloseButton,
                StartPosition = FormStartPosition.CenterScreen,
                Width = 400,
                Height = 180
            };

            PictureBox icon = new PictureBox()
            {
                Image = SystemIcons.Error.ToBitmap(),
                Location = new Point(10, 10)
            };

            //Event handler for detail button.
            details_button.Click += (bSender, bE) =>
            {
                // The toggle grows or shrinks the form by the box height plus an 8 pixel margin:
                // 100 + 8 = 108, so the form goes from 180 to 288 and back. The visibility flip
                // comes after the resize.
                int height = details.Height + 8;
                if (details.Visible)
                {
                    details_button.Text = "Show Details";
                    errorForm.Height -= height;
             }
                else
                {
                    details_button.Text = "Hide Details";
                    errorForm.Height += height;
                }
                details.Visible = !details.Visible;
                
            };

            //Event handler for close button.
            cancelCloseButton.Click += (bSender, bE) =>
            {
                errorForm.Close();
            };
            
            errorForm.Controls.Add(label);
            errorForm.Controls.Add(icon);
            errorForm.Controls.Add(details_button);
            errorForm.Controls.Add(cancelCloseButton);
            errorForm.Controls.Add(details);
            // The details text is a fixed literal line, then each core log entry on its own line,
            // then the message. This dereferences mainForm, so SetLicenseCore must have been
            // called beforehand.
            details.Text = "1.3.3.1" + Environment.NewLine
            + string.Join(Environment.NewLine, mainForm.mCore.Logs.ToArray()) + Environment.NewLine + message;
            errorForm.ShowDialog();
        }

        //Popup a confirmation dialog to redirect user to portal.
        public static void PopupToRegisteredDevices()
        {

            // Yes opens the device portal; No simply returns. Both Activate_Click and
            // Install_Click use this prompt for the concurrent-use limit.
            var confirmResult = System.Windows.Forms.MessageBox.Show(LicenseResultMessage.ExceedConcurrentUseLimit + ".\n\nView registered devices?", string.Format("{0} failed to License.", Properties.Settings.Default.Software_Name), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);

            if (confirmResult == System.Windows.Forms.DialogResult.Yes)
            {
                UnifiedLicense.GoToDevicePortal();
            }
        }
    }
}
