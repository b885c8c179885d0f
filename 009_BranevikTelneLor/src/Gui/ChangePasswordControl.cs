/*
 * A wizard page that changes the account password: it collects a username, the old password and
 * the new password twice, checks them locally, then sends SHA1 hashes of the old and new passwords
 * to the service at the configured ServiceUrl while a busy indicator runs. GetNext drives the
 * whole flow. CheckInput flags each bad field and the page stays put; otherwise a PasswordChanger
 * runs through the threaded retriever built by GetThreadedChangePassword. Only a successful
 * service result stores the new hash in the shared settings and moves on to LoginControl. Both
 * navigation methods report progress through owner.StatusBarText and rethrow any exception after
 * setting an error text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Gui;
using Branevik.Util;

namespace Branevik.TelneLor.Gui
{
    /// <summary>
    /// Returning null from GetNext or GetPrevious keeps the wizard on this page; returning another
    /// element moves to it.
    /// </summary>
    public class ChangePasswordControl : AbstractWizardElement
    {
        #region Properties

        /// <summary>
        /// These are constant flags for the wizard base class. This page answers true only for
        /// SupportsChangeLogin and ShowOnlyOnce.
        /// </summary>
        public override bool SupportsNewLookup { get { return false; } }
        public override bool SupportsChangeLogin { get { return true; } }
        public override bool SupportsLookupsRemaining { get { return false; } }
        public override bool SupportsChangePassword { get { return false; } }
        public override bool SupportsChangePasswordRecovery { get { return false; } }
        public override bool ShowOnlyOnce { get { return true; } }

        #endregion

        #region Focus

        public override void InitFocus()
        {
            // This matches the tab order, since usernameTextBox has TabIndex 0.
            owner.ActiveControl = usernameTextBox;
        }

        #endregion

        #region Navigation Methods

        public override AbstractWizardElement GetPrevious()
        {
            // The status text is set before LoginControl is built. If construction throws, the
            // catch replaces it with an error text and the bare throw rethrows with the original
            // stack trace.
            try
            {
                owner.StatusBarText = "Ready.";
                return new LoginControl(null, owner);
            }
            catch (Exception)
            {
                owner.StatusBarText = "Error creating login panel.";
                throw;
            }
        }

        /// <summary>
        /// All four fields are checked without stopping at the first failure, so every bad field
        /// shows its icon at once. Clear first removes the icons left from the previous attempt.
        /// Example: new "short" and retype "short" gives an error on the new field only, and the
        /// method returns false.
        /// </summary>
        private bool CheckInput(string usernameInput, string oldPasswordInput, string newPasswordInput, string retypeNewPasswordInput)
        {
            bool inputIsValid = true;
            errorShower.Clear();

            // GetNext passes the username already trimmed, so a username of only spaces counts as
            // empty here. The passwords are not trimmed.
            if (usernameInput.Length == 0)
            {
                errorShower.SetIconPadding(usernameTextBox, 5);
                errorShower.SetError(usernameTextBox, "Please enter your user name.");
                inputIsValid = false;
            }

            if (oldPasswordInput.Length == 0)
            {
                errorShower.SetIconPadding(oldPasswordTextBox, 5);
                errorShower.SetError(oldPasswordTextBox, "Please enter your old account password.");
                inputIsValid = false;
            }

            // The else-if chain gives at most one message per field, checked in this order: empty,
            // shorter than eight, equal to old. Example: old "abc" and new "abc" shows the length
            // message, not the "same" one. With MaxLength 50 on the box, accepted lengths run from
            // 8 to 50.
            if (newPasswordInput.Length == 0)
            {
                errorShower.SetIconPadding(newPasswordTextBox, 5);
                errorShower.SetError(newPasswordTextBox, "Please enter your new account password.");
                inputIsValid = false;
            }
            else if (newPasswordInput.Length < 8)
            {
                string errorMessage = String.Format("Account password must be at least eight{0}characters in length.", Environment.NewLine);
                errorShower.SetIconPadding(newPasswordTextBox, 5);
                errorShower.SetError(newPasswordTextBox, errorMessage);
                inputIsValid = false;
            }
            else if (newPasswordInput.Equals(oldPasswordInput))
            {
                errorShower.SetIconPadding(newPasswordTextBox, 5);
                errorShower.SetError(newPasswordTextBox, "The old and new passwords are the same.");
                inputIsValid = false;
            }

            if (retypeNewPasswordInput.Length == 0)
            {
                errorShower.SetIconPadding(retypePasswordTextBox, 5);
                errorShower.SetError(retypePasswordTextBox, "Please retype your new account password.");
                inputIsValid = false;
            }
            else if (retypeNewPasswordInput.Equals(newPasswordInput) == false)
            {
                errorShower.SetIconPadding(retypePasswordTextBox, 5);
                errorShower.SetError(retypePasswordTextBox, "New password and retyped password do not match.");
                inputIsValid = false;
            }

            return inputIsValid;
        }

        /// <summary>
        /// Null on failed validation, a failed or cancelled call, or a bad service result. A
        /// LoginControl only after the change succeeds.
        /// </summary>
        public override AbstractWizardElement GetNext()
        {
            try
            {
                // Only the username is trimmed; the password text is used exactly as typed.
                string username = usernameTextBox.Text.Trim();
                string oldPassword = oldPasswordTextBox.Text;
                string newPassword = newPasswordTextBox.Text;
                string retypeNewPassword = retypePasswordTextBox.Text;

                if (CheckInput(username, oldPassword, newPassword, retypeNewPassword) == false)
                {
                    return null;
                }
                else
                {
                    owner.StatusBarText = "Updating password.  Please wait.";

                    // Only these hashes, not the typed text, are handed to FisProxyClient. The old
                    // hash serves as the credential in FisProxyClientConfig, and the new hash is
                    // the value to set.
                    string hashedOldPassword = StringUtility.SHA1HashString(oldPassword);
                    string hashedNewPassword = StringUtility.SHA1HashString(newPassword);

                    TelneLorConfig config = owner.TelneLorSettings;
                    FisProxyClient.FisProxyClientConfig fpcc = new FisProxyClient.FisProxyClientConfig(username, hashedOldPassword, config.ServiceUrl);
                    FisProxyClient.PasswordChanger pc = new FisProxyClient.PasswordChanger(fpcc, hashedNewPassword);

                    // The using block disposes the busy indicator on every exit path, including
                    // the return inside it and any exception.
                    using (BusyControl bc = new BusyControl(owner.ProgressControl, owner.ProgressDescriptionControl))
                    {
                        BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult> btr = GetThreadedChangePassword(bc, pc);
                        btr.Exec();

                        // The two strings are the cancellation and error texts given to the
                        // inherited helper. A false result skips to the final return null.
                        if (CheckThreadedRetrieverHelper(btr, "Password change cancelled.", "Error changing password."))
                        {
                            FisProxyClient.FisService.GeneralResult gr = btr.Result;
                            if (CheckGeneralResultHelper(gr) == true)
                            {
                                // The shared settings receive the hash, not the typed password.
                                // TelneLorConfig.WriteData later decides whether it is saved to
                                // disk.
                                owner.TelneLorSettings.Password = hashedNewPassword;
                                owner.StatusBarText = "Password change succeeded.  Ready.";

                                return new LoginControl(null, owner);
                            }
                        }

                        // if the password was not changed for any reason, stay on the same control
                        return null;
                    }
                }
            }
            catch (Exception)
            {
                owner.StatusBarText = "Error changing password.";
                throw;
            }
        }

        /// <summary>
        /// Wraps PasswordChanger.ChangePassword as a parameterless delegate, so the retriever can
        /// invoke it with owner and the busy indicator.
        /// </summary>
        private BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult> GetThreadedChangePassword(BusyControl busyIndicator, FisProxyClient.PasswordChanger input)
        {
            ArglessGenericMethod<FisProxyClient.FisService.GeneralResult> agm = new ArglessGenericMethod<FisProxyClient.FisService.GeneralResult>(input.ChangePassword);
            return new BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult>(owner, busyIndicator, agm);
        }

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// The base receives null as its first argument. The username box is pre-filled from the
        /// saved UserId, so users usually type only the passwords.
        /// </summary>
        public ChangePasswordControl(ParentWizardForm owner)
            : base(null, owner)
        {
            InitializeComponent();

            Title = "Change Password";
            Description = "Please enter your new password information in the fields above and then click Submit.";

            usernameTextBox.Text = this.owner.TelneLorSettings.UserId;
        }

        /// <summary>
        /// Builds the controls only, with a null owner and no title or pre-filled user. Members
        /// that use owner cannot work on such an instance.
        /// </summary>
        private ChangePasswordControl() : base(null, null)
        {
            InitializeComponent();
        }

        #endregion

        #region Auto-generated Designer Code

        private IContainer components;

        /// <summary>
        /// Disposes the designer container first, then lets the base class release the controls.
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
        /// The labels are locals that exist only inside Controls. errorShower comes from the base
        /// class, so it is bracketed by BeginInit and EndInit but not created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.retypePasswordTextBox = new System.Windows.Forms.TextBox();
            this.newPasswordTextBox = new System.Windows.Forms.TextBox();
            this.oldPasswordTextBox = new System.Windows.Forms.TextBox();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label retypePasswordLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label newPasswordLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label oldPasswordLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label usernameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
            this.SuspendLayout();
            // 
            // retypePasswordLabel
            // 
            retypePasswordLabel.Location = new System.Drawing.Point(8, 94);
            retypePasswordLabel.Name = "retypePasswordLabel";
            retypePasswordLabel.Size = new System.Drawing.Size(82, 16);
            retypePasswordLabel.TabIndex = 19;
            retypePasswordLabel.Text = "Retype New";
            retypePasswordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // newPasswordLabel
            // 
            newPasswordLabel.Location = new System.Drawing.Point(8, 68);
            newPasswordLabel.Name = "newPasswordLabel";
            newPasswordLabel.Size = new System.Drawing.Size(82, 16);
            newPasswordLabel.TabIndex = 17;
            newPasswordLabel.Text = "New Password";
            newPasswordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // oldPasswordLabel
            // 
            oldPasswordLabel.Location = new System.Drawing.Point(8, 42);
            oldPasswordLabel.Name = "oldPasswordLabel";
            oldPasswordLabel.Size = new System.Drawing.Size(82, 16);
            oldPasswordLabel.TabIndex = 15;
            oldPasswordLabel.Text = "Old Password";
            oldPasswordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // usernameLabel
            // 
            usernameLabel.Location = new System.Drawing.Point(8, 16);
            usernameLabel.Name = "usernameLabel";
            usernameLabel.Size = new System.Drawing.Size(82, 16);
            usernameLabel.TabIndex = 14;
            usernameLabel.Text = "Username";
            usernameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // retypePasswordTextBox
            // 
            this.retypePasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.retypePasswordTextBox.Location = new System.Drawing.Point(96, 94);
            this.retypePasswordTextBox.MaxLength = 50;
            this.retypePasswordTextBox.Name = "retypePasswordTextBox";
            this.retypePasswordTextBox.Size = new System.Drawing.Size(185, 20);
            this.retypePasswordTextBox.TabIndex = 3;
            this.retypePasswordTextBox.UseSystemPasswordChar = true;
            // 
            // newPasswordTextBox
            // 
            this.newPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newPasswordTextBox.Location = new System.Drawing.Point(96, 68);
            this.newPasswordTextBox.MaxLength = 50;
            this.newPasswordTextBox.Name = "newPasswordTextBox";
            this.newPasswordTextBox.Size = new System.Drawing.Size(185, 20);
            this.newPasswordTextBox.TabIndex = 2;
            this.newPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // oldPasswordTextBox
            // 
            this.oldPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oldPasswordTextBox.Location = new System.Drawing.Point(96, 42);
            this.oldPasswordTextBox.MaxLength = 50;
            this.oldPasswordTextBox.Name = "oldPasswordTextBox";
            this.oldPasswordTextBox.Size = new System.Drawing.Size(185, 20);
            this.oldPasswordTextBox.TabIndex = 1;
            this.oldPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usernameTextBox.Location = new System.Drawing.Point(96, 16);
            this.usernameTextBox.MaxLength = 20;
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new System.Drawing.Size(185, 20);
            this.usernameTextBox.TabIndex = 0;
            // 
            // ChangePasswordControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(retypePasswordLabel);
            this.Controls.Add(this.retypePasswordTextBox);
            this.Controls.Add(newPasswordLabel);
            this.Controls.Add(this.newPasswordTextBox);
            this.Controls.Add(oldPasswordLabel);
            this.Controls.Add(usernameLabel);
            this.Controls.Add(this.oldPasswordTextBox);
            this.Controls.Add(this.usernameTextBox);
            this.Name = "ChangePasswordControl";
            this.Size = new System.Drawing.Size(310, 124);
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Fields read by CheckInput and GetNext. MaxLength caps the username at 20 characters and
        /// each password at 50.
        /// </summary>
        private TextBox retypePasswordTextBox;
        private TextBox newPasswordTextBox;
        private TextBox oldPasswordTextBox;
        private TextBox usernameTextBox;

        #endregion
    }
}
