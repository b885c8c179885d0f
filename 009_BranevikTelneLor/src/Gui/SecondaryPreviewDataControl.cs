/*
 * Builds a WinForms panel holding two paged tables: the upper one shows transfer history for the
 * subject or for one chosen comparable sale, and the lower one shows data for every comparable
 * sale. The constructor derives itemsPerTab from the available width, fills the address combo box,
 * then builds both tables. Each table is built by InitListViews, which creates one page per
 * itemsPerTab columns, followed by one GetRow call per datum. GetRow uses a GetDataAndTitle branch
 * chain to produce a left-hand label plus one formatted value per record, and AddListViewItems
 * splits that row across the pages. Changing the combo selection clears the upper table and
 * rebuilds it from the stored comps or subject transfers, reusing the same itemsPerTab and font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Branevik.Gui;
using Branevik.FisProxyClient.FisService;

namespace Branevik.TelneLor.Gui
{
	public class SecondaryPreviewDataControl : UserControl
	{
		/// <summary>
		/// Width in pixels of every list column, the title column included, and also the width
		/// GetItemsPerTab charges for each comp beyond the first two.
		/// </summary>
		const int columnWidth = 150;

		/// <summary>
		/// Number of data columns shown per tab page in both tables; it is set once in the
		/// constructor, is never below 2, and drives page counts, column headers and row splitting.
		/// </summary>
		private readonly int itemsPerTab;
		/// <summary>
		/// Reference date that the Actual Age row is computed against.
		/// </summary>
		private readonly DateTime dateOfValue;

		private TabControl transferTabCtrl;
		private TabControl compTabCtrl;
		private ComboBox displayedAddressComboBox;

		/// <summary>
		/// Kept so the combo handler can later reach a chosen comp's PriorSales; index i here is
		/// listed as "Sale i+1".
		/// </summary>
		private readonly ComparableSale[] comps;
		/// <summary>
		/// Kept so selecting "Subject" again can rebuild the subject transfer table.
		/// </summary>
		private readonly Transfer[] transfers;
		/// <summary>
		/// Caller-supplied font handed to every list view built, including views rebuilt after a
		/// combo change.
		/// </summary>
		private readonly Font listViewFont;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer container only when one exists, then lets the base class dispose
		/// the child controls.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out a one-column table with two 50% rows: the transfer panel (label, address combo,
		/// tab control) on top and the comp panel (label, tab control) below. Both tab controls are
		/// anchored on all four sides, so they stretch with the panels; the helper labels and
		/// panels are locals, held only through the control tree.
		/// </summary>
		private void InitializeComponent( ) {
			this.displayedAddressComboBox = new System.Windows.Forms.ComboBox();
			this.transferTabCtrl = new System.Windows.Forms.TabControl();
			this.compTabCtrl = new System.Windows.Forms.TabControl();
			System.Windows.Forms.Label transferHistoryLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label compInfoLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.TableLayoutPanel layoutPanel = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.Panel transferHistoryPanel = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label displayedAddressLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel compPanel = new System.Windows.Forms.Panel();
			layoutPanel.SuspendLayout();
			transferHistoryPanel.SuspendLayout();
			compPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// transferHistoryLabel
			// 
			transferHistoryLabel.AutoSize = true;
			transferHistoryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			transferHistoryLabel.Location = new System.Drawing.Point(3, 11);
			transferHistoryLabel.Name = "transferHistoryLabel";
			transferHistoryLabel.Size = new System.Drawing.Size(119, 16);
			transferHistoryLabel.TabIndex = 84;
			transferHistoryLabel.Text = "Transfer History";
			// 
			// compInfoLabel
			// 
			compInfoLabel.AutoSize = true;
			compInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			compInfoLabel.Location = new System.Drawing.Point(3, 11);
			compInfoLabel.Name = "compInfoLabel";
			compInfoLabel.Size = new System.Drawing.Size(182, 16);
			compInfoLabel.TabIndex = 81;
			compInfoLabel.Text = "Sales Comparables Data";
			// 
			// layoutPanel
			// 
			layoutPanel.ColumnCount = 1;
			layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			layoutPanel.Controls.Add(transferHistoryPanel, 0, 0);
			layoutPanel.Controls.Add(compPanel, 0, 1);
			layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			layoutPanel.Location = new System.Drawing.Point(0, 0);
			layoutPanel.Name = "layoutPanel";
			layoutPanel.RowCount = 2;
			layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			layoutPanel.Size = new System.Drawing.Size(250, 345);
			layoutPanel.TabIndex = 83;
			// 
			// transferHistoryPanel
			// 
			transferHistoryPanel.Controls.Add(displayedAddressLabel);
			transferHistoryPanel.Controls.Add(this.displayedAddressComboBox);
			transferHistoryPanel.Controls.Add(transferHistoryLabel);
			transferHistoryPanel.Controls.Add(this.transferTabCtrl);
			transferHistoryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			transferHistoryPanel.Location = new System.Drawing.Point(3, 3);
			transferHistoryPanel.Name = "transferHistoryPanel";
			transferHistoryPanel.Size = new System.Drawing.Size(244, 166);
			transferHistoryPanel.TabIndex = 82;
			// 
			// displayedAddressLabel
			// 
			displayedAddressLabel.AutoSize = true;
			displayedAddressLabel.Location = new System.Drawing.Point(3, 43);
			displayedAddressLabel.Name = "displayedAddressLabel";
			displayedAddressLabel.Size = new System.Drawing.Size(94, 13);
			displayedAddressLabel.TabIndex = 86;
			displayedAddressLabel.Text = "Displayed Address";
			// 
			// displayedAddressComboBox
			// 
			this.displayedAddressComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.displayedAddressComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.displayedAddressComboBox.FormattingEnabled = true;
			this.displayedAddressComboBox.Location = new System.Drawing.Point(103, 40);
			this.displayedAddressComboBox.MaximumSize = new System.Drawing.Size(143, 0);
			this.displayedAddressComboBox.Name = "displayedAddressComboBox";
			this.displayedAddressComboBox.Size = new System.Drawing.Size(135, 21);
			this.displayedAddressComboBox.TabIndex = 83;
            // 
            // transferTabCtrl
            // 
            this.transferTabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.transferTabCtrl.Location = new System.Drawing.Point(3, 64);
            this.transferTabCtrl.MinimumSize = new System.Drawing.Size(0, 100);
            this.transferTabCtrl.Multiline = true;
            this.transferTabCtrl.Name = "transferTabCtrl";
            this.transferTabCtrl.SelectedIndex = 0;
            this.transferTabCtrl.Size = new System.Drawing.Size(238, 100);
            this.transferTabCtrl.TabIndex = 85;
            // 
            // compPanel
            // 
            compPanel.Controls.Add(this.compTabCtrl);
            compPanel.Controls.Add(compInfoLabel);
            compPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            compPanel.Location = new System.Drawing.Point(3, 175);
            compPanel.Name = "compPanel";
            compPanel.Size = new System.Drawing.Size(244, 167);
            compPanel.TabIndex = 84;
            // 
            // compTabCtrl
            // 
            this.compTabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.compTabCtrl.Location = new System.Drawing.Point(3, 33);
            this.compTabCtrl.MinimumSize = new System.Drawing.Size(0, 100);
            this.compTabCtrl.Multiline = true;
            this.compTabCtrl.Name = "compTabCtrl";
            this.compTabCtrl.SelectedIndex = 0;
            this.compTabCtrl.Size = new System.Drawing.Size(238, 131);
            this.compTabCtrl.TabIndex = 85;
            // 
            // SecondaryPreviewDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(layoutPanel);
            this.Name = "SecondaryPreviewDataControl";
            this.Size = new System.Drawing.Size(250, 345);
            layoutPanel.ResumeLayout(false);
            transferHistoryPanel.ResumeLayout(false);
            transferHistoryPanel.PerformLayout();
            compPanel.ResumeLayout(false);
            compPanel.PerformLayout();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// retrieve the given piece of data for the given comp
		/// uses the enumerated type CompDataId to specify which piece of info to retrieve
		/// </summary>
		/// <param name="comp"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetData( ComparableSale comp, CompDataId id ) {
			// Runs the shared branch chain and keeps only the value, discarding the label.
			string data, title;
			GetDataAndTitle( comp, id, out data, out title );

			return data;
		}

		/// <summary>
		/// get the title / label for the given datum id
		/// the returned string is the label that appears in the left-most column of the comps table
		/// this string should be the string associated with the given CompDataId in the enum CompDataId
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetTitle( CompDataId id ) {
			// The blank ComparableSale exists only so the shared branch chain can run; its data
			// output is discarded and only the label is returned.
			ComparableSale comp = new ComparableSale( );

			string data, title;
			GetDataAndTitle( comp, id, out data, out title );

			return title;
		}

		/// <summary>
		/// this method is called by GetData and GetTitle, to avoid writing the switch twice
		/// </summary>
		/// <param name="comp"></param>
		/// <param name="id"></param>
		/// <param name="data"></param>
		/// <param name="title"></param>
		private void GetDataAndTitle( ComparableSale comp, CompDataId id, out string data, out string title ) {
			// Each branch assigns both outputs: text fields are null-checked first so null stays
			// null, then converted or parsed; numeric and code fields pass through unchanged.
			// Adding a CompDataId member needs a branch here, or the first GetRow call for it
			// reaches the throw at the end.
			if( id == CompDataId.ActualAge ) {
				if( comp.YearBuilt == null ) {
					data = null;
				}
				else {
					// Actual Age is derived from the year built together with dateOfValue, so the
					// same comp can show different ages for different valuation dates.
					data = FisDataParser.ParseActualAge( comp.YearBuilt, dateOfValue );
				}
				title = "Actual Age";
			}
			else if( id == CompDataId.Address ) {
				if( comp.SiteAddress == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.SiteAddress );
				}
				title = "Address Line 1";
			}
			else if( id == CompDataId.Apn ) {
				if( comp.APN == null ) {
					data = null;
				}
				else {
					data = FisDataParser.ParseCompApn( comp.APN );
				}
				title = "APN";
			}
			else if( id == CompDataId.AssessmentValue ) {
				data = comp.AssessmentValue;
				title = "Assessment Value";
			}
			else if( id == CompDataId.Baths ) {
				data = comp.Baths;
				title = "Bath Count";
			}
			else if( id == CompDataId.Bedrooms ) {
				data = comp.Bedrooms;
				title = "Bedroom Count";
			}
			else if( id == CompDataId.Block ) {
				data = comp.Block;
				title = "Block";
			}
			else if( id == CompDataId.Buyer1FName ) {
				if( comp.Buyer1FName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Buyer1FName );
				}
				title = "Buyer 1 First Name";
			}
			else if( id == CompDataId.Buyer1LName ) {
				if( comp.Buyer1LName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Buyer1LName );
				}
				title = "Buyer 1 Last Name";
			}
			else if( id == CompDataId.Buyer2FName ) {
				if( comp.Buyer2FName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Buyer2FName );
				}
				title = "Buyer 2 First Name";
			}
			else if( id == CompDataId.Buyer2LName ) {
				if( comp.Buyer2LName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Buyer2LName );
				}
				title = "Buyer 2 Last Name";
			}
			else if( id == CompDataId.City ) {
				if( comp.SiteCity == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.SiteCity );
				}
				title = "City";
			}
			else if( id == CompDataId.CityMuniTwp ) {
				if( comp.CityMuniTwp == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.CityMuniTwp );
				}
				title = "City / Muni / Twp";
			}
			else if( id == CompDataId.District ) {
				if( comp.District == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.District );
				}
				title = "District";
			}
			else if( id == CompDataId.DocumentNumber ) {
				data = comp.DocumentNumber;
				title = "Document Number";
			}
			else if( id == CompDataId.DocumentType ) {
				if( comp.DocumentType == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.DocumentType );
				}
				title = "Document Type";
			}
			else if( id == CompDataId.GLA ) {
				// The GLA row reads BuildingArea.
				data = comp.BuildingArea;
				title = "GLA";
			}
			else if( id == CompDataId.LandLot ) {
				data = comp.LandLot;
				title = "Land Lot";
			}
			else if( id == CompDataId.Latitude ) {
				data = comp.Latitude;
				title = "Latitude";
			}
			else if( id == CompDataId.LegalBriefDescription ) {
				if( comp.LegalBriefDescription == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.LegalBriefDescription );
				}
				title = "Legal Brief Description";
			}
			else if( id == CompDataId.LenderName ) {
				if( comp.LenderName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.LenderName );
				}
				title = "Lender Name";
			}
			else if( id == CompDataId.Loan1Amount ) {
				data = comp.Loan1Amount;
				title = "Loan 1 Amount";
			}
			else if( id == CompDataId.Longitude ) {
				data = comp.Longitude;
				title = "Longitude";
			}
			else if( id == CompDataId.LotCode ) {
				data = comp.LotCode;
				title = "Lot Code";
			}
			else if( id == CompDataId.LotNumber ) {
				data = comp.LotNumber;
				title = "Lot Number";
			}
			else if( id == CompDataId.LotSize ) {
				data = comp.LotSize;
				title = "Lot Size";
			}
			else if( id == CompDataId.MapRef ) {
				data = comp.MapRef;
				title = "Map Reference";
			}
			else if( id == CompDataId.PhaseNumber ) {
				data = comp.PhaseNumber;
				title = "Phase Number";
			}
			else if( id == CompDataId.Plus4 ) {
				// Plus4 reads SiteZip4, not SiteZip.
				data = comp.SiteZip4;
				title = "Plus4";
			}
			else if( id == CompDataId.Pool ) {
				data = comp.Pool;
				title = "Pool";
			}
			else if( id == CompDataId.PriceCode ) {
				data = comp.PriceCode;
				title = "Price Code";
			}
			else if( id == CompDataId.PricePerSqft ) {
				data = comp.PricePerSQFT;
				title = "Price Per Square Foot";
			}
			else if( id == CompDataId.Proximity ) {
				if( comp.Proximity == null ) {
					data = null;
				}
				else {
					data = FisDataParser.ParseProximity( comp.Proximity );
				}
				title = "Proximity";
			}
			else if( id == CompDataId.RecordingDate ) {
				if( comp.RecordingDate == null ) {
					data = null;
				}
				else {
					data = FisDataParser.ParseDate( comp.RecordingDate );
				}
				// The comp table labels RecordingDate as "Date of Sale", while both transfer
				// tables label it "Recording Date".
				title = "Date of Sale";
			}
			else if( id == CompDataId.SalePrice ) {
				if( comp.SalePrice == null ) {
					data = null;
				}
				else {
					// Sale price is passed through RemoveMeaninglessZeros rather than shown raw;
					// TotalRooms below gets the same treatment.
					data = FisDataParser.RemoveMeaninglessZeros( comp.SalePrice );
				}
				title = "Sale Price";
			}
			else if( id == CompDataId.Section ) {
				data = comp.Section;
				title = "Section";
			}
			else if( id == CompDataId.SecTwpRngMer ) {
				if( comp.SecTwpRngMer == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.SecTwpRngMer );
				}
				title = "Sec / Twp / Rng / Mer";
			}
			else if( id == CompDataId.Seller1FName ) {
				if( comp.Seller1FName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Seller1FName );
				}
				title = "Seller 1 First Name";
			}
			else if( id == CompDataId.Seller1LName ) {
				if( comp.Seller1LName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Seller1LName );
				}
				title = "Seller 1 Last Name";
			}
			else if( id == CompDataId.Seller2FName ) {
				if( comp.Seller2FName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Seller2FName );
				}
				title = "Seller 2 First Name";
			}
			else if( id == CompDataId.Seller2LName ) {
				if( comp.Seller2LName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.Seller2LName );
				}
				title = "Seller 2 Last Name";
			}
			else if( id == CompDataId.SiteUnit ) {
				data = comp.SiteUnit;
				title = "Site Unit";
			}
			else if( id == CompDataId.SiteUnitType ) {
				if( comp.SiteUnitType == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.SiteUnitType );
				}
				title = "Site Unit Type";
			}
			else if( id == CompDataId.State ) {
				if( comp.SiteState == null ) {
					data = null;
				}
				else {
					// The state is trimmed first so the length test ignores padding; a
					// two-character result such as "TX" keeps its case, while anything longer goes
					// through ConvertToPascalCase.
					data = comp.SiteState.Trim( );

					if( data.Length > 2 ) {
						data = Util.StringUtility.ConvertToPascalCase( data );
					}
				}
				title = "State";
			}
			else if( id == CompDataId.SubdivisionName ) {
				if( comp.SubdivisionName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.SubdivisionName );
				}
				title = "Subdivision Name";
			}
			else if( id == CompDataId.TotalRooms ) {
				if( comp.TotalRooms == null ) {
					data = null;
				}
				else {
					data = FisDataParser.RemoveMeaninglessZeros( comp.TotalRooms );
				}
				title = "Total Room Count";
			}
			else if( id == CompDataId.TractNumber ) {
				data = comp.TractNumber;
				title = "Tract Number";
			}
			else if( id == CompDataId.Unit ) {
				data = comp.Unit;
				title = "Unit";
			}
			else if( id == CompDataId.UseCodeDescription ) {
				if( comp.UseCodeDescription == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( comp.UseCodeDescription );
				}
				title = "Use Code Description";
			}
			else if( id == CompDataId.YearBuilt ) {
				data = comp.YearBuilt;
				title = "Year Built";
			}
			else if( id == CompDataId.Zip ) {
				data = comp.SiteZip;
				title = "Zip";
			}
			else {
				// Any id without a branch ends up here, so a missing branch fails loudly instead
				// of producing an empty row.
				throw new ApplicationException( "Invalid CompDataId:  " + id );
			}
		}

		/// <summary>
		/// Retrieve the given datum from each comp, and add it as a row in the comps table.
		/// </summary>
		/// <param name="views"></param>
		/// <param name="comps"></param>
		/// <param name="id"></param>
		private void GetRow( ListView[] views, ComparableSale[] comps, CompDataId id ) {
			// Slot 0 holds the label and slot i+1 holds comp i; for three comps the array is
			// [label, c1, c2, c3].
			string[] elements = new string[comps.Length + 1];		// add one for the title column

			elements[0] = GetTitle( id );

			for( int i = 0; i < comps.Length; i++ ) {
				// Values are filled in comp order, so the column order matches the "Sale n"
				// headers built by InitListViews.
				elements[i + 1] = GetData( comps[i], id );
			}

			// One call adds one row to every page, so rows appear in the order InitComps calls
			// GetRow.
			AddListViewItems( views, elements );
		}

		/// <summary>
		/// Add items to the ListView[].
		/// Each item corresponds to a row in the table; each view in the list corresponds to one tab showin multiple comps.
		/// </summary>
		/// <param name="views"></param>
		/// <param name="elements"></param>
		private void AddListViewItems( ListView[] views, string[] elements ) {

			// Each page gets its own ListViewItem that repeats the label, so every page shows the
			// left column in full.
			for( int view = 0; view < views.Length; view++ ) {
				ListViewItem item = new ListViewItem( elements[0] );			// add the first element as the item title

				// Page v takes elements v*itemsPerTab+1 onward, at most itemsPerTab of them. With
				// 5 comps and itemsPerTab 2, page 0 gets elements 1–2, page 1 gets 3–4 and page 2
				// gets only 5, where the index bound stops the loop early.
				for( int index = view * itemsPerTab + 1, count = 0; count < itemsPerTab && index < elements.Length; index++, count++ ) {
					item.SubItems.Add( elements[index] );
				}
				views[view].Items.Add( item );
			}
		}

		/// <summary>
		/// init the comps tab control according to just how many comps we return
		/// </summary>
		/// <param name="tabCtrl"></param>
		/// <param name="dataColumnCount"></param>
		/// <param name="listViewFont"></param>
		private ListView[] InitListViews( TabControl tabCtrl, int dataColumnCount, Font listViewFont, string columnHeaderPrefix ) {
			// Disposes the previous pages first; this matters when the combo handler rebuilds the
			// transfer table, which otherwise would gain extra pages on every change.
			ClearChildren( tabCtrl );

			// Rounds up so a partial last page still appears: 5 columns at 2 per tab gives 2.5,
			// which becomes 3 pages. A count of 0 would give no pages, but both callers route
			// empty input to InitEmptyTabCtrl before reaching here.
			int tabCount = ( int )System.Math.Ceiling( ( double )dataColumnCount / ( double )itemsPerTab );

			// The array is created as EditableListView[] and returned as ListView[] through array
			// covariance; storing a plain ListView into it would throw ArrayTypeMismatchException.
			ListView[] views = new EditableListView[tabCount];

			for( int i = 0; i < tabCount; i++ ) {
				EditableListView view = new EditableListView( );
				view.DefaultColumnText = "▼ Select a Comparable ▼";
				view.Font = new Font( "Times New Roman", 9, FontStyle.Regular, GraphicsUnit.Point, ( ( byte )( 0 ) ) );
				view.ReadOnly = true;
				view.CheckBoxes = false;
				view.Dock = DockStyle.Fill;
				// The first column has an empty header and holds the row labels from elements[0].
				view.Columns.Add( string.Empty, columnWidth );
				view.BorderStyle = BorderStyle.None;
				view.ShowItemToolTips = true;
				view.FullRowSelect = true;
				view.GridLines = true;
				view.HeaderStyle = ColumnHeaderStyle.Nonclickable;
				view.HideSelection = true;
				view.ShowItemToolTips = true;
				view.TabStop = false;
				view.View = View.Details;
				// The font set above is released once the caller's replaces it.
				using( view.Font ) {
					view.Font = listViewFont;
				}
				int remainingDataColumns;
				// Columns still unplaced before this page; with 5 columns, itemsPerTab 2 and page
				// i=2 this is 5-4=1.
				remainingDataColumns = dataColumnCount - ( i * itemsPerTab );

				int columnsInCurrentPage;
				// Caps the page at itemsPerTab, so only the last page can be narrower.
				if( remainingDataColumns > itemsPerTab ) {
					columnsInCurrentPage = itemsPerTab;
				}
				else {
					columnsInCurrentPage = remainingDataColumns;
				}

				for( int j = 1; j <= columnsInCurrentPage; j++ ) {
					int columnIndex = i * itemsPerTab;
					// Headers continue numbering across pages: page 0 shows "Sale 1", "Sale 2" and
					// page 1 shows "Sale 3", "Sale 4", matching the element split in
					// AddListViewItems.
					string columnHeader = string.Format( "{0} {1}", columnHeaderPrefix, j + columnIndex );
					view.Columns.Add( columnHeader, columnWidth );
				}

				views[i] = view;

				// Page titles are 1-based.
				string tabTitle = "Page " + ( i + 1 );
				TabPage tabPage = new TabPage( tabTitle );
				tabPage.Controls.Add( view );
				tabCtrl.TabPages.Add( tabPage );
			}

			return views;
		}

		/// <summary>
		/// init either the comps tab control or the transfers tab control to a state indicating that there is no data to be displayed for that control
		/// </summary>
		/// <param name="tabCtrl">the tab control to be initialized</param>
		/// <param name="message">the message to be displayed, indicating that there is no data to be displayed</param>
		private void InitEmptyTabCtrl( TabControl tabCtrl, string message ) {
			// Replaces any previous pages with a single "Page 1" page that holds only a centred
			// bold message label filling the page.
			ClearChildren( tabCtrl );

			Label l = new Label( );
			l.Dock = DockStyle.Fill;
			l.TextAlign = ContentAlignment.MiddleCenter;
			l.Text = message;
			// Builds a bold copy of the label's current font rather than naming a typeface.
			l.Font = new Font( l.Font, FontStyle.Bold );
			l.BackColor = Color.FromKnownColor( KnownColor.ControlLightLight );
			l.ForeColor = Color.FromKnownColor( KnownColor.ControlText );

			string tabTitle = "Page 1";
			TabPage tabPage = new TabPage( tabTitle );
			tabPage.Controls.Add( l );
			tabCtrl.TabPages.Add( tabPage );
		}

		/// <summary>
		/// A null or empty array shows "No Comparable Data Found" instead of a table.
		/// </summary>
		private void InitComps( ComparableSale[] comps, Font listViewFont ) {
			if( comps == null || comps.Length == 0 ) {
				InitEmptyTabCtrl( compTabCtrl, "No Comparable Data Found" );
				return;
			}

			// The "Sale" prefix and 1-based numbering match the combo entries, so header "Sale 3"
			// and combo entry "Sale 3" both refer to comps[2].
			ListView[] views = InitListViews( compTabCtrl, comps.Length, listViewFont, "Sale" );

			// Each call adds one row, so the order of these calls is the top-to-bottom row order;
			// enum order plays no part.
			GetRow( views, comps, CompDataId.Address );
			GetRow( views, comps, CompDataId.SiteUnit );
			GetRow( views, comps, CompDataId.SiteUnitType );
			GetRow( views, comps, CompDataId.City );
			GetRow( views, comps, CompDataId.State );
			GetRow( views, comps, CompDataId.Zip );
			GetRow( views, comps, CompDataId.Plus4 );
			GetRow( views, comps, CompDataId.Apn );
			GetRow( views, comps, CompDataId.Proximity );
			GetRow( views, comps, CompDataId.YearBuilt );
			GetRow( views, comps, CompDataId.ActualAge );
			GetRow( views, comps, CompDataId.RecordingDate );
			GetRow( views, comps, CompDataId.Baths );
			GetRow( views, comps, CompDataId.Bedrooms );
			GetRow( views, comps, CompDataId.TotalRooms );
			GetRow( views, comps, CompDataId.Pool );
			GetRow( views, comps, CompDataId.GLA );
			GetRow( views, comps, CompDataId.SalePrice );
			GetRow( views, comps, CompDataId.PricePerSqft );
			GetRow( views, comps, CompDataId.PriceCode );
			GetRow( views, comps, CompDataId.AssessmentValue );
			GetRow( views, comps, CompDataId.DocumentNumber );
			GetRow( views, comps, CompDataId.DocumentType );
			GetRow( views, comps, CompDataId.UseCodeDescription );
			GetRow( views, comps, CompDataId.LotCode );
			GetRow( views, comps, CompDataId.LotNumber );
			GetRow( views, comps, CompDataId.Block );
			GetRow( views, comps, CompDataId.Section );
			GetRow( views, comps, CompDataId.District );
			GetRow( views, comps, CompDataId.LandLot );
			GetRow( views, comps, CompDataId.Unit );
			GetRow( views, comps, CompDataId.CityMuniTwp );
			GetRow( views, comps, CompDataId.SubdivisionName );
			GetRow( views, comps, CompDataId.PhaseNumber );
			GetRow( views, comps, CompDataId.TractNumber );
			GetRow( views, comps, CompDataId.LegalBriefDescription );
			GetRow( views, comps, CompDataId.SecTwpRngMer );
			GetRow( views, comps, CompDataId.MapRef );
			GetRow( views, comps, CompDataId.Buyer1FName );
			GetRow( views, comps, CompDataId.Buyer1LName );
			GetRow( views, comps, CompDataId.Buyer2FName );
			GetRow( views, comps, CompDataId.Buyer2LName );
			GetRow( views, comps, CompDataId.Seller1FName );
			GetRow( views, comps, CompDataId.Seller1LName );
			GetRow( views, comps, CompDataId.Seller2FName );
			GetRow( views, comps, CompDataId.Seller2LName );
			GetRow( views, comps, CompDataId.LenderName );
			GetRow( views, comps, CompDataId.Loan1Amount );
			GetRow( views, comps, CompDataId.Latitude );
			GetRow( views, comps, CompDataId.Longitude );
		}

		/// <summary>
		/// retrieve the given piece of data for the given transfer
		/// uses the enumerated type CompTransferDataId to specify which piece of info to retrieve
		/// </summary>
		/// <param name="sale"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetData( PriorSale sale, CompTransferDataId id ) {
			// Value-only wrapper over the PriorSale branch chain, used once per transfer in
			// GetRow.
			string data, title;
			GetDataAndTitle( sale, id, out data, out title );

			return data;
		}

		/// <summary>
		/// get the title / label for the given datum id
		/// the returned string is the label that appears in the left-most column of the transfers table
		/// this string should be the string associated with the given CompTransferDataId in the enum CompTransferDataId
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetTitle( CompTransferDataId id ) {
			// As with comps, the blank PriorSale only lets the branch chain yield a label; its
			// data output is thrown away.
			PriorSale sale = new PriorSale( );

			string data, title;
			GetDataAndTitle( sale, id, out data, out title );

			return title;
		}

		/// <summary>
		/// this method is called by GetData and GetTitle, to avoid writing the switch twice
		/// </summary>
		/// <param name="sale"></param>
		/// <param name="id"></param>
		/// <param name="data"></param>
		/// <param name="title"></param>
		private void GetDataAndTitle( PriorSale sale, CompTransferDataId id, out string data, out string title ) {
			// Names and sale price for comp transfers pass through unchanged with no case
			// conversion; only RecordingDate is parsed, and only when it is not null.
			if( id == CompTransferDataId.Buyer1FirstName ) {
				data = sale.Buyer1FirstName;
				title = "Buyer 1 First Name";
			}
			else if( id == CompTransferDataId.Buyer1LastName ) {
				data = sale.Buyer1LastName;
				title = "Buyer 1 Last Name";
			}
			else if( id == CompTransferDataId.Buyer2FirstName ) {
				data = sale.Buyer2FirstName;
				title = "Buyer 2 First Name";
			}
			else if( id == CompTransferDataId.Buyer2LastName ) {
				data = sale.Buyer2LastName;
				title = "Buyer 2 Last Name";
			}
			else if( id == CompTransferDataId.RecordingDate ) {
				if( sale.RecordingDate == null ) {
					data = null;
				}
				else {
					data = FisDataParser.ParseDate( sale.RecordingDate );
				}
				title = "Recording Date";
			}
			else if( id == CompTransferDataId.SalePrice ) {
				data = sale.SalePrice;
				title = "Sale Price";
			}
			else if( id == CompTransferDataId.Seller1FirstName ) {
				data = sale.Seller1FirstName;
				title = "Seller 1 First Name";
			}
			else if( id == CompTransferDataId.Seller1LastName ) {
				data = sale.Seller1LastName;
				title = "Seller 1 Last Name";
			}
			else if( id == CompTransferDataId.Seller2FirstName ) {
				data = sale.Seller2FirstName;
				title = "Seller 2 First Name";
			}
			else if( id == CompTransferDataId.Seller2LastName ) {
				data = sale.Seller2LastName;
				title = "Seller 2 Last Name";
			}
			else {
				// Reached by any CompTransferDataId value that has no branch above.
				throw new ApplicationException( "Invalid CompTransferDataId:  " + id );
			}
		}

		/// <summary>
		/// Retrieve the given datum from each transfer, and add it as a row in the transfers table.
		/// </summary>
		/// <param name="views"></param>
		/// <param name="transfers"></param>
		/// <param name="id"></param>
		private void GetRow( ListView[] views, PriorSale[] transfers, CompTransferDataId id ) {
			// Same row building as the comp version: slot 0 is the label, slot i+1 is transfer i,
			// and the row is split across pages by AddListViewItems.
			string[] elements = new string[transfers.Length + 1];		// add one for the title column

			elements[0] = GetTitle( id );

			for( int i = 0; i < transfers.Length; i++ ) {
				elements[i + 1] = GetData( transfers[i], id );
			}

			AddListViewItems( views, elements );
		}

		/// <summary>
		/// Fills the shared transfer table with one comp's prior sales; it is called only from the
		/// combo handler, and null or empty input shows "No Transfers".
		/// </summary>
		private void InitCompTransfers( PriorSale[] transfers, Font listViewFont ) {
			if( transfers == null || transfers.Length == 0 ) {
				InitEmptyTabCtrl( transferTabCtrl, "No Transfers" );
				return;
			}

			// Uses the same transfer tab control and "Transfer" prefix as the subject history,
			// replacing whatever was shown there.
			ListView[] views = InitListViews( transferTabCtrl, transfers.Length, listViewFont, "Transfer" );

			GetRow( views, transfers, CompTransferDataId.RecordingDate );
			GetRow( views, transfers, CompTransferDataId.SalePrice );
			GetRow( views, transfers, CompTransferDataId.Buyer1FirstName );
			GetRow( views, transfers, CompTransferDataId.Buyer1LastName );
			GetRow( views, transfers, CompTransferDataId.Buyer2FirstName );
			GetRow( views, transfers, CompTransferDataId.Buyer2LastName );
			GetRow( views, transfers, CompTransferDataId.Seller1FirstName );
			GetRow( views, transfers, CompTransferDataId.Seller1LastName );
			GetRow( views, transfers, CompTransferDataId.Seller2FirstName );
			GetRow( views, transfers, CompTransferDataId.Seller2LastName );
		}

		/// <summary>
		/// retrieve the given piece of data for the given transfer
		/// uses the enumerated type SubjectTransferDataId to specify which piece of info to retrieve
		/// </summary>
		/// <param name="xfer"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetData( Transfer xfer, SubjectTransferDataId id ) {
			// Value-only wrapper over the Transfer branch chain.
			string data, title;
			GetDataAndTitle( xfer, id, out data, out title );

			return data;
		}

		/// <summary>
		/// get the title / label for the given datum id
		/// the returned string is the label that appears in the left-most column of the transfers table
		/// this string should be the string associated with the given SubjectTransferDataId in the enum SubjectTransferDataId
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetTitle( SubjectTransferDataId id ) {
			// The blank Transfer is only a vehicle for obtaining the row label.
			Transfer xfer = new Transfer( );

			string data, title;
			GetDataAndTitle( xfer, id, out data, out title );

			return title;
		}

		/// <summary>
		/// this method is called by GetData and GetTitle, to avoid writing the switch twice
		/// </summary>
		/// <param name="xfer"></param>
		/// <param name="id"></param>
		/// <param name="data"></param>
		/// <param name="title"></param>
		private void GetDataAndTitle( Transfer xfer, SubjectTransferDataId id, out string data, out string title ) {
			// Subject transfers mix three treatments: names, addresses and types go through
			// ConvertToPascalCase, dates go through ParseDate, and IDs, codes and amounts pass
			// through raw; each converted field is null-checked first.
			if( id == SubjectTransferDataId.Book ) {
				data = xfer.Book;
				title = "Book";
			}
			else if( id == SubjectTransferDataId.BuyerId ) {
				data = xfer.BuyerID;
				title = "Buyer ID";
			}
			else if( id == SubjectTransferDataId.BuyerMailAddress ) {
				if( xfer.BuyerMailAddress == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.BuyerMailAddress );
				}
				title = "Buyer Mail Address";
			}
			else if( id == SubjectTransferDataId.BuyerMailCareOfName ) {
				if( xfer.BuyerMailCareOfName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.BuyerMailCareOfName );
				}
				title = "Buyer Mail Care of Name";
			}
			else if( id == SubjectTransferDataId.BuyerMailCity ) {
				if( xfer.BuyerMailCity == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.BuyerMailCity );
				}
				title = "Buyer Mail City";
			}
			else if( id == SubjectTransferDataId.BuyerMailState ) {
				if( xfer.BuyerMailState == null ) {
					data = null;
				}
				else {
					// Same rule as the comp State row: trimmed, with two-letter codes left as they
					// are and longer names case-converted.
					data = xfer.BuyerMailState.Trim( );

					if( data.Length > 2 ) {
						data = Util.StringUtility.ConvertToPascalCase( data );
					}
				}
				title = "Buyer Mail State";
			}
			else if( id == SubjectTransferDataId.BuyerMailUnit ) {
				if( xfer.BuyerMailUnit == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.BuyerMailUnit );
				}
				title = "Buyer Mail Unit";
			}
			else if( id == SubjectTransferDataId.BuyerMailUnitType ) {
				if( xfer.BuyerMailUnitType == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.BuyerMailUnitType );
				}
				title = "Buyer Mail Unit Type";
			}
			else if( id == SubjectTransferDataId.BuyerMailZip ) {
				data = xfer.BuyerMailZip;
				title = "Buyer Mail Zip";
			}
			else if( id == SubjectTransferDataId.BuyerName ) {
				if( xfer.BuyerName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.BuyerName );
				}
				title = "Buyer Name";
			}
			else if( id == SubjectTransferDataId.BuyerVesting ) {
				if( xfer.BuyerVesting == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.BuyerVesting );
				}
				title = "Buyer Vesting";
			}
			else if( id == SubjectTransferDataId.DocumentNumber ) {
				data = xfer.DocumentNumber;
				title = "Document Number";
			}
			else if( id == SubjectTransferDataId.DocumentType ) {
				if( xfer.DocumentType == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.DocumentType );
				}
				title = "Document Type";
			}
			else if( id == SubjectTransferDataId.DocumentTypeCode ) {
				data = xfer.DocumentTypeCode;
				title = "Document Type Code";
			}
			else if( id == SubjectTransferDataId.LenderName ) {
				if( xfer.LenderName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.LenderName );
				}
				title = "Lender Name";
			}
			else if( id == SubjectTransferDataId.LenderType ) {
				if( xfer.LenderType == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.LenderType );
				}
				title = "Lender Type";
			}
			else if( id == SubjectTransferDataId.Loan1Amount ) {
				data = xfer.Loan1Amount;
				title = "Loan 1 Amount";
			}
			else if( id == SubjectTransferDataId.Loan1DueDate ) {
				if( xfer.Loan1DueDate == null ) {
					data = null;
				}
				else {
					// Loan due dates are parsed the same way as recording dates.
					data = FisDataParser.ParseDate( xfer.Loan1DueDate );
				}
				title = "Loan 1 Due Date";
			}
			else if( id == SubjectTransferDataId.Loan1Rate ) {
				data = xfer.Loan1Rate;
				title = "Loan 1 Rate";
			}
			else if( id == SubjectTransferDataId.Loan1Type ) {
				if( xfer.Loan1Type == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.Loan1Type );
				}
				title = "Loan 1 Type";
			}
			else if( id == SubjectTransferDataId.Loan2Amount ) {
				data = xfer.Loan2Amount;
				title = "Loan 2 Amount";
			}
			else if( id == SubjectTransferDataId.MortDoc ) {
				if( xfer.MortDoc == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.MortDoc );
				}
				title = "Mortgage Doc";
			}
			else if( id == SubjectTransferDataId.MultiApn ) {
				data = xfer.MultiAPN;
				title = "Multi APN";
			}
			else if( id == SubjectTransferDataId.Page ) {
				data = xfer.Page;
				title = "Page";
			}
			else if( id == SubjectTransferDataId.RecordingDate ) {
				if( xfer.RecordingDate == null ) {
					data = null;
				}
				else {
					data = FisDataParser.ParseDate( xfer.RecordingDate );
				}
				title = "Recording Date";
			}
			else if( id == SubjectTransferDataId.SalePrice ) {
				data = xfer.SalePrice;
				title = "Sale Price";
			}
			else if( id == SubjectTransferDataId.SalePriceCode ) {
				data = xfer.SalePriceCode;
				title = "Sale Price Code";
			}
			else if( id == SubjectTransferDataId.SaleType ) {
				data = xfer.SaleType;
				title = "Sale Type";
			}
			else if( id == SubjectTransferDataId.SellerId ) {
				data = xfer.SellerID;
				title = "Seller ID";
			}
			else if( id == SubjectTransferDataId.SellerName ) {
				if( xfer.SellerName == null ) {
					data = null;
				}
				else {
					data = Util.StringUtility.ConvertToPascalCase( xfer.SellerName );
				}
				title = "Seller Name";
			}
			else if( id == SubjectTransferDataId.TypeCD ) {
				data = xfer.TypeCD;
				title = "Type CD";
			}
			else if( id == SubjectTransferDataId.TypeFinancing ) {
				data = xfer.TypeFinancing;
				title = "Type Financing";
			}
			else {
				// Reached by any SubjectTransferDataId value that has no branch above.
				throw new ApplicationException( "Invalid SubjectTransferDataId:  " + id );
			}
		}

		/// <summary>
		/// Retrieve the given datum from each transfer, and add it as a row in the transfers table.
		/// </summary>
		/// <param name="views"></param>
		/// <param name="transfers"></param>
		/// <param name="id"></param>
		private void GetRow( ListView[] views, Transfer[] transfers, SubjectTransferDataId id ) {
			// Identical shape to the other GetRow overloads, with the label in slot 0 and one
			// value per subject transfer after it.
			string[] elements = new string[transfers.Length + 1];		// add one for the title column

			elements[0] = GetTitle( id );

			for( int i = 0; i < transfers.Length; i++ ) {
				elements[i + 1] = GetData( transfers[i], id );
			}

			AddListViewItems( views, elements );
		}

		/// <summary>
		/// fill out the transfers table with the subject's transfer history
		/// </summary>
		/// <param name="transfers"></param>
		private void InitSubjectTransfers( Transfer[] transfers, Font listViewFont ) {
			// if no transfers are returned, display a message in the data area
			if( transfers == null || transfers.Length == 0 ) {
				InitEmptyTabCtrl( transferTabCtrl, "No Transfers" );

				return;
			}

			// Builds pages for the subject's transfers; with itemsPerTab 2, seven transfers give
			// four pages.
			ListView[] views = InitListViews( transferTabCtrl, transfers.Length, listViewFont, "Transfer" );

			// The call order here sets the row order of the subject transfer table.
			GetRow( views, transfers, SubjectTransferDataId.RecordingDate );
			GetRow( views, transfers, SubjectTransferDataId.DocumentNumber );
			GetRow( views, transfers, SubjectTransferDataId.DocumentType );
			GetRow( views, transfers, SubjectTransferDataId.DocumentTypeCode );
			GetRow( views, transfers, SubjectTransferDataId.Book );
			GetRow( views, transfers, SubjectTransferDataId.Page );
			GetRow( views, transfers, SubjectTransferDataId.MultiApn );
			GetRow( views, transfers, SubjectTransferDataId.Loan1DueDate );
			GetRow( views, transfers, SubjectTransferDataId.Loan1Amount );
			GetRow( views, transfers, SubjectTransferDataId.Loan1Type );
			GetRow( views, transfers, SubjectTransferDataId.Loan1Rate );
			GetRow( views, transfers, SubjectTransferDataId.MortDoc );
			GetRow( views, transfers, SubjectTransferDataId.LenderName );
			GetRow( views, transfers, SubjectTransferDataId.LenderType );
			GetRow( views, transfers, SubjectTransferDataId.TypeCD );
			GetRow( views, transfers, SubjectTransferDataId.TypeFinancing );
			GetRow( views, transfers, SubjectTransferDataId.Loan2Amount );
			GetRow( views, transfers, SubjectTransferDataId.BuyerName );
			GetRow( views, transfers, SubjectTransferDataId.BuyerMailCareOfName );
			GetRow( views, transfers, SubjectTransferDataId.BuyerMailUnit );
			GetRow( views, transfers, SubjectTransferDataId.BuyerMailUnitType );
			GetRow( views, transfers, SubjectTransferDataId.BuyerMailAddress );
			GetRow( views, transfers, SubjectTransferDataId.BuyerMailCity );
			GetRow( views, transfers, SubjectTransferDataId.BuyerMailState );
			GetRow( views, transfers, SubjectTransferDataId.BuyerMailZip );
			GetRow( views, transfers, SubjectTransferDataId.BuyerVesting );
			GetRow( views, transfers, SubjectTransferDataId.BuyerId );
			GetRow( views, transfers, SubjectTransferDataId.SellerName );
			GetRow( views, transfers, SubjectTransferDataId.SellerId );
			GetRow( views, transfers, SubjectTransferDataId.SalePrice );
			GetRow( views, transfers, SubjectTransferDataId.SalePriceCode );
			GetRow( views, transfers, SubjectTransferDataId.SaleType );
		}

		/// <summary>
		/// The first 450 pixels always buy two comps, and each further full columnWidth adds one
		/// more. For example, 800 gives (800-450)/150 = 2 extra, so 4; 599 gives 0 extra, so 2; any
		/// width at or below 450, including zero or a negative value, gives 2.
		/// </summary>
		private int GetItemsPerTab( int viewWidth ) {
			// always show two comps at least
			if( viewWidth <= 450 ) {
				return 2;
			}

			int remainingWidth = viewWidth - 450;
			// Integer division drops any partial column, so an extra comp is added only when a
			// full 150 pixels remain.
			int extraComps = remainingWidth / columnWidth;

			return 2 + extraComps;
		}

		/// <summary>
		/// Fills the combo with "Subject" at index 0, followed by "Sale 1" to "Sale n" at indices 1
		/// to n, so combo index k maps to comps[k-1]; null comps yields only "Subject".
		/// </summary>
		private void PopulateTransferAddressComboBox( ComparableSale[] comps ) {
			int numComps;

			if( comps == null ) {
				numComps = 0;
			}
			else {
				numComps = comps.Length;
			}

			displayedAddressComboBox.Items.Add( "Subject" );

			for( int i = 1; i <= numComps; i++ ) {
				string s = "Sale " + i.ToString( );
				displayedAddressComboBox.Items.Add( s );
			}

			// Index 0 matches the subject table the constructor builds right after this; because
			// the change handler is attached only later, this selection does not trigger a
			// rebuild.
			displayedAddressComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Copies the children into an array first, since removing from the live collection while
		/// enumerating it would shift its contents; each removed child is then disposed, which also
		/// disposes its own child controls.
		/// </summary>
		void ClearChildren( Control ctrl ) {
			Control[] children = new Control[ctrl.Controls.Count];
			ctrl.Controls.CopyTo( children, 0 );

			foreach( Control child in children ) {
				ctrl.Controls.Remove( child );

				child.Dispose( );
			}
		}

		/// <summary>
		/// Runs the designer layout; the public constructor chains to it so every child control
		/// exists before any data is loaded.
		/// </summary>
		private SecondaryPreviewDataControl () {
			InitializeComponent( );
		}

		/// <summary>
		/// ctor
		/// takes all of the data connected to the Secondary Preview screen:
		/// 	subject transfer history
		/// 	all information that can be displayed in the table containing the comps
		/// it then uses that data to preload the data displayed in the respective tables
		/// </summary>
		/// <param name="comps"></param>
		/// <param name="transfers"></param>
		/// <param name="listViewFont"></param>
		/// <param name="dateOfValue"></param>
		/// <param name="viewWidth"></param>
		public SecondaryPreviewDataControl( ComparableSale[] comps, Transfer[] transfers, Font listViewFont, DateTime dateOfValue, int viewWidth )
			: this( ) {
			// Must be set before InitComps and InitSubjectTransfers, because InitListViews and
			// AddListViewItems both divide and index by itemsPerTab.
			itemsPerTab = GetItemsPerTab( viewWidth );

			this.dateOfValue = dateOfValue;
			this.comps = comps;
			this.transfers = transfers;
			this.listViewFont = listViewFont;
			

			// The combo is filled before the handler is attached, so selecting index 0 here does
			// not rebuild the transfer table.
			PopulateTransferAddressComboBox( this.comps );

			// The comp table and the subject transfer table are built independently; the transfer
			// table starts on the subject history to match combo index 0.
			InitComps( this.comps, this.listViewFont );
			InitSubjectTransfers( this.transfers, this.listViewFont );

			// Attached last, so only selections made by the user afterwards rebuild the transfer
			// table.
			this.displayedAddressComboBox.SelectedIndexChanged += new EventHandler( displayedAddressComboBox_SelectedIndexChanged );
		}

		private void displayedAddressComboBox_SelectedIndexChanged( object sender, EventArgs e ) {
			// Index 0 is "Subject"; any other index k shows comps[k-1].
			int index = this.displayedAddressComboBox.SelectedIndex;

			if( index == 0 ) {
				InitSubjectTransfers( this.transfers, this.listViewFont );
			}
			else {
				// Choosing "Sale 3" gives index 3 and loads comps[2].PriorSales; each change
				// disposes the previous pages through ClearChildren inside the init methods.
				InitCompTransfers( this.comps[index - 1].PriorSales, this.listViewFont );
			}

			// returns the focus to the combo box after changing indices
			// needs to be done to prevent pressing UP and DOWN arrows for a combo box
			//	from inadvertently scrolling up and down the inner pages in both child
			//	tab controls
			this.ActiveControl = this.displayedAddressComboBox;
		}

		#region enums
		/// <summary>
		/// list all possible data points that can be retrieved for any given comparable
		/// </summary>
		enum CompDataId {
			/// <summary>
			/// Declaration order here does not set row order; InitComps chooses both which rows
			/// appear and their order.
			/// </summary>
			Proximity,
			ActualAge,
			Address,
			SiteUnit,
			SiteUnitType,
			City,
			State,
			Zip,
			Plus4,
			RecordingDate,
			PriceCode,
			SalePrice,
			AssessmentValue,
			PricePerSqft,
			GLA,
			TotalRooms,
			Bedrooms,
			Baths,
			YearBuilt,
			LotSize,
			Pool,
			Apn,
			DocumentNumber,
			DocumentType,
			UseCodeDescription,
			LotCode,
			LotNumber,
			Block,
			Section,
			District,
			LandLot,
			CityMuniTwp,
			SubdivisionName,
			PhaseNumber,
			TractNumber,
			LegalBriefDescription,
			SecTwpRngMer,
			MapRef,
			Buyer1FName,
			Buyer1LName,
			Buyer2FName,
			Buyer2LName,
			Seller1FName,
			Seller1LName,
			Seller2FName,
			Seller2LName,
			LenderName,
			Loan1Amount,
			Latitude,
			Longitude,
			Unit
		}

		/// <summary>
		/// list all possible data points that can be retrieved for any given comparable's transfer history
		/// </summary>
		enum CompTransferDataId {
			/// <summary>
			/// Row order for comp transfers is set by InitCompTransfers, not by this declaration
			/// order.
			/// </summary>
			Buyer1FirstName,
			Buyer1LastName,
			Buyer2FirstName,
			Buyer2LastName,
			Seller1FirstName,
			Seller1LastName,
			Seller2FirstName,
			Seller2LastName,
			SalePrice,
			RecordingDate
		}

		/// <summary>
		/// list all possible data points that can be retrieved for the subject's transfer history
		/// </summary>
		enum SubjectTransferDataId {
			/// <summary>
			/// Row order for subject transfers is set by InitSubjectTransfers, not by this
			/// declaration order.
			/// </summary>
			TypeCD,
			RecordingDate,
			DocumentNumber,
			DocumentType,
			DocumentTypeCode,
			Book,
			Page,
			MultiApn,
			Loan1DueDate,
			Loan1Amount,
			Loan1Type,
			MortDoc,
			LenderName,
			LenderType,
			TypeFinancing,
			Loan1Rate,
			Loan2Amount,
			BuyerName,
			BuyerMailCareOfName,
			BuyerMailUnit,
			BuyerMailUnitType,
			BuyerMailAddress,
			BuyerMailCity,
			BuyerMailState,
			BuyerMailZip,
			BuyerVesting,
			BuyerId,
			SellerName,
			SellerId,
			SalePrice,
			SalePriceCode,
			SaleType
		}
		#endregion
	}
}
