/*
 * A WinForms user control that lists address records in a single-select details list view and
 * tracks which record is current. AddAddressData turns an AddressData into a row, adds it to the
 * view and maps that row to its record in a dictionary. The first row added is selected
 * automatically. Each selection change updates the remembered row, recolors the rows and raises
 * SelectedAddressChanged, whose handlers read the record through GetSelectedAddressData. Clear
 * empties both the view and the dictionary and hides the view until the next add.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Branevik.TelneLor.Gui
{
    public class SecondaryAddressControl : UserControl
    {
        #region Designer Code

        private System.ComponentModel.IContainer components;
        private Branevik.Gui.DoubleBufferedListView addressListView;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> Required method for Designer support - do not modify
        /// the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            this.addressListView = new Branevik.Gui.DoubleBufferedListView();
            System.Windows.Forms.ColumnHeader streetColumnHeader;
            System.Windows.Forms.ColumnHeader cityColumnHeader;
            System.Windows.Forms.ColumnHeader stateColumnHeader;
            System.Windows.Forms.ColumnHeader zipColumnHeader;
            System.Windows.Forms.ColumnHeader plus4ColumnHeader;
            System.Windows.Forms.ColumnHeader apnColumnHeader;
            System.Windows.Forms.ColumnHeader fipsColumnHeader;
            this.unitTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.unitNumberColumnHeader = new System.Windows.Forms.ColumnHeader();
            streetColumnHeader = new System.Windows.Forms.ColumnHeader();
            cityColumnHeader = new System.Windows.Forms.ColumnHeader();
            stateColumnHeader = new System.Windows.Forms.ColumnHeader();
            zipColumnHeader = new System.Windows.Forms.ColumnHeader();
            plus4ColumnHeader = new System.Windows.Forms.ColumnHeader();
            apnColumnHeader = new System.Windows.Forms.ColumnHeader();
            fipsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // streetColumnHeader
            // 
            streetColumnHeader.Text = "Street";
            streetColumnHeader.Width = 131;
            // 
            // cityColumnHeader
            // 
            cityColumnHeader.Text = "City";
            cityColumnHeader.Width = 97;
            // 
            // stateColumnHeader
            // 
            stateColumnHeader.Text = "State";
            stateColumnHeader.Width = 53;
            // 
            // zipColumnHeader
            // 
            zipColumnHeader.Text = "Zip";
            zipColumnHeader.Width = 63;
            // 
            // plus4ColumnHeader
            // 
            plus4ColumnHeader.Text = "Plus4";
            plus4ColumnHeader.Width = 46;
            // 
            // apnColumnHeader
            // 
            apnColumnHeader.Text = "APN";
            apnColumnHeader.Width = 115;
            // 
            // fipsColumnHeader
            // 
            fipsColumnHeader.Text = "FIPS";
            fipsColumnHeader.Width = 45;
            // 
            // unitTypeColumnHeader
            // 
            this.unitTypeColumnHeader.Text = "Unit Type";
            this.unitTypeColumnHeader.Width = 64;
            // 
            // unitNumberColumnHeader
            // 
            this.unitNumberColumnHeader.Text = "Unit Number";
            this.unitNumberColumnHeader.Width = 83;
            // 
            // addressListView
            // 
            this.addressListView.AutoArrange = false;
            this.addressListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            streetColumnHeader,
            cityColumnHeader,
            stateColumnHeader,
            zipColumnHeader,
            plus4ColumnHeader,
            fipsColumnHeader,
            apnColumnHeader,
            this.unitTypeColumnHeader,
            this.unitNumberColumnHeader});
            this.addressListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addressListView.FullRowSelect = true;
            this.addressListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.addressListView.HideSelection = false;
            this.addressListView.Location = new System.Drawing.Point(0, 0);
            this.addressListView.MultiSelect = false;
            this.addressListView.Name = "addressListView";
            this.addressListView.Size = new System.Drawing.Size(667, 355);
            this.addressListView.TabIndex = 35;
            this.addressListView.UseCompatibleStateImageBehavior = false;
            this.addressListView.View = System.Windows.Forms.View.Details;
            // 
            // SecondaryAddressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.addressListView);
            this.Name = "SecondaryAddressControl";
            this.Size = new System.Drawing.Size(667, 355);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// Raised after every handled selection change, even when the remembered row did not
        /// change; the sender is this control and the arguments are empty.
        /// </summary>
        public event AddressSelectedDelegate SelectedAddressChanged;
        
        public void Clear()
        {
            addressListView.Items.Clear();
            lastValidSelection = null;
            addressTable.Clear();
            // The view stays hidden until AddAddressData shows it again.
            this.addressListView.Visible = false;
        }

        // note that this will return null while there are 
        // no valid addresses in the view
        public AddressData GetSelectedAddressData()
        {
            if (lastValidSelection == null)
            {
                return null;
            }

            // The lookup uses the ListViewItem reference as the key, so only rows added through
            // AddAddressData resolve.
            return addressTable[lastValidSelection];
        }

        /// <summary>
        /// Marks the remembered row with Control colors so that it stays visibly marked even when
        /// the list view's own selection is empty.
        /// </summary>
        private void ColorizeIfLastSelected()
        {
            foreach (ListViewItem listViewItem in addressListView.Items)
            {
                if(listViewItem != lastValidSelection)
                {
                    listViewItem.BackColor = Color.FromKnownColor(KnownColor.Window);
                    listViewItem.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                } 
                else
                {
                    listViewItem.BackColor = Color.FromKnownColor(KnownColor.Control);
                    listViewItem.ForeColor = Color.FromKnownColor(KnownColor.ControlText);                
                }
            }
        }

        /// <summary>
        /// Clicking empty space leaves no row selected; the previously remembered row is then kept,
        /// or the first row is taken if none was remembered. For example, with rows A and B where B
        /// is selected, a deselect still leaves B current.
        /// </summary>
        private void addressListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(addressListView.Items.Count == 0)
            {
                lastValidSelection = null;
            }
            else if(addressListView.SelectedItems.Count == 0)
            {
                if (lastValidSelection == null)
                {
                    lastValidSelection = addressListView.Items[0];
                }
            } 
            else
            {
                lastValidSelection = addressListView.SelectedItems[0];
            }

            ColorizeIfLastSelected();
            
            if(SelectedAddressChanged != null)
            {
                SelectedAddressChanged(this, new EventArgs());
            }
        }

        #region AddressTable

        private ListViewItem lastValidSelection;
        /// <summary>
        /// Keyed by row object identity; Clear must empty this dictionary together with the view.
        /// </summary>
        private Dictionary<ListViewItem, AddressData> addressTable;

        public void AddAddressData(AddressData data)
        {
            // The sub-item order must match the column order set in InitializeComponent, where
            // FIPS comes before APN.
            ListViewItem listViewItem = new ListViewItem(new string[] {data.Street,
                data.City,
                data.State,
                data.Zip,
                data.Plus4,
                data.Fips,
                data.Apn,
                data.UnitType,
                data.UnitNumber});

            addressListView.Items.Add(listViewItem);           
            addressTable.Add(listViewItem, data);

            // Selecting the first row fires SelectedIndexChanged, which sets the remembered row
            // and raises the event.
            if(addressListView.Items.Count == 1)
            {
                addressListView.Items[0].Selected = true;
            }
            this.addressListView.Visible = true;
        }


        #endregion

        private ColumnHeader unitTypeColumnHeader;
        private ColumnHeader unitNumberColumnHeader;

        public SecondaryAddressControl()
        {
            InitializeComponent();
            addressTable = new Dictionary<ListViewItem, AddressData>();
            this.Dock = DockStyle.Fill;
            // Attached after InitializeComponent, because the list view only exists once that
            // method has run.
            addressListView.SelectedIndexChanged += new EventHandler(addressListView_SelectedIndexChanged);
            this.addressListView.Visible = false;
        }
    }

    /// <summary>
    /// Holds nine strings without any validation; any of them may be null.
    /// </summary>
    public class AddressData
    {
        public string Street;
        public string City;
        public string State;
        public string Zip;
        public string Plus4;
        public string Fips;
        public string Apn;
        public string UnitType;
        public string UnitNumber;

        public AddressData(string street, string city, string state, string zip, string plus4, string fips, string apn, string unitType, string unitNumber)
        {
            this.Street = street;
            this.City = city;
            this.State = state;
            this.Zip = zip;
            this.Plus4 = plus4;
            this.Fips = fips;
            this.Apn = apn;
            this.UnitType = unitType;
            this.UnitNumber = unitNumber;
        }
    }
}
