/*
 * A wizard page that collects a secret question, secret answer and email address, or lets the user
 * turn password recovery off. On Next, GetNext trims and validates the fields unless the disable
 * box is checked. It then sends the values, with the user id, password and service URL from the
 * owner's settings, through a SecretChanger run by a BusyControlThreadedRetriever. It returns the
 * next page only when the call succeeds and its result passes the base helpers; every failure path
 * yields null. The disable checkbox greys out the three inputs, and in that case empty strings are
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Branevik.FisProxyClient;
using Branevik.Gui;

namespace Branevik.TelneLor.Gui 
{
    // Get the password recovery data (secret question, secret answer and
    // email address) and submit it, or disable password recovery for the
    // account.

    public class ChangeSecretControl : AbstractWizardElement 
    {
        private System.ComponentModel.IContainer components = null;

        private TextBox secretAnswerTextBox;
        private TextBox emailTextBox;
        private ComboBox secretQuestionComboBox;
        private CheckBox disableSecretCheckBox;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null ) components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. The three labels are locals because nothing else refers to them, and
        /// the inherited errorShower is bracketed by BeginInit and EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label secretQuestionLabel;
            System.Windows.Forms.Label secretAnswerLabel;
            System.Windows.Forms.Label emailLabel;
            
            this.secretAnswerTextBox = new System.Windows.Forms.TextBox();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.secretQuestionComboBox = new System.Windows.Forms.ComboBox();
            this.disableSecretCheckBox = new System.Windows.Forms.CheckBox();
            secretQuestionLabel = new System.Windows.Forms.Label();
            secretAnswerLabel = new System.Windows.Forms.Label();
            emailLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
            this.SuspendLayout();
            // 
            // secretQuestionLabel
            // 
            secretQuestionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            secretQuestionLabel.Location = new System.Drawing.Point(15, 15);
            secretQuestionLabel.Name = "secretQuestionLabel";
            secretQuestionLabel.Size = new System.Drawing.Size(283, 16);
            secretQuestionLabel.TabIndex = 16;
            secretQuestionLabel.Text = "Secret Question";
            secretQuestionLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // secretAnswerLabel
            // 
            secretAnswerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            secretAnswerLabel.Location = new System.Drawing.Point(15, 58);
            secretAnswerLabel.Name = "secretAnswerLabel";
            secretAnswerLabel.Size = new System.Drawing.Size(267, 16);
            secretAnswerLabel.TabIndex = 18;
            secretAnswerLabel.Text = "Secret Answer";
            secretAnswerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // emailLabel
            // 
            emailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            emailLabel.Location = new System.Drawing.Point(15, 100);
            emailLabel.Name = "emailLabel";
            emailLabel.Size = new System.Drawing.Size(267, 16);
            emailLabel.TabIndex = 20;
            emailLabel.Text = "Email";
            emailLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // secretAnswerTextBox
            // 
            this.secretAnswerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.secretAnswerTextBox.Location = new System.Drawing.Point(15, 77);
            this.secretAnswerTextBox.MaxLength = 256;
            this.secretAnswerTextBox.Name = "secretAnswerTextBox";
            this.secretAnswerTextBox.Size = new System.Drawing.Size(267, 20);
            this.secretAnswerTextBox.TabIndex = 1;
            // 
            // emailTextBox
            // 
            this.emailTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.emailTextBox.Location = new System.Drawing.Point(15, 119);
            this.emailTextBox.MaxLength = 320;
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(267, 20);
            this.emailTextBox.TabIndex = 2;
            // 
            // secretQuestionComboBox
            // 
            this.secretQuestionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.secretQuestionComboBox.FormattingEnabled = true;
            this.secretQuestionComboBox.Items.AddRange(new object[] {
            "What was your favorite place to visit as a child?",
            "Which phone number do you remember from childhood?",
            "Who is your favorite actor, musician, or artist?"});
            this.secretQuestionComboBox.Location = new System.Drawing.Point(15, 34);
            this.secretQuestionComboBox.MaxLength = 256;
            this.secretQuestionComboBox.Name = "secretQuestionComboBox";
            this.secretQuestionComboBox.Size = new System.Drawing.Size(267, 21);
            this.secretQuestionComboBox.TabIndex = 0;
            // 
            // disableSecretCheckBox
            // 
            this.disableSecretCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.disableSecretCheckBox.Location = new System.Drawing.Point(15, 145);
            this.disableSecretCheckBox.Name = "disableSecretCheckBox";
            this.disableSecretCheckBox.Size = new System.Drawing.Size(283, 24);
            this.disableSecretCheckBox.TabIndex = 3;
            this.disableSecretCheckBox.Text = "Disable password recovery for this account.";
            this.disableSecretCheckBox.CheckedChanged += new System.EventHandler(this.disableSecretCheckBox_CheckedChanged);
            // 
            // ChangeSecretControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.disableSecretCheckBox);
            this.Controls.Add(this.secretQuestionComboBox);
            this.Controls.Add(emailLabel);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(secretAnswerLabel);
            this.Controls.Add(this.secretAnswerTextBox);
            this.Controls.Add(secretQuestionLabel);
            this.Name = "ChangeSecretControl";
            this.Size = new System.Drawing.Size(311, 177);
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public override bool SupportsNewLookup
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsChangeLogin
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsLookupsRemaining
        {
            get
            {
                return false;
            }
        }

        public override bool SupportsChangePassword
        {
            get
            {
                return false;
            }
        }

        public override bool SupportsChangePasswordRecovery
        {
            get
            {
                return false;
            }
        }

        public override bool ShowOnlyOnce
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// False when PreviousControl is null, as it is for a page built with no previous element.
        /// </summary>
        public override bool AllowsPrevious
        {
            get
            {
                return (PreviousControl != null);
            }
        }
    

        /// <summary>
        /// Focus starts on the question box, which also has TabIndex 0.
        /// </summary>
        public override void InitFocus()
        {
            owner.ActiveControl = secretQuestionComboBox;
        }

        /// <summary>
        /// Clears old errors, then checks all three fields without stopping at the first failure,
        /// so every bad field gets its own icon. Returns false if any check fails. For example, the
        /// question "Pet name" has 8 characters and passes, while "My pet" has 6 and fails.
        /// </summary>
        private bool CheckInput(string secretQuestion, string secretAnswer,
            string email)
        {
            bool ret = true;

            errorShower.Clear();

            // secret question: >=8
            if (secretQuestion.Length == 0)
            {
                errorShower.SetIconPadding(secretQuestionComboBox, 5);
                errorShower.SetError(secretQuestionComboBox, "Please enter a secret question.");
                ret = false;
            }
            else if (secretQuestion.Length < 8)
            {
                // Environment.NewLine splits the message over two lines in the error tip.
                string err = string.Format("The secret question must be at least eight{0}" +
                    "characters in length.", Environment.NewLine);
                errorShower.SetIconPadding(secretQuestionComboBox, 5);
                errorShower.SetError(secretQuestionComboBox, err);
                ret = false;
            }
                
            // secret answer: >0
            if (secretAnswer.Length == 0)
            {
                errorShower.SetIconPadding(secretAnswerTextBox, 5);
                errorShower.SetError(secretAnswerTextBox, "Please enter a secret answer.");
                ret = false;
            }

            // email >0, with an '@' that is neither first nor last
            if (email.Length == 0)
            {
                errorShower.SetIconPadding(emailTextBox, 5);
                errorShower.SetError(emailTextBox, "Please enter your email address.");
                ret = false;
            }
            else if (email.Length <= 3 || email.IndexOf('@') == -1 ||
                email.IndexOf('@') == 0 || email.IndexOf('@') == email.Length - 1)
            {
                // Reached when the address has three or fewer characters or its first '@' is
                // missing, first or last: "a@b" fails on length, "@abc" and "abc@" fail on
                // position, and "ab@c" passes.
                errorShower.SetIconPadding(emailTextBox, 5);
                errorShower.SetError(emailTextBox, "The email address is invalid.");
                ret = false;
            }

            return ret;
        }

        public override AbstractWizardElement GetNext()
        {
            try
            {
                TelneLorConfig cfg = owner.TelneLorSettings;
                string userId = cfg.UserId;
                string password = cfg.Password;

                string secretQuestion = string.Empty;
                string secretAnswer = string.Empty;
                string email = string.Empty;

                // When recovery is disabled, validation is skipped and the three empty strings
                // from above are sent unchanged.
                if (!disableSecretCheckBox.Checked)
                {
                    // Trim makes input that is only whitespace count as empty in CheckInput.
                    secretQuestion = secretQuestionComboBox.Text.Trim();
                    secretAnswer = secretAnswerTextBox.Text.Trim();
                    email = emailTextBox.Text.Trim();
                    
                    if (!CheckInput(secretQuestion, secretAnswer, email))
                    {
                        // Returns before any service call; errorShower already marks the bad
                        // fields.
                        return null;
                    }
                }

                owner.StatusBarText = "Updating password recovery data.  Please wait.";

                FisProxyClientConfig fpcc = new FisProxyClientConfig(userId,
                    password, cfg.ServiceUrl);

                SecretChanger sc = new SecretChanger(fpcc, email, secretQuestion,
                        secretAnswer);

                // The using block disposes the BusyControl on success, on each null return and on
                // exception.
                using (BusyControl bc = new BusyControl(owner.ProgressControl,
                    owner.ProgressDescriptionControl))
                {
                    BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult> client =
                        GetThreadedChangeSecret(bc, sc);
                    client.Exec();

                    // Both the cancel path and the error path return null with the messages given
                    // here; a failed GeneralResult check below also returns null.
                    if (!CheckThreadedRetrieverHelper(client,
                        "Recovery data update cancelled.", "Error updating recovery data."))
                    {
                        return null;
                    }

                    FisProxyClient.FisService.GeneralResult r = client.Result;

                    if (!CheckGeneralResultHelper(r))
                    {
                       return null;
                    }

                    owner.StatusBarText = "Recovery data update succeeded.  Ready.";
                    // nextElement comes from the public constructor and is null on the
                    // designer-only constructor.
                    return nextElement;
                }
            }
            catch (Exception)
            {
                // The status bar is updated, then throw rethrows the same exception with its stack
                // trace intact.
                owner.StatusBarText = "Error updating recovery data.";
                throw;
            }
        }

        private BusyControlThreadedRetriever<Branevik.FisProxyClient.FisService.GeneralResult>
            GetThreadedChangeSecret(BusyControl busyIndicator, SecretChanger input)
        {
            // Wraps input.ChangeSecret as an argument-free delegate, so the retriever can call it
            // together with the owner form and busy indicator.
            ArglessGenericMethod<FisProxyClient.FisService.GeneralResult> client =
                new ArglessGenericMethod<FisProxyClient.FisService.GeneralResult>(input.ChangeSecret);
            return new BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult>(
                owner, busyIndicator, client);
        }

        /// <summary>
        /// Disabling also clears errorShower, so icons from an earlier failed check do not stay on
        /// greyed fields. Re-enabling does not validate again.
        /// </summary>
        private void disableSecretCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool v = !disableSecretCheckBox.Checked;
            secretQuestionComboBox.Enabled = v;
            secretAnswerTextBox.Enabled = v;
            emailTextBox.Enabled = v;

            if (!v)
            {
                errorShower.Clear();
            }
        }

        /// <summary>
        /// Attaches help text to each input through InitHelpHelper. It reads the support phone
        /// number from owner.AppSettings, so it needs a non-null owner.
        /// </summary>
        private void InitHelp()
        {
            string t;

            t = string.Format("Your secret question is a question that only you{0}" +
                "would know the answer to.  In the event that your{0}" +
                "password is lost, your secret question will be used{0}" +
                "to help verify your identity before resetting your{0}" +
                "password.", Environment.NewLine);
            InitHelpHelper(secretQuestionComboBox, t);

            t = string.Format("Your secret answer is the answer to the secret{0}" +
                "question that you selected above which will help{0}" +
                "us verify your identity should you need to reset{0}" +
                "your account password.  Please note that this{0}" +
                "answer is case sensitive.", Environment.NewLine);
            InitHelpHelper(secretAnswerTextBox, t);

            t = string.Format("In the event that your account password is lost,{0}" +
                "we will email a new password to the email address{0}" +
                "that you specify here.", Environment.NewLine);
            InitHelpHelper(emailTextBox, t);

            string phone = owner.AppSettings.VendorInfo.CompanyTechPhone;
            t = string.Format("You have the option of disabling password recovery{0}" +
                "capabilities for your account for added security.{0}" +
                "Please note that if your password is then lost,{0}" +
                "you will have to contact technical support at{0}" +
                "{1} for assistance, which may be{0}" +
                "a billable call.", 
                Environment.NewLine, phone);
            InitHelpHelper(disableSecretCheckBox, t);
        }

        /// <summary>
        /// InitializeComponent must run before InitHelp, which uses the created controls and the
        /// owner passed to the base constructor.
        /// </summary>
        public ChangeSecretControl(AbstractWizardElement previous,
            AbstractWizardElement next, ParentWizardForm owner)
            : base(previous, owner)
        {
            InitializeComponent();
            this.nextElement = next;
            this.Title = "Password Recovery Information";
            this.Description = "Please enter your new password recovery information in the fields above " +
                "and then click Submit.  In the event that your password is lost, you will then be " +
                "able to have your password reset and sent to the email address that you specify.";
            InitHelp();
        }

        /// <summary>
        /// Designer-only constructor: it passes nulls to the base and builds the layout only, with
        /// no title, description, help text or next element.
        /// </summary>
        private ChangeSecretControl()
            : base((AbstractWizardElement)null, (ParentWizardForm)null)
        {
            InitializeComponent();
        }

        AbstractWizardElement nextElement;
    }
}
