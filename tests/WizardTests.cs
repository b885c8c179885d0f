using System;
using System.IO;
using System.Windows.Forms;
using Branevik.TelneLor;
using Branevik.TelneLor.Gui;
using Xunit;

namespace Branevik.Tests
{
    /// <summary>
    /// Shares the "TRA" collection, so it never runs in parallel with the other classes that use
    /// TraStandIn.
    /// </summary>
    [Collection("TRA")]
    public class WizardTests : IDisposable
    {
        private readonly WizardHost host = new WizardHost();

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void SignInChecksFieldsThenTheService()
        {
            Assert.IsType<LoginControl>(host.Form.CurrentWizardControl);
            // An empty password keeps the wizard on Login without any dialog, so the field check
            // stops before the service is called.
            host.SignIn("appraiser", "");
            Assert.IsType<LoginControl>(host.Form.CurrentWizardControl);
            Assert.Empty(host.Dialogs);

            host.SignIn("appraiser", "wrong");
            Assert.IsType<LoginControl>(host.Form.CurrentWizardControl);
            // A wrong password is refused by the service, and its message is the first recorded
            // dialog.
            Assert.Contains("Invalid user name or password.", host.Dialogs[0]);

            host.SignIn("appraiser", "appraise1");
            Assert.IsType<AddressControl>(host.Form.CurrentWizardControl);
            // The lookups count and expiry date come from the service's answer to this account and
            // are exposed on the form after sign-in.
            Assert.Equal(25, host.Form.LookupsRemainingCount);
            Assert.Equal(new DateTime(2030, 12, 31), host.Form.ExpirationDate);
        }

        [Fact]
        public void ForgottenPasswordIsResetWithTheSecretAnswer()
        {
            host.Find<TextBox>("usernameTextBox").Text = "appraiser";
            host.Find<Button>("resetPasswordButton").PerformClick();
            Assert.IsType<ResetPasswordControl>(host.Form.CurrentWizardControl);
            Assert.Equal("First street you lived on?", host.Find<TextBox>("secretQuestionTextBox").Text);

            // Abort leaves the step without a reset.
            Button abort = (Button)host.Form.Controls.Find("previousButton", true)[0];
            Assert.True(abort.Enabled);
            abort.PerformClick();
            Assert.IsType<LoginControl>(host.Form.CurrentWizardControl);
            Assert.Equal("Ready.", host.Form.StatusBarText);
            // Back on Login the Abort button is disabled again.
            Assert.False(abort.Enabled);

            host.Find<TextBox>("usernameTextBox").Text = "appraiser";
            host.Find<Button>("resetPasswordButton").PerformClick();
            host.Find<TextBox>("secretAnswerTextBox").Text = "elm";
            // With the right secret answer the wizard returns to Login, and the service leaves a
            // file named after the user in its outbox.
            host.Form.NextClick();
            Assert.IsType<LoginControl>(host.Form.CurrentWizardControl);
            Assert.True(File.Exists(Path.Combine(host.Fis.DataDir, "outbox", "appraiser.txt")));
        }

        [Fact]
        public void ChangedPasswordAndRecoveryReachTheAccount()
        {
            host.SignIn("appraiser", "appraise1");
            // Menu texts include their & mnemonics because ClickMenu compares text as-is.
            host.ClickMenu("Change &Password");
            Assert.IsType<ChangePasswordControl>(host.Form.CurrentWizardControl);
            host.Find<TextBox>("usernameTextBox").Text = "appraiser";
            host.Find<TextBox>("oldPasswordTextBox").Text = "appraise1";
            host.Find<TextBox>("newPasswordTextBox").Text = "newpass22";
            host.Find<TextBox>("retypePasswordTextBox").Text = "newpass22";
            host.Form.NextClick();
            // A changed password returns to Login, so the next step signs in with the new
            // password.
            Assert.IsType<LoginControl>(host.Form.CurrentWizardControl);

            host.SignIn("appraiser", "newpass22");
            Assert.IsType<AddressControl>(host.Form.CurrentWizardControl);

            host.ClickMenu("&Change Password Recovery");
            Assert.IsType<ChangeSecretControl>(host.Form.CurrentWizardControl);
            host.Find<ComboBox>("secretQuestionComboBox").Text = "Name of your first pet?";
            host.Find<TextBox>("secretAnswerTextBox").Text = "Rex";
            host.Find<TextBox>("emailTextBox").Text = "me@localhost";
            host.Form.NextClick();
            // The new recovery question is checked in the account store that the FisStandIn keeps
            // under DataDir.
            Assert.Contains("<SecretQuestion>Name of your first pet?</SecretQuestion>",
                File.ReadAllText(Path.Combine(host.Fis.DataDir, "accounts.xml")));
        }

        [Fact]
        public void AboutShowsTheVendor()
        {
            host.ClickMenu("&About");
            // The About text is expected to carry the vendor phone number from the copied
            // VendorConfig.xml.
            Assert.Contains("(555) 555-0101", host.Dialogs[0]);
        }

        [Fact]
        public void SignInSavedOnExitOutlivesARestart()
        {
            string url = host.Fis.Url + "Service.asmx";
            // The first run signs in with Save password ticked and exits through the menu; its
            // result is not checked.
            ProgramRun.Start(url, "appraise1", true);
            // The saved password signs in by itself; unticked, it is not kept.
            Assert.Equal("appraiser|True|AddressControl", ProgramRun.Start(url, null, false));
            // The second run left Save password unticked, so the third run finds no password,
            // stays on Login and needs a sign-in again.
            Assert.Equal("appraiser|False|LoginControl", ProgramRun.Start(url, null, false));
        }
    }
}
