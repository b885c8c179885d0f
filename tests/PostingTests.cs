/*
 * Drives the whole lookup wizard through WizardHost: signing in, looking up addresses, editing
 * list cells, posting subject and comparable data, and checking the report's INI cells. Control
 * passes between the wizard steps (AddressControl, PostDataControl and the preview) through
 * NextClick and PreviousClick. Pump spins the message loop until an asynchronous condition holds.
 * Raise acts for the user by calling protected OnXxx methods by reflection, and ScreenColor
 * samples the real screen to check what is drawn. Dialog texts collect in host.Dialogs in order,
 * so the tests check them by index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Branevik.Gui;
using Branevik.Lib.Install;
using Branevik.TelneLor.Gui;
using Xunit;

namespace Branevik.Tests
{
    [Collection("TRA")]
    public class PostingTests : IDisposable
    {
        /// <summary>
        /// One host per test instance; Dispose releases it.
        /// </summary>
        private readonly WizardHost host = new WizardHost();

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Keeps calling DoEvents until the condition holds or the time runs out. It returns
        /// quietly on timeout, so the next assertion reports the failure.
        /// </summary>
        private static void Pump(Func<bool> until, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
                Application.DoEvents();
        }

        /// <summary> Signs in and waits until the Subject step has taken the address from the report. </summary>
        private void SignInToSubject()
        {
            host.SignIn("appraiser", "appraise1");
            // The street box fills once the report from sign-in has been read, which marks the
            // Subject step as ready.
            Pump(() => host.Find<TextBox>("streetBox").Text.Length > 0);
        }

        private string Cell(string form, int cell)
        {
            // Reads a report cell: the section is the form name and the key is the cell number.
            return new IniConfigManager(host.Tra.Report).GetPrivateProfileString(form, cell.ToString());
        }

        private Button PostButton(string text)
        {
            // Searches only the direct children of the current step; an unknown text throws with
            // that text as the message.
            foreach (Control control in host.Form.CurrentWizardControl.Controls)
                if (control.Text == text)
                    return (Button)control;
            throw new InvalidOperationException(text);
        }

        private List<EditableListView> Views()
        {
            List<EditableListView> views = new List<EditableListView>();
            // Views come back in tree order, which the tests read as subject list first and comps
            // list second.
            foreach (Control control in WizardHost.All(host.Form.CurrentWizardControl.SecondaryControl))
                if (control is EditableListView)
                    views.Add((EditableListView)control);
            return views;
        }

        /// <summary> Raises a control's event as a user's mouse or keyboard would. </summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            // Picks the non-public instance method whose single parameter has the args' runtime
            // type, so MouseEventArgs selects OnMouseDown(MouseEventArgs).
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        /// <summary> What the screen shows at a point of a control, once the display is up to date. </summary>
        private static int ScreenColor(Control control, Point point)
        {
            // The condition is always false, so this pumps for the full 300 ms and lets pending
            // paints reach the screen.
            Pump(() => false, 300);
            using (Bitmap pixel = new Bitmap(1, 1))
            {
                using (Graphics graphics = Graphics.FromImage(pixel))
                    graphics.CopyFromScreen(control.PointToScreen(point), Point.Empty, new Size(1, 1));
                return pixel.GetPixel(0, 0).ToArgb();
            }
        }

        [Fact]
        public void LookupPostsSubjectAndCompsIntoTheReport()
        {
            SignInToSubject();
            Assert.Equal("1200 Oak Street", host.Find<TextBox>("streetBox").Text);

            // Next after a successful lookup opens the post step, and the count drops from 25 to
            // 24.
            host.Form.NextClick();
            Assert.IsType<PostDataControl>(host.Form.CurrentWizardControl);
            Assert.Equal(24, host.Form.LookupsRemainingCount);
            List<EditableListView> views = Views();
            EditableListView subject = views[0], comps = views[1];
            // Mono shows the headers above the items.
            Assert.NotEqual(Color.White.ToArgb(), ScreenColor(comps, new Point(comps.Columns[0].Width + 10, 4)));

            // The window widened until the values show; a value cell clicked is edited in place.
            host.Form.Width = 1000;
            // SubItems[1] is the row's value cell. MouseDown places the click 10,4 inside it, and
            // Click then opens the editor there.
            Rectangle zoning = Row(subject, "Zoning").SubItems[1].Bounds;
            Raise(subject, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, zoning.X + 10, zoning.Y + 4, 0));
            Raise(subject, "OnClick", EventArgs.Empty);
            TextBox editor = subject.Controls.OfType<TextBox>().Single();
            Assert.True(editor.Visible);
            Assert.Equal("R1", editor.Text);
            editor.Text = "R2";
            // Losing focus commits the edited text back to the cell.
            Raise(editor, "OnLostFocus", EventArgs.Empty);

            PostButton("Post &Subject Data").PerformClick();
            // The edited zoning goes to URAR cell 32, and the APN is written to both URAR 34 and
            // FLOOD 1.
            Assert.Equal("R2", Cell("URAR", 32));
            Assert.Equal("14-29-301-007", Cell("URAR", 34));
            Assert.Equal("14-29-301-007", Cell("FLOOD", 1));
            Assert.Equal("189000", Cell("URAR", 340));

            // A value typed into a comp's cell stays in its column when a header is clicked next.
            Rectangle proximity = Row(comps, "Proximity").SubItems[1].Bounds;
            Raise(comps, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, proximity.X + 10, proximity.Y + 4, 0));
            Raise(comps, "OnClick", EventArgs.Empty);
            comps.Controls.OfType<TextBox>().Single().Text = "0.07 miles";
            // The header click lands while column 1 is being edited. The typed value must stay in
            // column 1 and column 2 must keep its own value.
            Raise(comps, "OnColumnClick", new ColumnClickEventArgs(2));
            Raise(comps.Controls.OfType<TextBox>().Single(), "OnLostFocus", EventArgs.Empty);
            Assert.Equal("0.07 miles", Row(comps, "Proximity").SubItems[1].Text);
            Assert.Equal("0.31 miles", Row(comps, "Proximity").SubItems[2].Text);

            PostButton("Post &Comp Data").PerformClick();
            // Posting with no comparable column assigned shows a prompt as the first dialog.
            Assert.Contains("Please choose one or more comparables", host.Dialogs[0]);
            Raise(comps, "OnColumnClick", new ColumnClickEventArgs(1));
            ListBox options = comps.Controls.OfType<ListBox>().Single();
            // The options stand above the list, the first one chosen.
            Assert.Equal(SystemColors.Highlight.ToArgb(), ScreenColor(options, new Point(options.ClientSize.Width - 4, 4)));
            // Choosing an option by click writes it into the header and hides the list.
            options.SelectedItem = "Transfer to Sale 2";
            Raise(options, "OnClick", EventArgs.Empty);
            Assert.Equal("Transfer to Sale 2", comps.Columns[1].Text);
            Assert.False(options.Visible);
            PostButton("Post &Comp Data").PerformClick();
            // Column 1 now posts as sale 2, whose cells include URAR 202 and 232. Assert.Single
            // confirms that no new dialog appeared.
            Assert.Equal("1180 Oak Street", Cell("URAR", 202));
            Assert.Equal("205000", Cell("URAR", 232));
            Assert.Single(host.Dialogs);

            host.Form.NextClick();
            // Next shows the preview, and Previous returns to the post step.
            Assert.IsType<SecondaryPreviewDataControl>(host.Form.CurrentWizardControl.SecondaryControl);
            host.Form.PreviousClick();
            Assert.IsType<PostDataControl>(host.Form.CurrentWizardControl);

            // New Lookup returns to the address step, where Next is unavailable.
            host.ClickMenu("&New Lookup");
            Assert.IsType<AddressControl>(host.Form.CurrentWizardControl);
            Assert.False(host.Form.CurrentWizardControl.HasNext);
        }

        /// <summary>
        /// Fills the address fields, clears the plus-4 box and moves on; a dialog or the next step
        /// follows.
        /// </summary>
        private void LookUp(string street, string city, string state, string zip)
        {
            host.Find<TextBox>("streetBox").Text = street;
            host.Find<TextBox>("cityBox").Text = city;
            host.Find<ComboBox>("stateBox").SelectedValue = state;
            host.Find<TextBox>("zipBox").Text = zip;
            host.Find<TextBox>("plus4Box").Text = "";
            host.Form.NextClick();
        }

        [Fact]
        public void LookupOutcomesAreShown()
        {
            SignInToSubject();
            LookUp("9 Nowhere Road", "Springfield", "IL", "");
            // A failed lookup keeps the wizard on the address step.
            Assert.Contains("No matches were found", host.Dialogs[0]);
            LookUp("1 Main Street", "Austin", "TX", "");
            Assert.Contains("not in coverage", host.Dialogs[1]);
            Assert.IsType<AddressControl>(host.Form.CurrentWizardControl);
            // Neither failed lookup spends one, so the count stays at 25.
            Assert.Equal(25, host.Form.LookupsRemainingCount);
        }

        [Fact]
        public void DebugModeReadsTestXml()
        {
            // The working directory and DebugMode are process-wide, so both are restored in
            // finally even if an assertion fails.
            string directory = Environment.CurrentDirectory;
            WizardHost.Settings["DebugMode"] = true;
            try
            {
                // Debug mode resolves its data relative to the test output directory.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                host.SignIn("appraiser", "appraise1");
                Pump(() => host.Find<TextBox>("streetBox").Text.Length > 0);
                LookUp("Anything", "", "IL", "");
                Assert.IsType<PostDataControl>(host.Form.CurrentWizardControl);
            }
            finally
            {
                WizardHost.Settings["DebugMode"] = false;
                Environment.CurrentDirectory = directory;
            }
            // The account still shows 25 lookups, so the service was never charged.
            Assert.Contains("<LookupsRemaining>25</LookupsRemaining>", File.ReadAllText(Path.Combine(host.Fis.DataDir, "accounts.xml")));
        }

        private static ListViewItem Row(ListView view, string text)
        {
            // Finds a row by its first-column text; throws with that text if it is missing.
            foreach (ListViewItem item in view.Items)
                if (item.Text == text)
                    return item;
            throw new InvalidOperationException(text);
        }

        [Fact]
        public void TicksFollowTheirRules()
        {
            SignInToSubject();
            host.Form.NextClick();
            List<EditableListView> views = Views();
            EditableListView subject = views[0], comps = views[1];

            // Ticking the APN row clears City and Zip.
            Row(comps, "APN (transfers to line 2)").Checked = false;
            Row(comps, "APN (transfers to line 2)").Checked = true;
            Assert.False(Row(comps, "City").Checked);
            Assert.False(Row(comps, "Zip").Checked);
            // Ticking City clears APN again, and the PostCompApn setting ends up false.
            Row(comps, "City").Checked = true;
            Assert.False(Row(comps, "APN (transfers to line 2)").Checked);
            Assert.False(new Branevik.TelneLor.TelneLorConfig().PostCompApn);

            Button postSubject = PostButton("Post &Subject Data");
            // With no subject row ticked the post button is disabled, and ticking any one row
            // enables it.
            foreach (ListViewItem item in subject.Items)
                item.Checked = false;
            Assert.False(postSubject.Enabled);
            subject.Items[0].Checked = true;
            Assert.True(postSubject.Enabled);
        }

        [Fact]
        public void SeveralMatchesAreListedToChooseFrom()
        {
            SignInToSubject();
            LookUp("45 Maple Avenue", "", "IL", "");
            // Several matches keep the wizard on the address step and raise a dialog; Next then
            // proceeds to the post step.
            Assert.IsType<AddressControl>(host.Form.CurrentWizardControl);
            Assert.Contains("Multiple matches", host.Dialogs[0]);

            host.Form.NextClick();
            Assert.IsType<PostDataControl>(host.Form.CurrentWizardControl);
        }
    }

    public class FisDataParserTests
    {
        [Fact]
        public void CensusTractKeepsFewSignificantDigits()
        {
            string tract, fips;
            // The first five digits become the FIPS, and the tract comes back as 12 with its
            // leading zeros dropped.
            Branevik.TelneLor.FisDataParser.ParseCensusTractAndFips("1716700000121001", out tract, out fips);
            Assert.Equal("12", tract);
            Assert.Equal("17167", fips);
        }
    }
}
