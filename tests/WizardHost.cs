/*
 * Drives TelneLor's GUI for tests. WizardHost builds the wizard form and lets tests fill text
 * boxes on the current step, call NextClick and click menu items. Its timer answers every modal
 * dialog and appends the dialog's text to Dialogs, so tests check messages afterwards. ProgramRun
 * runs TelneLor.exe itself in a separate AppDomain and steers its Login step from
 * Application.Idle, returning what it saw as a "|"-separated string. Both reach the program's
 * settings through the reflective Settings property.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Branevik.TelneLor;
using Branevik.TelneLor.Gui;
using Branevik.TraOleNet;

namespace Branevik.Tests
{
    /// <summary>
    /// TelneLor's wizard as Init.RunApp builds it, over the FIS and TRA stand-ins. Its settings files
    /// go beside the test host, where the program reads them (Application.StartupPath), for as
    /// long as the host lives. Modal dialogs are answered Yes/OK by a timer, their text kept.
    /// </summary>
    public sealed class WizardHost : IDisposable
    {
        public readonly FisStandIn Fis = new FisStandIn();
        public readonly TraStandIn Tra = new TraStandIn();
        public readonly ParentWizardForm Form;
        public readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// Paths of the config files copied beside the program; Dispose deletes them.
        /// </summary>
        private readonly List<string> placed = new List<string>();
        private readonly Timer closer = new Timer();

        public WizardHost()
        {
            foreach (string file in new[] { "VendorConfig.xml", "CellIdConfig.xml" })
            {
                string target = Path.Combine(Application.StartupPath, file);
                string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
                // The fixed local base URL in each config file is replaced by this host's Fis.Url,
                // so the program's requests reach this FisStandIn.
                File.WriteAllText(target, text.Replace("http://localhost:8731/", Fis.Url));
                placed.Add(target);
            }
            // Every test starts from the default settings, as on a first start.
            Settings.Reset();
            // This is set after Reset, which would otherwise drop it, and points the sign-in
            // service at this FisStandIn.
            Settings["ServiceUrl"] = Fis.Url + "Service.asmx";

            // A WinForms timer ticks on the UI thread, and a modal dialog's own message loop keeps
            // it ticking, so AnswerDialogs runs while a dialog blocks the test. It is started
            // before the form exists so that dialogs raised during construction are answered too.
            closer.Interval = 100;
            closer.Tick += delegate { AnswerDialogs(); };
            closer.Start();

            TraConfig tra = new TraConfig();
            string report;
            // The wrapper is opened only to read the active report's path, and it is disposed
            // before the form is built.
            using (TraOleWrapper wrap = new TraOleWrapper())
                report = new TraToolkit(wrap, tra).GetActiveReport();
            Form = new ParentWizardForm(tra, new AppVariables(), report, true);
            Form.Show();
            // Lets the shown form process its pending messages before a test touches it.
            Application.DoEvents();
        }

        /// <summary>
        /// Looks up the program's generated Settings class by name and reads its static Default.
        /// Statics are per AppDomain, so ProgramRun, running in its own domain, gets that domain's
        /// instance.
        /// </summary>
        public static ApplicationSettingsBase Settings
        {
            get
            {
                Type type = typeof(ParentWizardForm).Assembly.GetType("Branevik.TelneLor.Properties.Settings");
                return (ApplicationSettingsBase)type.GetProperty("Default").GetValue(null, null);
            }
        }

        private void AnswerDialogs()
        {
            // The open forms are copied first, because clicking or closing a dialog changes
            // Application.OpenForms while it is being enumerated.
            foreach (Form open in new List<Form>(Application.OpenForms.Cast()))
            {
                if (open == Form || !open.Modal)
                    continue;
                string text = open.Text;
                // A message box draws its text itself: it is read from the form's string fields.
                foreach (System.Reflection.FieldInfo field in open.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                    if (field.FieldType == typeof(string))
                        text += "|" + field.GetValue(open);
                // The recorded text joins the title, the string fields and the text of every
                // nested control with "|". The last Yes or OK button found, compared with the &
                // mnemonic removed, is clicked; without one, the dialog is closed.
                Button answer = null;
                foreach (Control control in All(open))
                {
                    text += "|" + control.Text;
                    Button button = control as Button;
                    if (button != null && (button.Text.Replace("&", "") == "Yes" || button.Text.Replace("&", "") == "OK"))
                        answer = button;
                }
                Dialogs.Add(text);
                if (answer != null)
                    answer.PerformClick();
                else
                    open.Close();
            }
        }

        /// <summary>
        /// Yields descendants depth-first, each parent before its children.
        /// </summary>
        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches only the current step's controls, including nested ones; if nothing
            // matches, indexing [0] throws IndexOutOfRangeException.
            return (T)Form.CurrentWizardControl.Controls.Find(name, true)[0];
        }

        public void ClickMenu(string text)
        {
            ClickMenu(Form, text);
        }

        /// <summary>
        /// Only items one level under the main menu's top items are searched. Text is compared
        /// as-is, &amp; included, so callers pass "E&amp;xit". Every matching item is clicked.
        /// </summary>
        public static void ClickMenu(Form form, string text)
        {
            foreach (ToolStripMenuItem top in form.MainMenuStrip.Items)
                foreach (ToolStripItem item in top.DropDownItems)
                    if (item.Text == text)
                        item.PerformClick();
        }

        public void SignIn(string user, string password)
        {
            Find<TextBox>("usernameTextBox").Text = user;
            Find<TextBox>("passwordTextBox").Text = password;
            // NextClick either advances the wizard or stays on Login, depending on the fields and
            // the service's answer.
            Form.NextClick();
        }

        public void Dispose()
        {
            closer.Dispose();
            Form.Dispose();
            foreach (string file in placed)
                File.Delete(file);
            Tra.Dispose();
            Fis.Dispose();
        }
    }

    /// <summary>
    /// TelneLor.exe started as the README starts it, with TelneLor.exe.config, in an application domain
    /// of its own. On its Login step it tells what the step shows, signs in, sets Save password and
    /// exits with File → Exit.
    /// </summary>
    public sealed class ProgramRun : MarshalByRefObject
    {
        private string serviceUrl;
        private string password;
        private bool savePassword;
        private string seen;
        /// <summary>
        /// Keeps Drive from acting on the Login step more than once, for example after the program
        /// comes back to Login.
        /// </summary>
        private bool driven;

        /// <summary>
        /// ProgramRun is a MarshalByRefObject, so the instance created in the new domain is reached
        /// through a proxy. Run executes inside that domain, with TelneLor.exe.config as its
        /// configuration, and its string result crosses back.
        /// </summary>
        public static string Start(string serviceUrl, string password, bool savePassword)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = Path.Combine(setup.ApplicationBase, "TelneLor.exe.config");
            AppDomain domain = AppDomain.CreateDomain("TelneLor", null, setup);
            ProgramRun run = (ProgramRun)domain.CreateInstanceAndUnwrap(typeof(ProgramRun).Assembly.FullName, typeof(ProgramRun).FullName);
            return run.Run(serviceUrl, password, savePassword);
        }

        public string Run(string serviceUrl, string password, bool savePassword)
        {
            this.serviceUrl = serviceUrl;
            this.password = password;
            this.savePassword = savePassword;
            // ExecuteAssembly runs the program's entry point on this thread and blocks until it
            // returns. Idle events of its message loop are therefore the only chance to act while
            // it runs, and the handler must be attached first.
            Application.Idle += Drive;
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelneLor.exe"));
            // Format: user name, whether the password box was filled, and the step after
            // NextClick, plus "|" and the title of each dialog that was closed.
            return seen;
        }

        private void Drive(object sender, EventArgs e)
        {
            // A dialog is closed and told, so that the run ends.
            foreach (Form open in new List<Form>(Application.OpenForms.Cast()))
                if (open.Modal)
                {
                    seen += "|" + open.Text;
                    open.Close();
                    // Only one dialog is closed per Idle event; any others are handled on later
                    // events.
                    return;
                }
            // Only the first open form is considered, and only when it is the wizard.
            ParentWizardForm form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] as ParentWizardForm : null;
            if (form == null || !(form.CurrentWizardControl is LoginControl) || driven)
                return;
            driven = true;
            Control step = form.CurrentWizardControl;
            TextBox user = (TextBox)step.Controls.Find("usernameTextBox", true)[0];
            TextBox pass = (TextBox)step.Controls.Find("passwordTextBox", true)[0];
            // Records the state the program loaded before anything is changed: the prefilled user
            // name and whether a password was filled in.
            seen += user.Text + "|" + (pass.Text.Length > 0);
            // Set in this domain's settings before NextClick, so that sign-in calls the given
            // service.
            WizardHost.Settings["ServiceUrl"] = serviceUrl;
            // With a null password the prefilled fields are kept, which tests signing in from
            // saved values.
            if (password != null)
            {
                user.Text = "appraiser";
                pass.Text = password;
            }
            ((CheckBox)step.Controls.Find("rememberPasswdCheckBox", true)[0]).Checked = savePassword;
            form.NextClick();
            seen += "|" + form.CurrentWizardControl.GetType().Name;
            // The program is left through its own menu, so its normal exit path runs and
            // ExecuteAssembly returns.
            WizardHost.ClickMenu(form, "E&xit");
        }
    }

    internal static class FormCollectionExtensions
    {
        /// <summary>
        /// Turns the non-generic FormCollection into IEnumerable&lt;Form&gt;, so it can be copied
        /// into a List&lt;Form&gt;.
        /// </summary>
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
                yield return form;
        }
    }
}
