/*
 * A wizard page that collects a subject address and a date of value, pre-filling them from the
 * active TRA report when one is open and then asking a property-data web service about that
 * address. The constructor binds the state list and queues the report read on owner.MessagePumper
 * so it runs after the form has loaded. Any edit sets textModified, and GetNext checks it so that
 * the paid lookup is repeated only when inputs changed or no next page exists yet. GetNext
 * validates the input and may reuse the FIPS/APN of a previously picked candidate. It then runs a
 * throttled retriever behind a BusyControl. A single match builds a PostDataControl with the date
 * of value and the sale-comp count; other outcomes fill the candidate list or show a message and
 * keep the wizard on this page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Branevik.FisProxyClient;
using Branevik.FisProxyClient.FisService;
using Branevik.Gui;
using Branevik.Util;
using Branevik.TraOleNet;

namespace Branevik.TelneLor.Gui
{
    public class AddressControl : AbstractWizardElement
    {
        /// <summary>
        /// Side panel listing candidate addresses from a multiple-match result; its selection
        /// refills the text boxes and lets GetApnAndFips reuse that candidate's FIPS and APN.
        /// </summary>
        private readonly SecondaryAddressControl addressListView;
        /// <summary>
        /// Count of consecutive sale comparable forms found in the active report (0 to 9), or 0
        /// when there is no active report; handed to PostDataControl.
        /// </summary>
        private int compOptionsCount;
        /// <summary>
        /// Set by the constructor, by every input change and by candidate selection; cleared only
        /// after a successful single-match lookup. GetNext skips the web call while it is false and
        /// a next page exists.
        /// </summary>
        private bool textModified;
        private Label dateOfValueDescription;
        private DateTimePicker dateOfValuePicker;
        private ComboBox stateBox;
        private TextBox zipBox;
        private TextBox cityBox;
        private TextBox streetBox;
        private TextBox plus4Box;
        /// <summary>
        /// Keeps the lookup/expiration reminder to at most one showing per instance of this page.
        /// </summary>
        private bool shownOnce;
        private System.ComponentModel.IContainer components;

        public override bool SupportsNewLookup
        {
            get { return false; }
        }

        /// <summary>
        /// Runs the focus and reminder logic only while no next page has been built, i.e. before a
        /// successful lookup.
        /// </summary>
        public override void InitFocus()
        {
            if (!HasNext)
            {
                owner.ActiveControl = streetBox;

                // (Show the activation info box if relevant the FIRST time the address 
                // control is shown).
                if (!shownOnce)
                {
                    shownOnce = true;

                    DateTime dt = owner.ExpirationDate.ToUniversalTime();
                    TimeSpan ts = dt - DateTime.UtcNow;
                    // TimeSpan.Days truncates, so 6 days 23 hours left gives 6; an expiration
                    // already past gives 0 or less, which also satisfies the <= 7 test below.
                    int daysLeft = ts.Days;

                    // The low-lookup warning takes precedence, so at most one dialog is shown;
                    // e.g. 3 lookups and 2 days left shows only the lookup message.
                    if (owner.LookupsRemainingCount <= 5)
                    {
                        string lookupDisplay;
                        if (owner.LookupsRemainingCount == 1)
                            lookupDisplay = "lookup";
                        else
                            lookupDisplay = "lookups";

                        // {0} is the line break inserted into the text; with a count of 1 the
                        // message reads "You have 1 lookup remaining."
                        string msg = String.Format(
                            "You have {1} {2} remaining. To obtain{0}additional lookups, please contact the{0}sales department at {3}.",
                            Environment.NewLine, owner.LookupsRemainingCount, lookupDisplay,
                            owner.AppSettings.VendorInfo.CompanySalesPhone);

                        IOUtility.ShowInfoDialog(owner, msg);
                    }
                    else if (daysLeft <= 7)
                    {
                        string dayDisplay = daysLeft == 1 ? "day" : "days";
                        string msg = String.Format("Your account has {1} {2} remaining until{0}expiration.  To renew your subscription{0}plan, please contact the sales department{0}at {3}.",
                            Environment.NewLine, daysLeft, dayDisplay,
                            owner.AppSettings.VendorInfo.CompanySalesPhone);
                        IOUtility.ShowInfoDialog(owner, msg);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every editable field, including the date picker's ValueChanged, is wired to
        /// TextChangedHandler, so any edit forces a fresh lookup. The state combo is a DropDownList
        /// bound in BindStates, and MaxLength limits the zip to 5 and the plus-4 to 4 characters.
        /// </summary>
        private void InitializeComponent()
        {
			this.dateOfValueDescription = new System.Windows.Forms.Label();
			this.dateOfValuePicker = new System.Windows.Forms.DateTimePicker();
			this.stateBox = new System.Windows.Forms.ComboBox();
			this.zipBox = new System.Windows.Forms.TextBox();
			this.cityBox = new System.Windows.Forms.TextBox();
			this.streetBox = new System.Windows.Forms.TextBox();
			this.plus4Box = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label dateOfValueLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox dateOfValueGroupBox = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox addressGroupBox = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label zipDashLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label streetLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label cityLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label stateLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label zipLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
			dateOfValueGroupBox.SuspendLayout();
			addressGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// dateOfValueLabel
			// 
			dateOfValueLabel.Location = new System.Drawing.Point(9, 90);
			dateOfValueLabel.Name = "dateOfValueLabel";
			dateOfValueLabel.Size = new System.Drawing.Size(82, 16);
			dateOfValueLabel.TabIndex = 59;
			dateOfValueLabel.Text = "Date of Value";
			dateOfValueLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// dateOfValueGroupBox
			// 
			dateOfValueGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			dateOfValueGroupBox.Controls.Add(this.dateOfValueDescription);
			dateOfValueGroupBox.Controls.Add(dateOfValueLabel);
			dateOfValueGroupBox.Controls.Add(this.dateOfValuePicker);
			dateOfValueGroupBox.Location = new System.Drawing.Point(6, 144);
			dateOfValueGroupBox.Name = "dateOfValueGroupBox";
			dateOfValueGroupBox.Size = new System.Drawing.Size(328, 119);
			dateOfValueGroupBox.TabIndex = 61;
			dateOfValueGroupBox.TabStop = false;
			dateOfValueGroupBox.Text = "Date of Value";
			// 
			// dateOfValueDescription
			// 
			this.dateOfValueDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dateOfValueDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dateOfValueDescription.Location = new System.Drawing.Point(9, 16);
			this.dateOfValueDescription.Name = "dateOfValueDescription";
			this.dateOfValueDescription.Size = new System.Drawing.Size(306, 64);
			this.dateOfValueDescription.TabIndex = 60;
			this.dateOfValueDescription.Text = "Enter or verify the date of value in this entry.  The date of value for the apprai" +
				"sed property is used to calculate the relative \"Actual Age\" of the property.";
			this.dateOfValueDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateOfValuePicker
			// 
			this.dateOfValuePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateOfValuePicker.Location = new System.Drawing.Point(97, 88);
			this.dateOfValuePicker.Name = "dateOfValuePicker";
			this.dateOfValuePicker.Size = new System.Drawing.Size(102, 20);
			this.dateOfValuePicker.TabIndex = 62;
			this.dateOfValuePicker.ValueChanged += new System.EventHandler(this.TextChangedHandler);
			// 
			// addressGroupBox
			// 
			addressGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			addressGroupBox.Controls.Add(this.stateBox);
			addressGroupBox.Controls.Add(this.zipBox);
			addressGroupBox.Controls.Add(this.cityBox);
			addressGroupBox.Controls.Add(zipDashLabel);
			addressGroupBox.Controls.Add(streetLabel);
			addressGroupBox.Controls.Add(cityLabel);
			addressGroupBox.Controls.Add(stateLabel);
			addressGroupBox.Controls.Add(zipLabel);
			addressGroupBox.Controls.Add(this.streetBox);
			addressGroupBox.Controls.Add(this.plus4Box);
			addressGroupBox.Location = new System.Drawing.Point(6, 8);
			addressGroupBox.Name = "addressGroupBox";
			addressGroupBox.Size = new System.Drawing.Size(328, 130);
			addressGroupBox.TabIndex = 55;
			addressGroupBox.TabStop = false;
			addressGroupBox.Text = "Subject Address";
			// 
			// stateBox
			// 
			this.stateBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.stateBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.stateBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.stateBox.FormattingEnabled = true;
			this.stateBox.Location = new System.Drawing.Point(63, 66);
			this.stateBox.MaxLength = 255;
			this.stateBox.Name = "stateBox";
			this.stateBox.Size = new System.Drawing.Size(123, 21);
			this.stateBox.TabIndex = 58;
			this.stateBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
			// 
			// zipBox
			// 
			this.zipBox.Location = new System.Drawing.Point(63, 91);
			this.zipBox.MaxLength = 5;
			this.zipBox.Name = "zipBox";
			this.zipBox.Size = new System.Drawing.Size(54, 20);
			this.zipBox.TabIndex = 59;
			this.zipBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
			// 
			// cityBox
			// 
			this.cityBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cityBox.Location = new System.Drawing.Point(63, 43);
			this.cityBox.MaxLength = 8000;
			this.cityBox.Name = "cityBox";
			this.cityBox.Size = new System.Drawing.Size(239, 20);
			this.cityBox.TabIndex = 57;
			this.cityBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
			// 
			// zipDashLabel
			// 
			zipDashLabel.Location = new System.Drawing.Point(123, 90);
			zipDashLabel.Name = "labelZipDash";
			zipDashLabel.Size = new System.Drawing.Size(16, 16);
			zipDashLabel.TabIndex = 65;
			zipDashLabel.Text = "-";
			zipDashLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// streetLabel
			// 
			streetLabel.Location = new System.Drawing.Point(9, 19);
			streetLabel.Name = "labelStreet";
			streetLabel.Size = new System.Drawing.Size(48, 16);
			streetLabel.TabIndex = 61;
			streetLabel.Text = "Street";
			streetLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// cityLabel
			// 
			cityLabel.Location = new System.Drawing.Point(9, 43);
			cityLabel.Name = "labelCity";
			cityLabel.Size = new System.Drawing.Size(48, 16);
			cityLabel.TabIndex = 62;
			cityLabel.Text = "City";
			cityLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// stateLabel
			// 
			stateLabel.Location = new System.Drawing.Point(9, 67);
			stateLabel.Name = "labelState";
			stateLabel.Size = new System.Drawing.Size(48, 16);
			stateLabel.TabIndex = 63;
			stateLabel.Text = "State";
			stateLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// zipLabel
			// 
			zipLabel.Location = new System.Drawing.Point(9, 91);
			zipLabel.Name = "labelZip";
			zipLabel.Size = new System.Drawing.Size(48, 16);
			zipLabel.TabIndex = 64;
			zipLabel.Text = "Zip";
			zipLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// streetBox
			// 
			this.streetBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.streetBox.Location = new System.Drawing.Point(63, 19);
			this.streetBox.MaxLength = 8000;
			this.streetBox.Name = "streetBox";
			this.streetBox.Size = new System.Drawing.Size(239, 20);
			this.streetBox.TabIndex = 56;
			this.streetBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
			// 
			// plus4Box
			// 
			this.plus4Box.Location = new System.Drawing.Point(145, 91);
			this.plus4Box.MaxLength = 4;
			this.plus4Box.Name = "plus4Box";
			this.plus4Box.Size = new System.Drawing.Size(41, 20);
			this.plus4Box.TabIndex = 60;
			this.plus4Box.TextChanged += new System.EventHandler(this.TextChangedHandler);
			// 
			// AddressControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(addressGroupBox);
			this.Controls.Add(dateOfValueGroupBox);
			this.Name = "AddressControl";
			this.Size = new System.Drawing.Size(341, 271);
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
			dateOfValueGroupBox.ResumeLayout(false);
			addressGroupBox.ResumeLayout(false);
			addressGroupBox.PerformLayout();
			this.ResumeLayout(false);

        }

        /// <summary>
        /// Receives already-trimmed values; the state has already been passed through
        /// GetStateValue. Fails only when all five are empty, showing the same error text beside
        /// several address boxes.
        /// </summary>
        private bool CheckInput(string streetInput, string cityInput, string stateInput, string zipInput,
                                string plus4Input)
        {
            // At least one of these must have some input.
            errorShower.Clear();

            if (streetInput.Length == 0 && cityInput.Length == 0 && stateInput.Length == 0 && zipInput.Length == 0 &&
                plus4Input.Length == 0)
            {
                errorShower.SetIconPadding(streetBox, 5);
                errorShower.SetIconPadding(cityBox, 5);
                errorShower.SetIconPadding(stateBox, 5);
                errorShower.SetIconPadding(plus4Box, 5);

                errorShower.SetError(streetBox, "Please enter an address.");
                errorShower.SetError(cityBox, "Please enter an address.");
                errorShower.SetError(stateBox, "Please enter an address.");
                errorShower.SetError(plus4Box, "Please enter an address.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Outputs stay empty unless the user's fields exactly match the candidate currently
        /// selected in the side panel. The comparison uses case-sensitive string.Equals on each
        /// part, with the stored state normalized through GetStateValue the same way GetNext
        /// normalizes the combo text.
        /// </summary>
        private void GetApnAndFips(string street, string city, string state, string zip, string plus4,
                                   out string fips,
                                   out string apn)
        {
            fips = string.Empty;
            apn = string.Empty;

            // If we are looking up this exact location from previously selected one with
            // multiple FIPS codes, then just use the previously found FIPS and APN so that
            // the data itself won't change.
            AddressData previouslySelected = addressListView.GetSelectedAddressData();

            if (previouslySelected != null && street.Equals(previouslySelected.Street) &&
                city.Equals(previouslySelected.City) && state.Equals(AddressUtility.GetStateValue(previouslySelected.State)) &&
                zip.Equals(previouslySelected.Zip) && plus4.Equals(previouslySelected.Plus4))
            {
                fips = previouslySelected.Fips;
                apn = previouslySelected.Apn;
            }
        }

        /// <summary>
        /// Returning null keeps the wizard on this page; returning the cached NextControl when
        /// nothing changed avoids spending another lookup.
        /// </summary>
        public override AbstractWizardElement GetNext()
        {
            // (Don't look up process the subject address unless it changed or there is no next page yet).
            if (!HasNext || textModified)
            {
                string street = streetBox.Text.Trim();
                string city = cityBox.Text.Trim();
                string state = stateBox.Text.Trim();
                // stateBox.Text holds the displayed LongName, so it is converted here before use
                // in the query and the comparisons.
                state = AddressUtility.GetStateValue(state);
                string zip = zipBox.Text.Trim();
                string plus4 = plus4Box.Text.Trim();
                string zip4;
                // E.g. zip "12345" and plus4 "6789" give "12345-6789"; an empty plus4 leaves
                // "12345".
                if (plus4.Length > 0)
                    zip4 = zip + "-" + plus4;
                else
                    zip4 = zip;
                string fips;
                string apn;

                // FIPS/APN come from the earlier multiple-match selection; without a matching
                // selection they are empty and the service resolves the address itself.
                GetApnAndFips(street, city, state, zip, plus4, out fips, out apn);

                bool inputOk = CheckInput(street, city, state, zip, plus4);
                if (!inputOk)
                {
                    NextControl = null;
                    return NextControl;
                }

                try
                {
                    owner.StatusBarText = "Retrieving property data.  Please wait.";
                    using (BusyControl busyIndicator = new BusyControl(owner.ProgressControl, owner.ProgressDescriptionControl))
                    {
                        // Create our thread that will call the web service.
                        IFisDataRetriever retriever;
                        // DebugMode uses the tester retriever with no service config; otherwise
                        // credentials and URL come from the TelneLor settings.
                        if (owner.TelneLorSettings.DebugMode)
                            retriever = new FisDataRetrieverTester(null,
                                street, city, state, zip4, fips, apn);
                        else
                        {
                            TelneLorConfig settings = owner.TelneLorSettings;
                            FisProxyClientConfig conf = new FisProxyClientConfig(settings.UserId,
                                settings.Password,
                                settings.ServiceUrl);
                            retriever = new FisDataRetriever(conf,
                                street, city, state, zip4, fips, apn);
                        }
                        BusyControlThreadedRetriever<GetFisDataResult> threadedRetriever =
                            GetThreadedDataRetriever(busyIndicator, retriever);

                        // If this server call takes more than a certain amount of time, show the
                        // BusyControl.  If the user presses the cancel button, the check below fails,
                        // meaning we should stay on the current page.
                        threadedRetriever.Exec();

                        // A false result covers both user cancellation and a retrieval failure,
                        // and leaves the wizard on this page.
                        if (CheckThreadedRetrieverHelper(
                            threadedRetriever,
                            "Data retrieval cancelled.",
                            "Error retrieving property data."))
                        {
                            GetFisDataResult data = threadedRetriever.Result;

                            // If we found a match, build the property object from the web service data.
                            if (data.MatchCode == FisMatchCode.SuccessfulNoError)
                            {
                                owner.StatusBarText = "Property data retrieved.  Ready.";
                                // Decremented locally only on a single successful match; multiple
                                // or no matches do not change the count.
                                owner.LookupsRemainingCount--;
                                try
                                {
                                    // Navigation is disabled while PostDataControl is constructed;
                                    // the finally re-enables it even if construction throws.
                                    owner.FocusSomewhere();
                                    owner.DisableNavigation();
                                    FisDataParser.MakeStringDataNonNull(data);
                                    DateTime dateOfValue = dateOfValuePicker.Value;
									NextControl = new PostDataControl(this,
										owner, data, dateOfValue, compOptionsCount);
                                }
                                finally
                                {
                                    owner.EnableNavigation();
                                }

                                // Clearing the flag lets a later Next with unchanged input return
                                // this same PostDataControl without another web call.
                                textModified = false;
                                return NextControl;
                            }

                            // We found multiple matches, so get the user to help us pick one out.
                            if (data.MatchCode == FisMatchCode.SuccessfulMultipleMatch)
                            {
                                // textModified stays true here, so the next click repeats the
                                // lookup. Because the user picks a candidate first, that query
                                // carries the candidate's FIPS and APN.
                                DisplayMultipleCandidates(data);
                                string statusText = "Multiple address candidates found.  Ready.";
                                string msg = "Multiple matches were found for the entered{0}" +
                                             "address.  Please select the closest match from{0}" +
                                             "the left panel and then click Next.";
                                SpecialMessageHelper(statusText, msg);
                            }
                                // We didn't find any matches for this address.
                            else if (data.MatchCode == FisMatchCode.UnsuccessfulNoLocationsFound ||
                                     data.MatchCode == FisMatchCode.UnsuccessfulInvalidAddress)
                            {
                                string statusText = "No address matches found.";
                                string msg = "No matches were found for the entered{0}" +
                                             "address.  Please revise the address and{0}" +
                                             "try again.";
                                SpecialMessageHelper(statusText, msg);
                            }
                            else if (data.MatchCode == FisMatchCode.UnsuccessfulNoncoverageArea)
                            {
                                string statusText = "Address not in coverage.";
                                // The trailing {0} just becomes a line break after the text.
                                string msg = "The specified address is not in coverage.{0}";

                                SpecialMessageHelper(statusText, msg);
                            }
                            else
                            {
                                // Any other match code is treated as a server error and its
                                // message is shown to the user.
                                NextControl = null;
                                owner.StatusBarText = "Error retrieving property data.";
                                DisplayServerError(data.Message);
                            }
                        }
                        else
                            NextControl = null;
                    }
                }
                catch (Exception)
                {
                    // The failure is recorded in the status bar and the page is kept, then the
                    // exception is rethrown to the caller.
                    NextControl = null;
                    owner.StatusBarText = "Error retrieving property data.";
                    throw;
                }
            }
            return NextControl;
        }

        /// <summary>
        /// Replaces every {0} in the format string with a newline, shows the dialog, and nulls
        /// NextControl so the wizard stays put.
        /// </summary>
        private void SpecialMessageHelper(string statusText, string messageFormatString)
        {
            owner.StatusBarText = statusText;
            string msg = String.Format(messageFormatString,
                                       Environment.NewLine);
            IOUtility.ShowInfoDialog(owner, msg);
            NextControl = null;
        }

        /// <summary>
        /// Replaces the panel contents with one entry per returned Location, keeping FIPS, APN and
        /// unit details for later reuse.
        /// </summary>
        private void DisplayMultipleCandidates(GetFisDataResult data)
        {
            addressListView.Clear();

            foreach (Location location in data.Locations)
            {
                AddressData addressData =
                    new AddressData(location.Address, location.City,
                                    location.State, location.Zip,
                                    location.Zip4, location.FIPS, location.APN, location.UnitType, location.UnitNumber);
                addressListView.AddAddressData(addressData);
            }
        }

        /// <summary>
        /// Wraps the retriever in a 3-second throttle keyed to owner.LastLookupTime, exposes it as
        /// a no-argument delegate, and hands that to a retriever bound to the owner and busy
        /// indicator.
        /// </summary>
        private BusyControlThreadedRetriever<GetFisDataResult> GetThreadedDataRetriever(BusyControl busyIndicator, IFisDataRetriever dataRetriever)
        {
            DelayedFisDataRetriever delayedDataRetriever =
                new DelayedFisDataRetriever(dataRetriever, owner.LastLookupTime);

            ArglessGenericMethod<GetFisDataResult> getFisData =
                new ArglessGenericMethod<GetFisDataResult>(delayedDataRetriever.Exec);
            return new BusyControlThreadedRetriever<GetFisDataResult>(owner, busyIndicator, getFisData);
        }

        #region Event Handlers

        /// <summary>
        /// The date of value is left as it is.
        /// </summary>
        private void ClearTextBoxes()
        {
            streetBox.Clear();
            cityBox.Clear();
            stateBox.SelectedValue = string.Empty;
            zipBox.Clear();
            plus4Box.Clear();
        }

        /// <summary>
        /// A selection change marks the input modified even when the new values equal the old ones;
        /// a null selection clears the address boxes.
        /// </summary>
        private void addressListView_SelectedAddressChanged( object sender, EventArgs e )
        {
            textModified = true;

            // If we get nothing back, use it as a signal to clear the text boxes.
            AddressData addressData = addressListView.GetSelectedAddressData();
            if ( addressData == null )
            {
                ClearTextBoxes();
                return;
            }

            // These assignments also raise TextChangedHandler.
            streetBox.Text = addressData.Street;
            cityBox.Text = addressData.City;
            stateBox.SelectedValue = addressData.State;
            zipBox.Text = addressData.Zip;
            plus4Box.Text = addressData.Plus4;
        }

        #endregion

        /// <summary>
        /// The combo shows LongName but selects by ShortName, so SelectedValue assignments in this
        /// class pass the value form, while stateBox.Text returns the long name.
        /// </summary>
        private void BindStates()
        {
            List<AddressUtility.USState> states = AddressUtility.GetStatesList();
            stateBox.DataSource = states;
            stateBox.DisplayMember = "LongName";
            stateBox.ValueMember = "ShortName";
        }

        #region TRA Private Functions

        private void RetrieveAddressInformation()
        {
            owner.StatusBarText = "Retrieving address data from appraisal.  Please wait.";

            // We need to delay retrieving the address information from TRA
            // until the form has loaded.  This is because if we do it
            // before, then it only works well during debugging (when the
            // first screen is held up for several seconds by
            // Debugger.Launch).
            System.Windows.Forms.MethodInvoker retrieveInfo = RetrieveAddressInformationWrapper;
            // Queued with this control so the read happens after the form has finished loading, as
            // the comment above explains.
            owner.MessagePumper.Enqueue(this, retrieveInfo);
        }

        /// <summary>
        /// Does nothing when TRA is not running. An ObjectDisposedException is ignored silently;
        /// other errors set the status bar and go to Helper.HandleException.
        /// </summary>
        private void RetrieveAddressInformationWrapper()
        {
            try
            {
                using (TraOleWrapper wrapper = new TraOleWrapper())
                {
                    if (wrapper.IsRunning())
                    {
                        try
                        {
                            owner.FocusSomewhere();
                            owner.DisableNavigation();
                            try
                            {
                                // The cursor is restored in the inner finally before navigation is
                                // re-enabled in the outer one.
                                owner.Cursor = Cursors.WaitCursor;
                                RetrieveAddressInformationWorker(wrapper);
                                owner.StatusBarText = "Address data retrieved.  Ready.";
                            }
                            finally
                            {
                                owner.Cursor = Cursors.Default;
                            }
                        }
                        finally
                        {
                            owner.EnableNavigation();
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception ex)
            {
                owner.StatusBarText = "Error retrieving address data.";
                Helper.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Reads the subject address parts and the date-of-value cell from the active report and
        /// splits the combined zip into zip and plus-4. It also counts the sale comp forms, then
        /// fills the controls.
        /// </summary>
        private void RetrieveAddressInformationWorker(TraOleWrapper wrapper)
        {
            string activeReport = owner.ActiveReport;
            TraToolkit toolkit = new TraToolkit(wrapper, owner.TraSettings);
            TraAddress addresser = new TraAddress(toolkit);

            string reportType = toolkit.GetReportType(activeReport);
            MapFileManager mapManager = new MapFileManager(owner.TraSettings, reportType);

            string street = addresser.GetSubjectInfo(activeReport, TraAddressPart.Street).Trim();
            string city = addresser.GetSubjectInfo(activeReport, TraAddressPart.City).Trim();
            string stateName = addresser.GetSubjectInfo(activeReport, TraAddressPart.State);
            string state = AddressUtility.GetStateValue(stateName);
            string combinedZip = addresser.GetSubjectInfo(activeReport, TraAddressPart.Zip);
            string zip = AddressUtility.ParseZip(combinedZip);
            string plus4 = AddressUtility.ParsePlus4(combinedZip);
            compOptionsCount = GetAvailableSalesCompCount(activeReport, addresser);

            // Retrieve the value for the date of value, then fill it.
            string dateOfValueTag = owner.AppSettings.CellIds.DateOfValue;
            string dateOfValueString = toolkit.GetCellByMapFileId(mapManager, activeReport,
                                                                  reportType, dateOfValueTag);
            // A missing cell becomes empty, which TryParse rejects, so the picker falls back to
            // the current date.
            if (dateOfValueString == null)
                dateOfValueString = string.Empty;
            else
                dateOfValueString = dateOfValueString.Trim();

            DateTime convDateOfValue;
            // TryParse uses the current culture's date formats.
            bool convValid = DateTime.TryParse( dateOfValueString, out convDateOfValue );
            if ( ! convValid )
                convDateOfValue = DateTime.Now;
            // These assignments raise TextChangedHandler, so textModified ends up true after a
            // report read.
            dateOfValuePicker.Value = convDateOfValue;
            streetBox.Text = street;
            cityBox.Text = city;
            stateBox.SelectedValue = state;
            zipBox.Text = zip;
            plus4Box.Text = plus4;
        }

        /// <summary>
        /// Counts sale comp forms from 1 up to the first missing one. E.g. forms 1–3 present and 4
        /// missing gives 3; form 1 missing gives 0; all nine present gives 9. Forms after a gap are
        /// not counted.
        /// </summary>
        public int GetAvailableSalesCompCount(string activeReport, TraAddress addresser)
        {
            const int compsMax = 9;
            for (int i = 1; i <= compsMax; i++)
            {
                if (!addresser.HasCompForm(activeReport, TraComparableType.Sale, i))
                    return i - 1;
            }
            return compsMax;
        }

        #endregion

        private void TextChangedHandler( object sender, EventArgs e )
        {
            textModified = true;
        }

        #region Constructors

        /// <summary>
        /// Parameterless constructor with a null previous element and owner, used for design-time
        /// construction.
        /// </summary>
        private AddressControl()
            : base(null, null)
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent must run before BindStates, because stateBox has to exist first.
        /// Setting textModified makes the first Next perform a lookup.
        /// </summary>
        public AddressControl(AbstractWizardElement previous, ParentWizardForm owner)
            : base(previous, owner)
        {
            InitializeComponent();
            textModified = true;

            addressListView = new SecondaryAddressControl();
            SecondaryControl = addressListView;

            Title = "Subject";

            // Determine the name and description to use in the header.
            this.owner.TraSettings.GetTraAppNameOrUseDefault();
            Description = "Enter the subject address to retrieve property data for and then click Next.";
            BindStates();

            addressListView.SelectedAddressChanged +=
                addressListView_SelectedAddressChanged;

            // Once this macro is created, we need to wait for a little bit
            // because TraData isn't necessarily done loading.
            if (this.owner.ActiveReport != null)
            {
                RetrieveAddressInformation();
            }
            else
            {
                // With no active report there are no comp forms to count.
                compOptionsCount = 0;
            }

        }

        #endregion

        #region Helper Classes

        /// <summary>
        /// Throttles lookups: Exec sleeps until at least 3000 ms have passed since lastLookupTime,
        /// measured against UtcNow, then calls GetData on whichever thread runs Exec.
        /// </summary>
        private class DelayedFisDataRetriever
        {
            private readonly IFisDataRetriever dataRetriever;
            private readonly DateTime lastLookupTime;

            public GetFisDataResult Exec()
            {
                TimeSpan ts = DateTime.UtcNow.Subtract(lastLookupTime);
                // E.g. a last lookup 1200 ms ago gives 1800 ms of sleep; one 5000 ms ago gives a
                // negative value and no wait.
                double millisToWait = 3000 - ts.TotalMilliseconds;
                if (millisToWait > 0)
                    System.Threading.Thread.Sleep((int)millisToWait);
                return dataRetriever.GetData();
            }

            public DelayedFisDataRetriever(IFisDataRetriever dataRetriever,
                DateTime lastLookupTime)
            {
                this.dataRetriever = dataRetriever;
                this.lastLookupTime = lastLookupTime;
            }
        }

        #endregion
    }
}
