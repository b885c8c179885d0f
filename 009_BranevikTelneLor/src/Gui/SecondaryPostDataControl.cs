/*
 * Shows one property's assessment data and its comparable sales as tickable rows, and writes the
 * ticked values into the active report through a FisDataPoster. The subject list has one row per
 * SubjectDataId. The comps are split across tab pages, one EditableListView per page, and each
 * comp column has a header drop-down that maps it to a sale slot. Rows are found by casting the
 * enum value to an item index, so the order rows are added in must match the enum order. The
 * constructor must run in its set order: size the tabs, build and tick the comp rows, build and
 * tick the subject rows, then set the two post buttons. After that, ItemCheck handlers keep
 * owner.TelneLorSettings, the mirrored comp tabs and the buttons in step, and PostSubjectData or
 * PostCompData push the ticked values.
 */
using Branevik.FisProxyClient.FisService;
using Branevik.Gui;
using Branevik.Util;
using Branevik.TraOleNet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Branevik.TelneLor.Gui
{
    /// <summary>
    /// Panel listing the subject's assessment data and the comparable sales, with a tick per row
    /// and a sale-slot choice per comp column. Tick choices are saved to owner.TelneLorSettings as
    /// they change and restored when the panel is created.
    /// </summary>
    public class SecondaryPostDataControl : UserControl
    {
        /// <summary>
        /// Each value is the item index of a row in every comp list view. InitComps adds the rows
        /// in this exact order, so a reorder here must be matched there and in the config switches.
        /// </summary>
        private enum CompDataId
        {
            Address1,
            City,
            State,
            Zip,
            Plus4,
            Apn,
            Proximity,
            ActualAge,
            DateOfSale,
            BathCount,
            BedroomCount,
            TotalRoomCount,
            Gla,
            SalePrice,
            VerificationSources,
            DataSources,
            PriorSalePrice,
            PriorSaleRecordingDate,
            PriorSaleDataSource
        }

        /// <summary>
        /// Each value is the item index of a row in subjectResultView. InitSubject adds its labels
        /// and results in this exact order. The SalePrice and RecordingDate rows hold the newest
        /// prior transfer from the transfer history, not a current sale.
        /// </summary>
        private enum SubjectDataId
        {
            SiteAddress,
            SiteCity,
            SiteState,
            SiteZip,
            SitePlus4,
            Apn,
            Fips,
            CensusTract,
            Zoning,
            OwnerName,
            AssessedLandValue,
            AssessedImprovements,
            TaxAmount,
            SubdivisionName,
            LegalBriefDescription,
            LotSize,
            BuildingArea,
            YearBuilt,
            ActualAge,
            Bedrooms,
            Baths,
            TotalRooms,
            GarageNumCars,
            PoolYesNo,
            SalePrice,
            RecordingDate,
            MapRef,
            DataSources
        }

        #region Constructor, Dispose, and Initialization Code

        /// <summary>
        /// Width in pixels of every comp column. GetCompsPerTab uses the same width to work out how
        /// many comp columns fit on one page.
        /// </summary>
        private const int columnWidth = 150;
        /// <summary>
        /// Fixed text shown in both the subject and comp data-source rows, whatever the comp holds.
        /// </summary>
        private const string DataSource = "Fidelity";

        /// <summary>
        /// Number of comp columns on each tab page, not counting the label column. It is set once
        /// from the owner's panel width before any comp view is built.
        /// </summary>
        private readonly int compsPerTab;
        /// <summary>
        /// Reference date used to turn a year built into an actual age, for both the subject and
        /// the comps.
        /// </summary>
        private readonly DateTime dateOfValue;
        private readonly ParentWizardForm owner;
        private readonly Button postSubjectButton;
        private readonly Button postCompButton;
        /// <summary>
        /// One list view per tab page. It stays null when there are no comps, so every user of it
        /// checks for null or only runs once comps exist.
        /// </summary>
        private EditableListView[] views;
        /// <summary>
        /// Header drop-down choices. Index 0 is "Do Not Transfer" and index i is "Transfer to Sale
        /// i", so an index is also a sale slot number. It is null when there are no comps.
        /// </summary>
        private string[] compColumnOptions;

        /// <summary>
        /// Set to true after a post finishes without throwing. Nothing in this class reads it; it
        /// is left for the owner to check.
        /// </summary>
        public bool DataPosted;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabCtrl;
        private EditableListView subjectResultView;
        private System.Windows.Forms.Panel subjectContainingPanel;

        /// <summary>
        /// The designer uses this parameterless constructor. The public constructor chains to it so
        /// the fixed layout exists before any rows are added.
        /// </summary>
        private SecondaryPostDataControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole panel from one data result. compOptionsCount sets how many "Transfer to
        /// Sale" choices each comp column offers.
        /// </summary>
        public SecondaryPostDataControl(ParentWizardForm owner,
                                        GetFisDataResult fisData,
                                        Button postSubjectButton,
                                        Button postCompButton,
                                        DateTime dateOfValue,
                                        int compOptionsCount)
            : this()
        {
            // This must run before InitComps, because compsPerTab decides how many views are
            // created and how each row's values are split among them.
            compsPerTab = GetCompsPerTab(owner.BigPanelWidth);
            DataPosted = false;
            this.dateOfValue = dateOfValue;
            this.owner = owner;
            this.postSubjectButton = postSubjectButton;
            this.postCompButton = postCompButton;
            // Comp and subject rows are built and their ticks restored before the buttons are set.
            // This order lets the final scan see the restored ticks.
            InitComps(fisData.ReportResult.ComparableSales, compOptionsCount);
            InitSubject(fisData);
            // The restore steps set Checked before their ItemCheck handlers are attached, so no
            // handler sets the buttons. This call sets them once from the finished state.
            EnableDisablePostDataButtons();
        }

        /// <summary>
        /// Two comps always fit, and each further full columnWidth beyond 450 pixels adds one more.
        /// For example, 450 or less gives 2, 599 gives 2 + 149/150 = 2, and 900 gives 2 + 450/150 =
        /// 5.
        /// </summary>
        private int GetCompsPerTab(int viewWidth)
        {
            const int minWidthFactoredOut = 450;

            if (viewWidth <= minWidthFactoredOut)
            {
                return 2;
            }
            else
            {
                int adjustedWidth = viewWidth - minWidthFactoredOut;
                int additionalCompsPerTab = adjustedWidth / columnWidth;
                return 2 + additionalCompsPerTab;
            }
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose. Child controls
        /// are released by the base UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The fixed layout is a one-column table split 50/50 into a subject half and a comp half.
        /// The subject half holds a two-column Data/Result list view. The comp half holds a tab
        /// control that starts empty and gets its pages later from InitComps or from the "no comps"
        /// label.
        /// </summary>
        private void InitializeComponent()
        {
            this.subjectResultView = new EditableListView();
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.subjectContainingPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label compInfoLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label subjectInfoLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel subjectPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.ColumnHeader dataColumn = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader resultColumn = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Panel compPanel = new System.Windows.Forms.Panel();
            layoutPanel.SuspendLayout();
            subjectPanel.SuspendLayout();
            compPanel.SuspendLayout();
            this.subjectContainingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // compInfoLabel
            // 
            compInfoLabel.AutoSize = true;
            compInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            compInfoLabel.Location = new System.Drawing.Point(3, 11);
            compInfoLabel.Name = "compInfoLabel";
            compInfoLabel.Size = new System.Drawing.Size(230, 16);
            compInfoLabel.TabIndex = 79;
            compInfoLabel.Text = "Select Sales Comparables Data";
            // 
            // subjectInfoLabel
            // 
            subjectInfoLabel.AutoSize = true;
            subjectInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            subjectInfoLabel.Location = new System.Drawing.Point(3, 11);
            subjectInfoLabel.Name = "subjectInfoLabel";
            subjectInfoLabel.Size = new System.Drawing.Size(145, 16);
            subjectInfoLabel.TabIndex = 210;
            subjectInfoLabel.Text = "Select Subject Data";
            // 
            // layoutPanel
            // 
            layoutPanel.ColumnCount = 1;
            layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanel.Controls.Add(subjectPanel, 0, 0);
            layoutPanel.Controls.Add(compPanel, 0, 1);
            layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutPanel.Location = new System.Drawing.Point(0, 0);
            layoutPanel.Name = "layoutPanel";
            layoutPanel.RowCount = 2;
            layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanel.Size = new System.Drawing.Size(463, 397);
            layoutPanel.TabIndex = 212;
            // 
            // subjectPanel
            // 
            subjectPanel.Controls.Add(this.subjectContainingPanel);
            subjectPanel.Controls.Add(subjectInfoLabel);
            subjectPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            subjectPanel.Location = new System.Drawing.Point(3, 3);
            subjectPanel.Name = "subjectPanel";
            subjectPanel.Size = new System.Drawing.Size(457, 192);
            subjectPanel.TabIndex = 201;
            // 
            // subjectResultView
            // 
            this.subjectResultView.CheckBoxes = true;
            this.subjectResultView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { dataColumn, resultColumn});
            this.subjectResultView.DefaultColumnText = "";
            this.subjectResultView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subjectResultView.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.subjectResultView.FullRowSelect = true;
            this.subjectResultView.GridLines = true;
            this.subjectResultView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.subjectResultView.Location = new System.Drawing.Point(0, 0);
            this.subjectResultView.MultiSelect = false;
            this.subjectResultView.Name = "subjectResultView";
            this.subjectResultView.ReadOnly = false;
            this.subjectResultView.ShowItemToolTips = true;
            this.subjectResultView.Size = new System.Drawing.Size(454, 156);
            this.subjectResultView.TabIndex = 202;
            this.subjectResultView.UseCompatibleStateImageBehavior = false;
            this.subjectResultView.View = System.Windows.Forms.View.Details;
            // 
            // dataColumn
            // 
            dataColumn.Text = "Data";
            dataColumn.Width = 300;
            // 
            // resultColumn
            // 
            resultColumn.Text = "Result";
            resultColumn.Width = 133;
            // 
            // compPanel
            // 
            compPanel.Controls.Add(compInfoLabel);
            compPanel.Controls.Add(this.tabCtrl);
            compPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            compPanel.Location = new System.Drawing.Point(3, 201);
            compPanel.Name = "compPanel";
            compPanel.Size = new System.Drawing.Size(457, 193);
            compPanel.TabIndex = 203;
            // 
            // tabCtrl
            // 
            this.tabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrl.Location = new System.Drawing.Point(3, 33);
            this.tabCtrl.Multiline = true;
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(451, 157);
            this.tabCtrl.TabIndex = 204;
            // 
            // subjectContainingPanel
            // 
            this.subjectContainingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectContainingPanel.Controls.Add(this.subjectResultView);
            this.subjectContainingPanel.Location = new System.Drawing.Point(0, 33);
            this.subjectContainingPanel.Name = "subjectContainingPanel";
            this.subjectContainingPanel.Size = new System.Drawing.Size(454, 156);
            this.subjectContainingPanel.TabIndex = 211;
            // 
            // SecondaryPostDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(layoutPanel);
            this.Name = "SecondaryPostDataControl";
            this.Size = new System.Drawing.Size(463, 397);
            layoutPanel.ResumeLayout(false);
            subjectPanel.ResumeLayout(false);
            subjectPanel.PerformLayout();
            compPanel.ResumeLayout(false);
            compPanel.PerformLayout();
            this.subjectContainingPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Initialization Code

        /// <summary>
        /// Ticks each subject row from its saved Post* setting. This needs every SubjectDataId row
        /// to exist, so InitSubject calls it only after filling the list.
        /// </summary>
        private void InitSubjectCheckboxes()
        {
            TelneLorConfig settings = owner.TelneLorSettings;
            ListViewItem apnItem = subjectResultView.Items[(int)SubjectDataId.Apn];
            ListViewItem bathsItem = subjectResultView.Items[(int)SubjectDataId.Baths];
            ListViewItem bedroomsItem = subjectResultView.Items[(int)SubjectDataId.Bedrooms];
            ListViewItem buildingAreaItem = subjectResultView.Items[(int)SubjectDataId.BuildingArea];
            ListViewItem censusTractItem = subjectResultView.Items[(int)SubjectDataId.CensusTract];
            ListViewItem fipsItem = subjectResultView.Items[(int)SubjectDataId.Fips];
            ListViewItem garageNumCarsItem = subjectResultView.Items[(int)SubjectDataId.GarageNumCars];
            ListViewItem legalBriefDescriptionItem = subjectResultView.Items[(int)SubjectDataId.LegalBriefDescription];
            ListViewItem lotSizeItem = subjectResultView.Items[(int)SubjectDataId.LotSize];
            ListViewItem mapRefItem = subjectResultView.Items[(int)SubjectDataId.MapRef];
            ListViewItem dataSourcesItem = subjectResultView.Items[(int)SubjectDataId.DataSources];
            ListViewItem ownerNameItem = subjectResultView.Items[(int)SubjectDataId.OwnerName];
            ListViewItem poolYesNoItem = subjectResultView.Items[(int)SubjectDataId.PoolYesNo];
            ListViewItem salePriceItem = subjectResultView.Items[(int)SubjectDataId.SalePrice];
            ListViewItem recordingDateItem = subjectResultView.Items[(int)SubjectDataId.RecordingDate];
            ListViewItem siteAddressItem = subjectResultView.Items[(int)SubjectDataId.SiteAddress];
            ListViewItem siteCityItem = subjectResultView.Items[(int)SubjectDataId.SiteCity];
            ListViewItem siteStateItem = subjectResultView.Items[(int)SubjectDataId.SiteState];
            ListViewItem siteZipItem = subjectResultView.Items[(int)SubjectDataId.SiteZip];
            ListViewItem sitePlus4Item = subjectResultView.Items[(int)SubjectDataId.SitePlus4];
            ListViewItem subdivisionNameItem = subjectResultView.Items[(int)SubjectDataId.SubdivisionName];
            ListViewItem taxAmountItem = subjectResultView.Items[(int)SubjectDataId.TaxAmount];
            ListViewItem totalRoomsItem = subjectResultView.Items[(int)SubjectDataId.TotalRooms];
            ListViewItem yearBuiltItem = subjectResultView.Items[(int)SubjectDataId.YearBuilt];
            ListViewItem actualAgeItem = subjectResultView.Items[(int)SubjectDataId.ActualAge];
            ListViewItem zoningItem = subjectResultView.Items[(int)SubjectDataId.Zoning];
            ListViewItem assessedLandValueItem = subjectResultView.Items[(int)SubjectDataId.AssessedLandValue];
            ListViewItem assessedImprovementsItem = subjectResultView.Items[(int)SubjectDataId.AssessedImprovements];
            
            apnItem.Checked = settings.PostApn;
            bathsItem.Checked = settings.PostBaths;
            bedroomsItem.Checked = settings.PostBedrooms;
            buildingAreaItem.Checked = settings.PostBuildingArea;
            censusTractItem.Checked = settings.PostCensusTract;
            fipsItem.Checked = settings.PostFips;
            garageNumCarsItem.Checked = settings.PostGarageNumCars;
            legalBriefDescriptionItem.Checked = settings.PostLegalBriefDescription;
            lotSizeItem.Checked = settings.PostLotSize;
            mapRefItem.Checked = settings.PostMapRef;
            dataSourcesItem.Checked = settings.PostDataSources;
            ownerNameItem.Checked = settings.PostOwnerName;
            poolYesNoItem.Checked = settings.PostPoolYesNo;
            salePriceItem.Checked = settings.PostSalePrice;
            recordingDateItem.Checked = settings.PostRecordingDate;
            siteAddressItem.Checked = settings.PostSiteAddress;
            siteCityItem.Checked = settings.PostSiteCity;
            siteStateItem.Checked = settings.PostSiteState;
            siteZipItem.Checked = settings.PostSiteZip;
            sitePlus4Item.Checked = settings.PostSitePlus4;
            subdivisionNameItem.Checked = settings.PostSubdivisionName;
            taxAmountItem.Checked = settings.PostTaxAmount;
            totalRoomsItem.Checked = settings.PostTotalRooms;
            yearBuiltItem.Checked = settings.PostYearBuilt;
            actualAgeItem.Checked = settings.PostActualAge;
            zoningItem.Checked = settings.PostZoning;
            assessedLandValueItem.Checked = settings.PostAssessedLandValue;
            assessedImprovementsItem.Checked = settings.PostAssessedImprovements;

            // The handler is attached only after the restore above. If it were attached first,
            // each restored tick would write the same value back to the settings and run the
            // button logic for every row.
            subjectResultView.ItemCheck += subjectResultView_ItemCheck;
        }

        /// <summary>
        /// Gives every tab page the same ticks, taken from the shared PostComp* settings. A row
        /// therefore has one tick state across all pages, and compView_ItemCheck keeps it that way
        /// later.
        /// </summary>
        private void InitCompCheckBoxes()
        {
            TelneLorConfig settings = owner.TelneLorSettings;

            foreach (EditableListView view in views)
            {
                ListViewItem actualAgeItem = view.Items[(int)CompDataId.ActualAge];
                ListViewItem address1Item = view.Items[(int)CompDataId.Address1];
                ListViewItem cityItem = view.Items[(int)CompDataId.City];
                ListViewItem stateItem = view.Items[(int)CompDataId.State];
                ListViewItem zipItem = view.Items[(int)CompDataId.Zip];
                ListViewItem plus4Item = view.Items[(int)CompDataId.Plus4];
                ListViewItem apnItem = view.Items[(int)CompDataId.Apn];
                ListViewItem bathCountItem = view.Items[(int)CompDataId.BathCount];
                ListViewItem bedroomCountItem = view.Items[(int)CompDataId.BedroomCount];
                ListViewItem dataSourcesItem = view.Items[(int)CompDataId.DataSources];
                ListViewItem dateOfSaleItem = view.Items[(int)CompDataId.DateOfSale];
                ListViewItem glaItem = view.Items[(int)CompDataId.Gla];
                ListViewItem proximityItem = view.Items[(int)CompDataId.Proximity];
                ListViewItem salePriceItem = view.Items[(int)CompDataId.SalePrice];
                ListViewItem totalRoomCountItem = view.Items[(int)CompDataId.TotalRoomCount];
                ListViewItem verificationSourcesItem = view.Items[(int)CompDataId.VerificationSources];
                ListViewItem priorSalePriceItem = view.Items[(int)CompDataId.PriorSalePrice];
                ListViewItem priorSaleRecordingDateItem = view.Items[(int)CompDataId.PriorSaleRecordingDate];
                ListViewItem priorSaleDataItem = view.Items[(int)CompDataId.PriorSaleDataSource];

                actualAgeItem.Checked = settings.PostCompActualAge;
                address1Item.Checked = settings.PostCompAddress1;
                cityItem.Checked = settings.PostCompCity;
                stateItem.Checked = settings.PostCompState;
                zipItem.Checked = settings.PostCompZip;
                plus4Item.Checked = settings.PostCompPlus4;
                apnItem.Checked = settings.PostCompApn;
                bathCountItem.Checked = settings.PostCompBathCount;
                bedroomCountItem.Checked = settings.PostCompBedroomCount;
                dataSourcesItem.Checked = settings.PostCompDataSources;
                dateOfSaleItem.Checked = settings.PostCompDateOfSale;
                glaItem.Checked = settings.PostCompGla;
                proximityItem.Checked = settings.PostCompProximity;
                salePriceItem.Checked = settings.PostCompSalePrice;
                totalRoomCountItem.Checked = settings.PostCompTotalRoomCount;
                verificationSourcesItem.Checked = settings.PostCompVerificationSources;
                priorSalePriceItem.Checked = settings.PostCompPriorSalePrice;
                priorSaleRecordingDateItem.Checked = settings.PostCompPriorSaleRecordingDate;
                priorSaleDataItem.Checked = settings.PostCompPriorSaleDataSource;

                // Attached after the restore for the same reason as on the subject side. Restoring
                // with the handler attached would also mirror each tick into the other views and
                // apply the address dependency rules in the middle of setup.
                view.ItemCheck += compView_ItemCheck;
            }
        }

        #endregion

        #endregion

        #region Posting Code

        /// <summary>
        /// Posts every ticked subject row to the active report. There is no pre-check here, because
        /// the subject button is only enabled when at least one row is ticked.
        /// </summary>
        public void PostSubjectData()
        {
            PostDataHelper(true);
        }

        /// <summary>
        /// Comp posting needs at least one column mapped to a sale slot. A tick alone does not say
        /// which sale to write to, so without a mapping the user gets a prompt instead of a post.
        /// </summary>
        public void PostCompData()
        {
            if (HasComparableSelected)
            {
                PostDataHelper(false);
            }
            else
            {
                String message = String.Format("Please choose one or more comparables by{0}" +
                                               "clicking the \"Select a Comparable\" buttons{0}" +
                                               "in the \"Sales Comparables Data\" area on the{0}" +
                                               "left.", Environment.NewLine);
                IOUtility.ShowInfoDialog(owner, message);
            }
        }

        /// <summary>
        /// True when any column header on any page reads "Transfer to Sale N". It returns false
        /// right away when no comp views were built, so GetSelectedComp is never called while
        /// compColumnOptions is still null.
        /// </summary>
        private bool HasComparableSelected
        {
            get
            {
                if (views == null || views.Length == 0)
                {
                    return false;
                }
                foreach (EditableListView view in views)
                {
                    for (int i = 0; i < view.Columns.Count; i++)
                    {
                        // The label column at index 0 is included here. Its header is empty text,
                        // and that never matches a sale option, so it adds -1 and does no harm.
                        int selectedCompValue = GetSelectedComp(view.Columns[i].Text);
                        if (selectedCompValue >= 1)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Does the shared setup for both post paths. It opens the report automation wrapper, finds
        /// the report type from the active report's path, and picks the matching map file. From
        /// these it builds one poster that the subject or comp helper writes through.
        /// </summary>
        private void PostDataHelper(bool postSubject)
        {
            // The using block disposes the wrapper even when a post throws. In that case the
            // exception escapes before DataPosted is set.
            using (TraOleWrapper traOle = new TraOleWrapper())
            {
                TraToolkit traToolkit = new TraToolkit(traOle, owner.TraSettings);
                string reportFullPath = owner.ActiveReport;
                string reportType = traToolkit.GetReportType(reportFullPath);
                MapFileManager mapFileMgr = new MapFileManager(owner.TraSettings, reportType);
                FisDataPoster poster = new FisDataPoster(traOle, reportFullPath, mapFileMgr,
                                                         owner.TraSettings, owner.AppSettings.CellIds);
                TelneLorConfig settings = owner.TelneLorSettings;
                if (postSubject)
                {
                    PostSubjectDataHelper(poster, settings);
                }
                else
                {
                    PostCompDataHelper(poster, settings);
                }
                // Refreshes only after all writes, so the report's form is redrawn once with every
                // posted value.
                traToolkit.RefreshCurrentForm();
            }
            // Reached only when the using block finishes without an exception, so a failed post
            // leaves the flag as it was.
            DataPosted = true;
        }

        /// <summary>
        /// Reads the Result column (sub-item 1) of every subject row, then calls a poster method
        /// only for ticked rows. The config option flags are passed through for the two sale rows,
        /// which can go to more than one report field.
        /// </summary>
        private void PostSubjectDataHelper(FisDataPoster poster, TelneLorConfig config)
        {
            ListViewItem apnItem = subjectResultView.Items[(int)SubjectDataId.Apn];
            ListViewItem bathsItem = subjectResultView.Items[(int)SubjectDataId.Baths];
            ListViewItem bedroomsItem = subjectResultView.Items[(int)SubjectDataId.Bedrooms];
            ListViewItem buildingAreaItem = subjectResultView.Items[(int)SubjectDataId.BuildingArea];
            ListViewItem censusTractItem = subjectResultView.Items[(int)SubjectDataId.CensusTract];
            ListViewItem fipsItem = subjectResultView.Items[(int)SubjectDataId.Fips];
            ListViewItem garageNumCarsItem = subjectResultView.Items[(int)SubjectDataId.GarageNumCars];
            ListViewItem legalBriefDescriptionItem = subjectResultView.Items[(int)SubjectDataId.LegalBriefDescription];
            ListViewItem lotSizeItem = subjectResultView.Items[(int)SubjectDataId.LotSize];
            ListViewItem mapRefItem = subjectResultView.Items[(int)SubjectDataId.MapRef];
            ListViewItem dataSourcesItem = subjectResultView.Items[(int)SubjectDataId.DataSources];
            ListViewItem ownerNameItem = subjectResultView.Items[(int)SubjectDataId.OwnerName];
            ListViewItem poolYesNoItem = subjectResultView.Items[(int)SubjectDataId.PoolYesNo];
            ListViewItem salePriceItem = subjectResultView.Items[(int)SubjectDataId.SalePrice];
            ListViewItem recordingDateItem = subjectResultView.Items[(int)SubjectDataId.RecordingDate];
            ListViewItem siteAddressItem = subjectResultView.Items[(int)SubjectDataId.SiteAddress];
            ListViewItem siteCityItem = subjectResultView.Items[(int)SubjectDataId.SiteCity];
            ListViewItem siteStateItem = subjectResultView.Items[(int)SubjectDataId.SiteState];
            ListViewItem siteZipItem = subjectResultView.Items[(int)SubjectDataId.SiteZip];
            ListViewItem sitePlus4Item = subjectResultView.Items[(int)SubjectDataId.SitePlus4];
            ListViewItem subdivisionNameItem = subjectResultView.Items[(int)SubjectDataId.SubdivisionName];
            ListViewItem taxAmountItem = subjectResultView.Items[(int)SubjectDataId.TaxAmount];
            ListViewItem totalRoomsItem = subjectResultView.Items[(int)SubjectDataId.TotalRooms];
            ListViewItem yearBuiltItem = subjectResultView.Items[(int)SubjectDataId.YearBuilt];
            ListViewItem actualAgeItem = subjectResultView.Items[(int)SubjectDataId.ActualAge];
            ListViewItem zoningItem = subjectResultView.Items[(int)SubjectDataId.Zoning];
            ListViewItem assessedLandValueItem = subjectResultView.Items[(int)SubjectDataId.AssessedLandValue];
            ListViewItem assessedImprovementsItem = subjectResultView.Items[(int)SubjectDataId.AssessedImprovements];
            
            // All values are read before any tick is checked, because some posts need a second
            // row's value. The census tract post also takes the FIPS value, and the zip post also
            // takes the plus-4 value, whether or not those rows are ticked.
            String apnData = apnItem.SubItems[1].Text;
            String bathsData = bathsItem.SubItems[1].Text;
            String bedroomsData = bedroomsItem.SubItems[1].Text;
            String buildingAreaData = buildingAreaItem.SubItems[1].Text;
            String censusTractData = censusTractItem.SubItems[1].Text;
            String fipsData = fipsItem.SubItems[1].Text;
            String garageNumCarsData = garageNumCarsItem.SubItems[1].Text;
            String legalBriefDescriptionData = legalBriefDescriptionItem.SubItems[1].Text;
            String lotSizeData = lotSizeItem.SubItems[1].Text;
            String mapRefData = mapRefItem.SubItems[1].Text;
            String dataSourcesData = dataSourcesItem.SubItems[1].Text;
            String ownerNameData = ownerNameItem.SubItems[1].Text;
            String poolYesNoData = poolYesNoItem.SubItems[1].Text;
            String salePriceData = salePriceItem.SubItems[1].Text;
            String recordingDateData = recordingDateItem.SubItems[1].Text;
            String siteAddressData = siteAddressItem.SubItems[1].Text;
            String siteCityData = siteCityItem.SubItems[1].Text;
            String siteStateData = siteStateItem.SubItems[1].Text;
            String siteZipData = siteZipItem.SubItems[1].Text;
            String sitePlus4Data = sitePlus4Item.SubItems[1].Text;
            String subdivisionNameData = subdivisionNameItem.SubItems[1].Text;
            String taxAmountData = taxAmountItem.SubItems[1].Text;
            String totalRoomsData = totalRoomsItem.SubItems[1].Text;
            String yearBuiltData = yearBuiltItem.SubItems[1].Text;
            String actualAgeData = actualAgeItem.SubItems[1].Text;
            String zoningData = zoningItem.SubItems[1].Text;
            String assessedLandValueData = assessedLandValueItem.SubItems[1].Text;
            String assessedImprovementsData = assessedImprovementsItem.SubItems[1].Text;

            if (apnItem.Checked)
            {
                poster.PostApn(apnData);
            }
            if (bathsItem.Checked)
            {
                poster.PostBaths(bathsData);
            }
            
            if (bedroomsItem.Checked)
            {
                poster.PostBedrooms(bedroomsData);
            }
            if (buildingAreaItem.Checked)
            {
                poster.PostBuildingArea(buildingAreaData);
            }
            // FIPS has no post call of its own. It is written only through this call, with its
            // tick passed as a flag. That is why the subject ItemCheck handler forces Census Tract
            // on whenever FIPS is ticked.
            if (censusTractItem.Checked)
            {
                poster.PostFipsAndCensusTract(censusTractData, fipsData, fipsItem.Checked);
            }
            if (garageNumCarsItem.Checked)
            {
                poster.PostGarageNumCars(garageNumCarsData);
            }
            if (legalBriefDescriptionItem.Checked)
            {
                poster.PostLegalBriefDescription(legalBriefDescriptionData);
            }
            if (lotSizeItem.Checked)
            {
                poster.PostLot(lotSizeData);
            }
            if (mapRefItem.Checked)
            {
                poster.PostMapRef(mapRefData);
            }
            if (dataSourcesItem.Checked)
            {
                poster.PostDataSource(dataSourcesData);
            }
            if (ownerNameItem.Checked)
            {
                poster.PostOwnerName(ownerNameData);
            }
            if (poolYesNoItem.Checked)
            {
                poster.PostPoolYesNo(poolYesNoData);
            }
            // This row holds the newest prior transfer price. The three option flags choose which
            // report price fields get it, and the subject data-source option is passed along too.
            if (salePriceItem.Checked)
            {
                poster.PostSalePrice(salePriceData, config.OptionPostSalePriceToSalePrice, 
                                    config.OptionPostSalePriceToContractPrice,
                                    config.OptionPostSalePriceToPriorSalePrice, 
                                    config.OptionPostSubjectDataSource);
            }
            // The recording date from the same newest transfer. Its option flags choose whether it
            // goes to the contract date, the prior-sale recording date, or both.
            if (recordingDateItem.Checked)
            {
                poster.PostRecordingDate(recordingDateData, config.OptionPostRecordingDateToContractDate,
                                         config.OptionPostRecordingDateToPriorSaleRecordingDate,
                                         config.OptionPostSubjectDataSource);
            }
            if (siteAddressItem.Checked)
            {
                poster.PostSiteAddress(siteAddressData);
            }
            if (siteCityItem.Checked)
            {
                poster.PostSiteCity(siteCityData);
            }
            if (siteStateItem.Checked)
            {
                poster.PostSiteState(siteStateData);
            }
            // Plus-4 has no post call of its own. It reaches the report only through the zip post,
            // and only when both Zip and Plus4 are ticked.
            if (siteZipItem.Checked)
            {
                poster.PostSiteZip(siteZipData, sitePlus4Data, sitePlus4Item.Checked);
            }
            if (subdivisionNameItem.Checked)
            {
                poster.PostSubdivisionName(subdivisionNameData);
            }
            if (taxAmountItem.Checked)
            {
                poster.PostTaxAmount(taxAmountData);
            }
            if (totalRoomsItem.Checked)
            {
                poster.PostTotalRooms(totalRoomsData);
            }
            if (yearBuiltItem.Checked)
            {
                poster.PostYearBuilt(yearBuiltData);
            }
            if (actualAgeItem.Checked)
            {
                poster.PostActualAge(actualAgeData);
            }
            if (zoningItem.Checked)
            {
                poster.PostZoning(zoningData);
            }
            if (assessedLandValueItem.Checked)
            {
                poster.PostAssessedLandValue(assessedLandValueData);
            }
            if (assessedImprovementsItem.Checked)
            {
                poster.PostAssessedImprovements(assessedImprovementsData);
            }
        }

        /// <summary>
        /// For each page and each comp column mapped to a sale slot, writes every ticked row's
        /// value for that column into that slot. Values come from sub-item i, which lines up with
        /// column i because each row holds its title at index 0 and one value per comp column after
        /// it.
        /// </summary>
        private void PostCompDataHelper(FisDataPoster poster, TelneLorConfig config)
        {
            // With no comps, views was never built. The caller already blocks this through
            // HasComparableSelected, but this guard keeps the method itself safe from a null
            // array.
            if (views == null)
            {
                return;
            }
            for (int j = 0; j < views.Length; j++)
            {
                EditableListView compView = views[j];
                ListViewItem actualAgeItem = compView.Items[(int)CompDataId.ActualAge];
                ListViewItem address1Item = compView.Items[(int)CompDataId.Address1];
                ListViewItem cityItem = compView.Items[(int)CompDataId.City];
                ListViewItem stateItem = compView.Items[(int)CompDataId.State];
                ListViewItem zipItem = compView.Items[(int)CompDataId.Zip];
                ListViewItem plus4Item = compView.Items[(int)CompDataId.Plus4];
                ListViewItem apnItem = compView.Items[(int)CompDataId.Apn];
                ListViewItem bathCountItem = compView.Items[(int)CompDataId.BathCount];
                ListViewItem bedroomCountItem = compView.Items[(int)CompDataId.BedroomCount];
                ListViewItem dataSourcesItem = compView.Items[(int)CompDataId.DataSources];
                ListViewItem dateOfSaleItem = compView.Items[(int)CompDataId.DateOfSale];
                ListViewItem glaItem = compView.Items[(int)CompDataId.Gla];
                ListViewItem proximityItem = compView.Items[(int)CompDataId.Proximity];
                ListViewItem salePriceItem = compView.Items[(int)CompDataId.SalePrice];
                ListViewItem totalRoomCountItem = compView.Items[(int)CompDataId.TotalRoomCount];
                ListViewItem verificationSourcesItem = compView.Items[(int)CompDataId.VerificationSources];
                ListViewItem priorSalePriceItem = compView.Items[(int)CompDataId.PriorSalePrice];
                ListViewItem priorSaleRecordingDateItem = compView.Items[(int)CompDataId.PriorSaleRecordingDate];
                ListViewItem priorSaleDataItem = compView.Items[(int)CompDataId.PriorSaleDataSource];

                // Starts at 1 to skip the label column. Columns left on "Do Not Transfer" or still
                // showing the default header give -1 and are skipped.
                for (int i = 1; i < compView.Columns.Count; i++)
                {
                    // compValue is the sale slot number. A column set to "Transfer to Sale 2"
                    // posts into sale 2 of the report, whichever page or position the column has.
                    int compValue = GetSelectedComp(compView.Columns[i].Text);
                    if (compValue >= 1)
                    {
                        //
                        //  Transfer Actual Age
                        //
                        if (actualAgeItem.Checked)
                        {
                            String actualAgeData = actualAgeItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.ActualAge, actualAgeData);
                        }
                        //
                        //  Transfer Address Line 1
                        //
                        if (address1Item.Checked)
                        {
                            String address1Data = address1Item.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.Address1, address1Data);
                        }
                        // 
                        //  Transfer Address Line 2
                        //
                        if (cityItem.Checked || stateItem.Checked || 
                            zipItem.Checked || plus4Item.Checked)
                        {
                            String cityData = String.Empty;
                            String stateData = String.Empty;
                            String zipData = String.Empty;
                            String plus4Data = String.Empty;
                            if (cityItem.Checked)
                            {
                                cityData = cityItem.SubItems[i].Text;
                            }
                            if (stateItem.Checked)
                            {
                                stateData = stateItem.SubItems[i].Text;
                            }
                            if (zipItem.Checked)
                            {
                                zipData = zipItem.SubItems[i].Text;
                            }
                            if (plus4Item.Checked)
                            {
                                plus4Data = plus4Item.SubItems[i].Text;
                            }
                            String address2Data = FisDataParser.ParseAddress2(cityData, stateData, zipData, plus4Data);
                            poster.PostCompHelper(compValue, CompDataItem.Address2, address2Data);
                        }
                        // 
                        //  Transfer APN
                        //
                        else if (apnItem.Checked)
                        {
                            // APN shares the Address2 field with the city line. It is posted only
                            // when none of City, State, Zip or Plus4 is ticked, so the city line
                            // wins if both are ticked. compView_ItemCheck also tries to keep the
                            // two from being ticked together.
                            String apnData = apnItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.Address2, apnData);
                        }
                        //
                        //  Transfer Bath Count
                        //
                        if (bathCountItem.Checked)
                        {
                            String bathCountData = bathCountItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.BathCount, bathCountData);
                        }
                        //
                        //  Transfer Bedroom Count
                        //
                        if (bedroomCountItem.Checked)
                        {
                            String bedroomCountData = bedroomCountItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.BedroomCount, bedroomCountData);
                        }
                        //
                        //  Transfer Data Source(s)
                        //
                        if (dataSourcesItem.Checked)
                        {
                            string dataSourcesData = dataSourcesItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.DataSource, dataSourcesData);
                        }
                        //
                        //  Transfer Date of Sale
                        //
                        if (dateOfSaleItem.Checked)
                        {
                            String dateOfSaleData = dateOfSaleItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.DateOfSale, dateOfSaleData);
                        }
                        //
                        //  Transfer GLA
                        //
                        if (glaItem.Checked)
                        {
                            String glaData = glaItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.Gla, glaData);
                        }
                        //
                        //  Transfer Proximity
                        //
                        if (proximityItem.Checked)
                        {
                            String proximityData = proximityItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.Proximity, proximityData);
                        }
                        //
                        //  Transfer Sale Price
                        //
                        if (salePriceItem.Checked)
                        {
                            String salePriceData = salePriceItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.SalePrice, salePriceData);
                        }
                        //
                        //  Transfer Total Room Count
                        //
                        if (totalRoomCountItem.Checked)
                        {
                            string totalRoomCountData = totalRoomCountItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.TotalRoomCount, totalRoomCountData);
                            // The same total-room text is written to both the total room count and
                            // the above-grade room count of the sale.
                            poster.PostCompHelper(compValue, CompDataItem.AboveGradeRoomCount, totalRoomCountData);
                        }
                        //
                        //  Transfer Verification Source(s)
                        //
                        if (verificationSourcesItem.Checked)
                        {
                            string verificationSourcesData = verificationSourcesItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.VerificationSource, verificationSourcesData);
                        }
                        //
                        //  Transfer Prior Data
                        //
                        if (priorSalePriceItem.Checked)
                        {
                            string priorSalePriceData = priorSalePriceItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.PriorSalePrice, priorSalePriceData);
                        }
                        if (priorSaleRecordingDateItem.Checked)
                        {
                            string priorSaleRecordingDateData = priorSaleRecordingDateItem.SubItems[i].Text;
                            poster.PostCompHelper(compValue, CompDataItem.PriorSaleRecordingDate, priorSaleRecordingDateData);
                        }
                        if (priorSaleDataItem.Checked)
                        {
                            // The prior-sale price and date are read here even if their own rows
                            // are unticked. The source and effective date are posted only when
                            // both hold text, so a source is never written for a comp with no
                            // prior sale.
                            String priorSaleDataSourceData = priorSaleDataItem.SubItems[i].Text;
                            string priorSalePriceData = priorSalePriceItem.SubItems[i].Text;
                            string priorSaleRecordingDateData = priorSaleRecordingDateItem.SubItems[i].Text;
                            if (!String.IsNullOrEmpty(priorSalePriceData) &&
                                !String.IsNullOrEmpty(priorSaleRecordingDateData))
                            {
                                poster.PostCompHelper(compValue, CompDataItem.PriorSaleDataSource, priorSaleDataSourceData);
                                // The effective date is the current local date at post time,
                                // formatted by the current culture's short date pattern, not the
                                // report's date of value.
                                string today = DateTime.Now.ToShortDateString();
                                poster.PostCompHelper(compValue, CompDataItem.PriorSaleEffectiveDate, today);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the header text among the options, starting at 1, and returns its index, which is
        /// the sale slot. "Transfer to Sale 3" gives 3, while "Do Not Transfer", the empty label
        /// header or any other text gives -1. The comparison is exact and case-sensitive.
        /// </summary>
        private int GetSelectedComp(string text)
        {
            for (Int32 i = 1; i < compColumnOptions.Length; i++)
            {
                if (text.Equals(compColumnOptions[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Keeps only the formatted value from the shared switch, so title and value for an id are
        /// defined in one place.
        /// </summary>
        private string GetCompData(ComparableSale comp, CompDataId id)
        {
            string data;
            string title;
            GetCompDataAndTitle(comp, id, out data, out title);
            return data;
        }

        /// <summary>
        /// The title does not depend on the comp. A blank ComparableSale is passed only to satisfy
        /// the shared switch, and the value worked out from it is thrown away.
        /// </summary>
        private string GetCompTitle(CompDataId id)
        {
            ComparableSale comp = new ComparableSale();
            string data;
            string title;
            GetCompDataAndTitle(comp, id, out data, out title);
            return title;
        }

        /// <summary>
        /// Gives the row title and the display value of one comp field. Most fields whose source
        /// value is null come back as null, so the cell stays empty and nothing meaningful is
        /// posted for it. Every CompDataId has a case, and any other value throws.
        /// </summary>
        private void GetCompDataAndTitle(ComparableSale comp, CompDataId id, out string data, 
                                         out string title)
        {
            switch (id)
            {
                // Age is counted against dateOfValue, the same reference date the subject's actual
                // age uses.
                case CompDataId.ActualAge:
                    //
                    //  If age is unavailable, just hide it (don't send a placeholder until
                    //    the user checks the box)
                    //
                    data = comp.YearBuilt == null ? 
                           null : FisDataParser.ParseActualAge(comp.YearBuilt, dateOfValue);
                    title = "Actual Age";
                    break;
                case CompDataId.Address1:
                    //
                    //  Date comes in all cap like:  "CAROLE LN"
                    //    Even if I ask for title-case, I still get all-caps.
                    //
                    data = comp.SiteAddress == null ? null : 
                           StringUtility.ConvertToPascalCase(comp.SiteAddress);
                    title = "Address Line 1";
                    break;
                // The title tells the user where the value goes. PostCompDataHelper writes APN
                // into the sale's Address2 field.
                case CompDataId.Apn:
                    data = comp.APN == null ? null : FisDataParser.ParseCompApn(comp.APN);
                    title = "APN (transfers to line 2)";
                    break;
                case CompDataId.BathCount:
                    data = comp.Baths;
                    title = "Bath Count";
                    break;
                case CompDataId.BedroomCount:
                    data = comp.Bedrooms;
                    title = "Bedroom Count";
                    break;
                case CompDataId.City:
                    //
                    //  Date comes in all cap like:  "SCOTTS VALLEY"
                    //    Even if I ask for title-case, I still get all-caps.
                    //
                    data = comp.SiteCity == null ? null : 
                           StringUtility.ConvertToPascalCase(comp.SiteCity);
                    title = "City";
                    break;
                // Every comp gets the fixed DataSource text here, whatever the service returned
                // for it.
                case CompDataId.DataSources:
                    data = DataSource;
                    title = "Data Sources";
                    break;
                // The comp's document number is what is shown and posted as its verification
                // source.
                case CompDataId.VerificationSources:
                    data = comp.DocumentNumber;
                    title = "Verification Sources";
                    break;
                case CompDataId.Gla:
                    data = comp.BuildingArea;
                    title = "GLA";
                    break;
                case CompDataId.Plus4:
                    data = comp.SiteZip4;
                    title = "Plus4";
                    break;
                case CompDataId.Proximity:
                    //
                    //  If proximity is unavailable, just hide it (don't send a placeholder until
                    //    the user checks the box)
                    //
                    data = comp.Proximity == null ?
                           null : FisDataParser.ParseProximity(comp.Proximity);
                    title = "Proximity";
                    break;
                case CompDataId.DateOfSale:
                    //
                    //  If date is unavailable, just hide it (don't send a placeholder until
                    //    the user checks the box)
                    //
                    data = comp.RecordingDate == null ?
                           null : FisDataParser.ParseDate(comp.RecordingDate);
                    title = "Date of Sale";
                    break;
                case CompDataId.SalePrice:
                    //
                    //  If price is unavailable, just hide it (don't send a placeholder until
                    //    the user checks the box)
                    //
                    data = comp.SalePrice == null ?
                           null : FisDataParser.RemoveMeaninglessZeros(comp.SalePrice);
                    title = "Sale Price";
                    break;
                // The state text is trimmed, and then only text longer than two characters is
                // recased. A two-letter code such as "CA" keeps its capitals, while a full state
                // name is changed to Pascal case.
                case CompDataId.State:
                    //
                    //  If state is unavailable, just hide it (don't send a placeholder until
                    //    the user checks the box)
                    //
                    if (comp.SiteState == null)
                    {
                        data = null;
                    }
                    else
                    {
                        data = comp.SiteState.Trim();
                        if (data.Length > 2)
                        {
                            data = StringUtility.ConvertToPascalCase(data);
                        }
                    }
                    title = "State";
                    break;
                case CompDataId.TotalRoomCount:
                    //
                    //  If room count is unavailable, just hide it (don't send a placeholder until
                    //    the user checks the box)
                    //
                    data = comp.TotalRooms == null ? 
                           null : FisDataParser.RemoveMeaninglessZeros(comp.TotalRooms);
                    title = "Total Room Count";
                    break;
                case CompDataId.Zip:
                    data = comp.SiteZip;
                    title = "Zip";
                    break;
                // Prior price and date are both worked out from the comp's PriorSales collection
                // by the parser. This method applies no null guard of its own to these two cases.
                case CompDataId.PriorSalePrice:
                    data = FisDataParser.ParseCompPriorSalePrice(comp.PriorSales);
                    title = "Prior Sale Price";
                    break;
                case CompDataId.PriorSaleRecordingDate:
                    data = FisDataParser.ParseCompPriorSaleRecordingDate(comp.PriorSales);
                    title = "Prior Recording Date";
                    break;
                // The prior-sale source is the same fixed DataSource text. PostCompDataHelper only
                // posts it when the prior price and date cells both hold text.
                case CompDataId.PriorSaleDataSource:
                    data = DataSource;
                    title = "Prior Sale Data Source";
                    break;
                default:
                    throw new ApplicationException("Invalid CompPostDataId:  " + id);
            }
        }

        /// <summary>
        /// Builds one logical row with the title first and then one value per comp, in the order
        /// the service returned them. AddCompListViewItems then spreads it over the pages.
        /// </summary>
        private void GetCompRow(ComparableSale[] comps, CompDataId id)
        {
            string[] elements = new string[comps.Length + 1];
            elements[0] = GetCompTitle(id);
            for (int i = 0; i < comps.Length; i++)
            {
                elements[i + 1] = GetCompData(comps[i], id);
            }
            AddCompListViewItems(elements);
        }

        /// <summary>
        /// Gives every page one item for this row, starting with the title and followed by that
        /// page's share of the values. With compsPerTab 3 and 7 comps, page 0 takes elements 1 to
        /// 3, page 1 takes 4 to 6, and page 2 takes only element 7. Every page therefore has the
        /// same number of rows, which the shared row indexes rely on.
        /// </summary>
        private void AddCompListViewItems(string[] elements)
        {
            for (int i = 0; i < views.Length; i++)
            {
                ListViewItem item = new ListViewItem(elements[0]);
                for (int j = i * compsPerTab + 1, k = 0;
                    k < compsPerTab && j < elements.Length;
                    j++, k++)
                {
                    item.SubItems.Add(elements[j]);
                }
                views[i].Items.Add(item);
            }
        }

        /// <summary>
        /// Creates one list view and one tab page for each group of compsPerTab comps. Each view
        /// gets an empty label column plus one column per comp on that page.
        /// </summary>
        private void InitCompListViews(int compCount)
        {
            // Rounds up so that a partial group still gets a page. 7 comps at 3 per tab gives
            // ceil(7/3) = 3 pages, and 6 comps gives exactly 2.
            int viewsNeeded = (Int32)System.Math.Ceiling(((Double)compCount) / ((Double)compsPerTab));
            views = new EditableListView[viewsNeeded];
            for (int i = 0; i < viewsNeeded; i++)
            {
                //
                // create comparable information sections
                //
                EditableListView compView = new EditableListView();
                compView.DefaultColumnText = "▼ Select a Comparable ▼";
                compView.Font = new System.Drawing.Font("Times New Roman", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                compView.Dock = System.Windows.Forms.DockStyle.Fill;
                compView.Columns.Add(string.Empty, columnWidth);
                compView.BorderStyle = BorderStyle.None;
                compView.ShowItemToolTips = true;
                //
                //  Figure out how many comparables are on this tab page.
                //
                int logicalCompsLeft = compCount - (i * compsPerTab);
                int physicalCompsLeft;
                if (logicalCompsLeft > compsPerTab)
                {
                    physicalCompsLeft = compsPerTab;
                }
                else
                {
                    physicalCompsLeft = logicalCompsLeft;
                }
                //
                //  Create the columns for the comparables on this tab page.
                //
                for (int j = 0; j < physicalCompsLeft; j++)
                {
                    compView.Columns.Add(string.Empty, columnWidth);
                }
                views[i] = compView;
                //
                //  Create the tab page.
                //
                int pageNum = i + 1;
                string pageName = "Page " + pageNum;
                System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(pageName);
                page.Controls.Add(compView);
                this.tabCtrl.TabPages.Add(page);
                // Every page shares one handler, so picking a header choice on any page can clear
                // the same choice on the others.
                compView.ColumnNameChanged += compView_ColumnNameChanged;
            }
        }

        /// <summary>
        /// When a header on one page takes a name, any header on the other pages with that same
        /// name goes back to its default text. This keeps a sale slot from being held by columns on
        /// different pages. Columns on the page that raised the event are not checked here.
        /// </summary>
        private void compView_ColumnNameChanged(object sender, EditableListView.ColumnNameChangedEventArgs e)
        {
            foreach (EditableListView view in views)
            {
                if (!sender.Equals(view))
                {
                    foreach (ColumnHeader column in view.Columns)
                    {
                        if (column.Text.Equals(e.ColumnName))
                        {
                            column.Text = view.DefaultColumnText;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the comp half of the panel. With no comps it shows one "Page 1" tab holding a
        /// message and returns, leaving views and compColumnOptions null. Otherwise it builds the
        /// pages, adds the rows in CompDataId order, fills the header choices, and restores the
        /// ticks.
        /// </summary>
        private void InitComps(ComparableSale[] comps, int compOptionsCount)
        {
            if (comps.Length == 0)
            {
                Label noComps = new Label();
                noComps.Dock = DockStyle.Fill;
                noComps.TextAlign = ContentAlignment.MiddleCenter;
                noComps.Text = "No Comparable Data Found";
                noComps.Font = new Font(noComps.Font, FontStyle.Bold);
                noComps.BackColor = Color.FromKnownColor(KnownColor.ControlLightLight);
                noComps.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                string pageName = "Page 1";
                System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(pageName);
                page.Controls.Add(noComps);
                this.tabCtrl.TabPages.Add(page);
                return;
            }
            InitCompListViews(comps.Length);
            // The order of these calls decides each row's item index. It must match the
            // declaration order of CompDataId, which every lookup by cast relies on.
            GetCompRow(comps, CompDataId.Address1);
            GetCompRow(comps, CompDataId.City);
            GetCompRow(comps, CompDataId.State);
            GetCompRow(comps, CompDataId.Zip);
            GetCompRow(comps, CompDataId.Plus4);
            GetCompRow(comps, CompDataId.Apn);
            GetCompRow(comps, CompDataId.Proximity);
            GetCompRow(comps, CompDataId.ActualAge);
            GetCompRow(comps, CompDataId.DateOfSale);
            GetCompRow(comps, CompDataId.BathCount);
            GetCompRow(comps, CompDataId.BedroomCount);
            GetCompRow(comps, CompDataId.TotalRoomCount);
            GetCompRow(comps, CompDataId.Gla);
            GetCompRow(comps, CompDataId.SalePrice);
            GetCompRow(comps, CompDataId.VerificationSources);
            GetCompRow(comps, CompDataId.DataSources);
            GetCompRow(comps, CompDataId.PriorSalePrice);
            GetCompRow(comps, CompDataId.PriorSaleRecordingDate);
            GetCompRow(comps, CompDataId.PriorSaleDataSource);
            // One extra entry is added for "Do Not Transfer" at index 0. With compOptionsCount 3
            // the list reads "Do Not Transfer", "Transfer to Sale 1", "Transfer to Sale 2",
            // "Transfer to Sale 3".
            int count = compOptionsCount + 1;
            List<string> columnOptions = new List<string>(count);
            columnOptions.Add("Do Not Transfer");
            for (int i = 1; i < count; i++)
            {
                columnOptions.Add("Transfer to Sale " + i);
            }
            compColumnOptions = columnOptions.ToArray();
            foreach (EditableListView view in views)
            {
                view.SetDropDownItems(compColumnOptions);
            }
            // This must come last, because it indexes rows by CompDataId and attaches the
            // ItemCheck handler only after the restored ticks are in place.
            InitCompCheckBoxes();
        }

        /// <summary>
        /// Fills the subject list with one label and one formatted value per SubjectDataId row,
        /// then restores the ticks. When the result has no assessment info, the list is hidden
        /// behind a message and left empty. Its ticks are then not restored, its handler is not
        /// attached, and the subject post button ends up disabled.
        /// </summary>
        private void InitSubject(GetFisDataResult fisData)
        {
            AssessmentInfo ai = fisData.ReportResult.AssessmentInfo;
            if (ai == null)
            {
                Label noSubject = new Label();
                noSubject.Dock = DockStyle.Fill;
                noSubject.TextAlign = ContentAlignment.MiddleCenter;
                noSubject.Text = "No Subject Assessment Data Found";
                noSubject.Font = new Font(noSubject.Font, FontStyle.Bold);
                noSubject.BackColor = Color.FromKnownColor(KnownColor.ControlLightLight);
                noSubject.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                noSubject.BorderStyle = BorderStyle.Fixed3D;
                this.subjectResultView.Hide();
                this.subjectContainingPanel.Controls.Add(noSubject);
                return;
            }
            //
            //  Formatting Notes
            //
            //    NOTE:  The city results come in all cap like 
            //           "SCOTTS VALLEY". Even if I ask for title-case, I still get all-caps.
            //    
            //    NOTE:  The address results come in all cap like 
            //           "CAROLE LN". Even if I ask for title-case, I still get all-caps.
            //
            String siteState = ai.SiteState;
            // Uses the same two-character rule as the comp state. Codes stay in capitals, and
            // longer names are recased.
            if (siteState != null && siteState.Length > 2)
            {
                siteState = StringUtility.ConvertToPascalCase(siteState);
            }
            //
            //  Parsing Notes
            //
            //    NOTE:  Lot size comes in format of "6125 SF". Need to parse out the 
            //           numeric part.
            //
            //    NOTE:  If a subject number (like gla, tax amount, etc.)
            //           is unavailable (or invalid like -1), just hide
            //           it (don't send a placeholder until the user checks the box)
            //
            //    NOTE:  Census Tract comes in the format of "0036.02". Need to parse out the 
            //           numeric part.
            //
            string actualAge = FisDataParser.ParseActualAge(ai.YearBuilt, dateOfValue);
            string lotSize = FisDataParser.ParseLotSize(ai.LotSize, ai.LotSizeUnits);
            string pool = FisDataParser.ParsePool(ai.Pool);
            string taxAmount = FisDataParser.RemoveMeaninglessZeros(ai.TaxAmount);
            string totalRooms = FisDataParser.RemoveMeaninglessZeros(ai.TotalRooms);
            string assessedLandValue = FisDataParser.RemoveMeaninglessZeros(ai.AssessedLandValue);
            string assessedImprovements = FisDataParser.RemoveMeaninglessZeros(ai.AssessedImprovement);
            string censusTract;
            string fips;
            // Census tract and FIPS are both taken from the single CensusTract field, which is why
            // they fill two rows that are then posted together.
            FisDataParser.ParseCensusTractAndFips(ai.CensusTract, out censusTract, out fips);
            //
            //  Prior Sale Price and Date
            //
            string priorSalePrice = String.Empty;
            string priorSaleRecordingDate = String.Empty;
            Transfer[] transfers = fisData.ReportResult.TransferHistory;
            if (transfers != null && transfers.Length > 0)
            {
                // Keeps the transfer with the latest recording date that parses. Dates that fail
                // to parse are skipped. Because the test is strictly greater, the first of two
                // transfers with equal dates is kept.
                DateTime newestRecordingDate = DateTime.MinValue;
                foreach (Transfer transfer in transfers)
                {
                    DateTime parsedDate;
                    bool zeroMonth, zeroDay;
                    bool parseSucceeded = FisDataParser.TryParseDate(transfer.RecordingDate, out parsedDate, out zeroMonth, out zeroDay);
                    if (parseSucceeded && parsedDate > newestRecordingDate)
                    {
                        newestRecordingDate = parsedDate;
                        priorSalePrice = transfer.SalePrice;
                        priorSaleRecordingDate = FisDataParser.ParseDate(transfer.RecordingDate);
                    }
                }
            }
            //
            //  Compose Labels
            //
            List<string> labels = new List<string>();

            labels.Add("Site Address");
            labels.Add("Site City");
            labels.Add("Site State");
            labels.Add("Site Zip");
            labels.Add("Site Plus4");
            labels.Add("APN");
            labels.Add("FIPS");
            labels.Add("Census Tract");
            labels.Add("Zoning");
            labels.Add("Owner Name");
            labels.Add("Assessed Land Value (transfers to Cost Approach)");
            labels.Add("Assessed Improvement (transfers to Cost Approach)");
            labels.Add("Tax Amount");
            labels.Add("Subdivision Name");
            labels.Add("Legal Brief Description");
            labels.Add("Lot Size");
            labels.Add("Building Area");
            labels.Add("Year Built");
            labels.Add("Actual Age");
            labels.Add("Bedroom Count");
            labels.Add("Bath Count");
            labels.Add("Total Room Count");
            labels.Add("Garage (# cars)");
            labels.Add("Pool");
            labels.Add("Prior Sale Price");
            labels.Add("Prior Recording Date");
            labels.Add("Map Reference");
            labels.Add("Data Sources");
            //
            //  Compose Results
            //
            List<string> results = new List<string>();
            results.Add(StringUtility.ConvertToPascalCase(ai.SiteAddress));
            results.Add(StringUtility.ConvertToPascalCase(ai.SiteCity));
            results.Add(siteState);
            results.Add(ai.SiteZip);
            results.Add(ai.SiteZip4);
            results.Add(ai.APN);
            results.Add(fips);
            results.Add(censusTract);
            results.Add(ai.Zoning);
            results.Add(StringUtility.ConvertToPascalCase(ai.OwnerName));
            results.Add(assessedLandValue);
            results.Add(assessedImprovements);
            results.Add(taxAmount);
            results.Add(StringUtility.ConvertToPascalCase(ai.SubdivisionName));
            results.Add(StringUtility.ConvertToPascalCase(ai.LegalBriefDescription));
            results.Add(lotSize);
            results.Add(ai.BuildingArea);
            results.Add(ai.YearBuilt);
            results.Add(actualAge);
            results.Add(ai.Bedrooms);
            results.Add(ai.Baths);
            results.Add(totalRooms);
            results.Add(ai.GarageNumCars);
            results.Add(pool);
            results.Add(priorSalePrice);
            results.Add(priorSaleRecordingDate);
            results.Add(ai.MapRef);
            results.Add(DataSource);
            //
            //  Populate List View!
            //
            subjectResultView.Items.Clear();
            for (int i = 0; i < labels.Count; i++)
            {
                var item = new ListViewItem(labels[i]);
                item.SubItems.Add(results[i]);
                subjectResultView.Items.Add(item);
            }
            // This must follow the fill, because it looks up every row by SubjectDataId index.
            InitSubjectCheckboxes();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Saves the row's new tick to its matching Post* setting, and keeps FIPS from being ticked
        /// without Census Tract. Settings are written only when the state really changes. The
        /// button logic runs on every call.
        /// </summary>
        private void subjectResultView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck can fire with the new value equal to the current one. This check skips
            // writing the settings in that case.
            if (!e.CurrentValue.Equals(e.NewValue))
            {
                TelneLorConfig settings = owner.TelneLorSettings;
                //
                //  Update settings
                //
                if (e.Index == (int)SubjectDataId.Apn)
                {
                    settings.PostApn = ParseCheckState(e.NewValue, settings.PostApn);
                }
                else if (e.Index == (int)SubjectDataId.Baths)
                {
                    settings.PostBaths = ParseCheckState(e.NewValue, settings.PostBaths);
                }
                else if (e.Index == (int)SubjectDataId.Bedrooms)
                {
                    settings.PostBedrooms = ParseCheckState(e.NewValue, settings.PostBedrooms);
                }
                else if (e.Index == (int)SubjectDataId.BuildingArea)
                {
                    settings.PostBuildingArea = ParseCheckState(e.NewValue, settings.PostBuildingArea);
                }
                else if (e.Index == (int)SubjectDataId.CensusTract)
                {
                    // Unticking Census Tract also unticks FIPS, because FIPS is only posted
                    // through the census tract call. The change to FIPS fires this handler again,
                    // which saves PostFips as false.
                    bool isChecked = ParseCheckState(e.NewValue, settings.PostCensusTract);
                    settings.PostCensusTract = isChecked;
                    if (isChecked == false)
                    {
                        subjectResultView.Items[(int)SubjectDataId.Fips].Checked = false;
                    }
                }
                else if (e.Index == (int)SubjectDataId.Fips)
                {
                    // Ticking FIPS also ticks Census Tract. Without it, FIPS would be ticked but
                    // never posted. The extra change again comes back through this handler and
                    // saves PostCensusTract.
                    bool isChecked = ParseCheckState(e.NewValue, settings.PostFips);
                    settings.PostFips = isChecked;
                    if (isChecked == true)
                    {
                        subjectResultView.Items[(int)SubjectDataId.CensusTract].Checked = true;
                    }
                }
                else if (e.Index == (int)SubjectDataId.GarageNumCars)
                {
                    settings.PostGarageNumCars = ParseCheckState(e.NewValue, settings.PostGarageNumCars);
                }
                else if (e.Index == (int)SubjectDataId.LegalBriefDescription)
                {
                    settings.PostLegalBriefDescription = ParseCheckState(e.NewValue, settings.PostLegalBriefDescription);
                }
                else if (e.Index == (int)SubjectDataId.LotSize)
                {
                    settings.PostLotSize = ParseCheckState(e.NewValue, settings.PostLotSize);
                }
                else if (e.Index == (int)SubjectDataId.MapRef)
                {
                    settings.PostMapRef = ParseCheckState(e.NewValue, settings.PostMapRef);
                }
                else if (e.Index == (int)SubjectDataId.OwnerName)
                {
                    settings.PostOwnerName = ParseCheckState(e.NewValue, settings.PostOwnerName);
                }
                else if (e.Index == (int)SubjectDataId.PoolYesNo)
                {
                    settings.PostPoolYesNo = ParseCheckState(e.NewValue, settings.PostPoolYesNo);
                }
                else if (e.Index == (int)SubjectDataId.SalePrice)
                {
                    settings.PostSalePrice = ParseCheckState(e.NewValue, settings.PostSalePrice);
                }
                else if (e.Index == (int)SubjectDataId.RecordingDate)
                {
                    settings.PostRecordingDate = ParseCheckState(e.NewValue, settings.PostRecordingDate);
                }
                else if (e.Index == (int)SubjectDataId.SiteAddress)
                {
                    settings.PostSiteAddress = ParseCheckState(e.NewValue, settings.PostSiteAddress);
                }
                else if (e.Index == (int)SubjectDataId.SiteCity)
                {
                    settings.PostSiteCity = ParseCheckState(e.NewValue, settings.PostSiteCity);
                }
                else if (e.Index == (int)SubjectDataId.SiteState)
                {
                    settings.PostSiteState = ParseCheckState(e.NewValue, settings.PostSiteState);
                }
                else if (e.Index == (int)SubjectDataId.SiteZip)
                {
                    settings.PostSiteZip = ParseCheckState(e.NewValue, settings.PostSiteZip);
                }
                else if (e.Index == (int)SubjectDataId.SitePlus4)
                {
                    settings.PostSitePlus4 = ParseCheckState(e.NewValue, settings.PostSitePlus4);
                }
                else if (e.Index == (int)SubjectDataId.SubdivisionName)
                {
                    settings.PostSubdivisionName = ParseCheckState(e.NewValue, settings.PostSubdivisionName);
                }
                else if (e.Index == (int)SubjectDataId.TaxAmount)
                {
                    settings.PostTaxAmount = ParseCheckState(e.NewValue, settings.PostTaxAmount);
                }
                else if (e.Index == (int)SubjectDataId.TotalRooms)
                {
                    settings.PostTotalRooms = ParseCheckState(e.NewValue, settings.PostTotalRooms);
                }
                else if (e.Index == (int)SubjectDataId.YearBuilt)
                {
                    settings.PostYearBuilt = ParseCheckState(e.NewValue, settings.PostYearBuilt);
                }
                else if (e.Index == (int)SubjectDataId.ActualAge)
                {
                    settings.PostActualAge = ParseCheckState(e.NewValue, settings.PostActualAge);
                }
                else if (e.Index == (int)SubjectDataId.Zoning)
                {
                    settings.PostZoning = ParseCheckState(e.NewValue, settings.PostZoning);
                }
                else if (e.Index == (int)SubjectDataId.AssessedImprovements)
                {
                    settings.PostAssessedImprovements = ParseCheckState(e.NewValue, settings.PostAssessedImprovements);
                }
                else if (e.Index == (int)SubjectDataId.AssessedLandValue)
                {
                    settings.PostAssessedLandValue = ParseCheckState(e.NewValue, settings.PostAssessedLandValue);
                }
                else if (e.Index == (int)SubjectDataId.DataSources)
                {
                    settings.PostDataSources = ParseCheckState(e.NewValue, settings.PostDataSources);
                }
            }

            // ItemCheck fires before Checked changes, so the row's index and its new value are
            // passed. The button logic then leaves out that row's stale Checked value.
            EnableDisablePostSubjectButton(e.Index, e.NewValue);
        }

        /// <summary>
        /// Sets the subject post button from one pending tick change. Ticking always enables it.
        /// Unticking, or any other state, enables it only if some other row is still ticked. With
        /// no active report the button is not touched and stays disabled from construction.
        /// </summary>
        private void EnableDisablePostSubjectButton(int index, CheckState status)
        {
            if (owner.ActiveReport != null)
            {
                bool isItemBeingChecked = status.Equals(CheckState.Checked);
                if (isItemBeingChecked)
                {
                    postSubjectButton.Enabled = true;
                }
                else
                {
                    //
                    //  Either it was switched to unchecked or null. Loop through the list to see
                    //    if anything else is checked.
                    //
                    for (int i = 0; i < subjectResultView.Items.Count; i++)
                    {
                        // The changing row is skipped because its Checked property still shows the
                        // old value while ItemCheck is running.
                        if (subjectResultView.Items[i].Checked && index != i)
                        {
                            postSubjectButton.Enabled = true;
                            return;
                        }
                    }
                    //
                    //  If nothing else is checked, disable the button.
                    //
                    postSubjectButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Does the same for the comp button across every page. Row index e.Index is skipped on all
        /// pages, because compView_ItemCheck has already set that row on the other pages to the new
        /// state and the sender's row still shows the old one.
        /// </summary>
        private void EnableDisablePostCompButton(int index, CheckState status)
        {
            if (owner.ActiveReport != null)
            {
                bool isItemBeingChecked = status.Equals(CheckState.Checked);
                if (isItemBeingChecked)
                {
                    postCompButton.Enabled = true;
                }
                else
                {
                    //
                    //  Either it was switched to unchecked or null. Loop through the list to see
                    //    if anything else is checked.
                    //
                    foreach (EditableListView view in views)
                    {
                        for (int i = 0; i < view.Items.Count; i++)
                        {
                            if (view.Items[i].Checked && index != i)
                            {
                                postCompButton.Enabled = true;
                                return;
                            }
                        }
                    }
                    //
                    //  If nothing else is checked, disable the button.
                    //
                    postCompButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Maps a comp row index to its saved PostComp* setting. This relies on the item index
        /// being the CompDataId value, and it throws for an index outside the enum.
        /// </summary>
        private bool GetCompConfigValue(int itemIndex)
        {
            TelneLorConfig settings = owner.TelneLorSettings;
            switch ((CompDataId)itemIndex)
            {
                case CompDataId.ActualAge:
                    return settings.PostCompActualAge;
                case CompDataId.Address1:
                    return settings.PostCompAddress1;
                case CompDataId.City:
                    return settings.PostCompCity;
                case CompDataId.State:
                    return settings.PostCompState;
                case CompDataId.Zip:
                    return settings.PostCompZip;
                case CompDataId.Plus4:
                    return settings.PostCompPlus4;
                case CompDataId.Apn:
                    return settings.PostCompApn;
                case CompDataId.BathCount:
                    return settings.PostCompBathCount;
                case CompDataId.BedroomCount:
                    return settings.PostCompBedroomCount;
                case CompDataId.DataSources:
                    return settings.PostCompDataSources;
                case CompDataId.DateOfSale:
                    return settings.PostCompDateOfSale;
                case CompDataId.Gla:
                    return settings.PostCompGla;
                case CompDataId.Proximity:
                    return settings.PostCompProximity;
                case CompDataId.SalePrice:
                    return settings.PostCompSalePrice;
                case CompDataId.TotalRoomCount:
                    return settings.PostCompTotalRoomCount;
                case CompDataId.VerificationSources:
                    return settings.PostCompVerificationSources;
                case CompDataId.PriorSalePrice:
                    return settings.PostCompPriorSalePrice;
                case CompDataId.PriorSaleRecordingDate:
                    return settings.PostCompPriorSaleRecordingDate;
                case CompDataId.PriorSaleDataSource:
                    return settings.PostCompPriorSaleDataSource;
                default:
                    throw new ApplicationException("Invalid comparable data ID:  " + itemIndex);
            }
        }

        /// <summary>
        /// Writes a comp row's tick back to its PostComp* setting. It uses the same
        /// index-to-setting mapping as GetCompConfigValue and throws for an unknown index.
        /// </summary>
        private void SetCompConfigValue(int itemIndex, bool val)
        {
            TelneLorConfig settings = owner.TelneLorSettings;
            switch ((CompDataId)itemIndex)
            {
                case CompDataId.ActualAge:
                    settings.PostCompActualAge = val;
                    break;
                case CompDataId.Address1:
                    settings.PostCompAddress1 = val;
                    break;
                case CompDataId.City:
                    settings.PostCompCity = val;
                    break;
                case CompDataId.State:
                    settings.PostCompState = val;
                    break;
                case CompDataId.Zip:
                    settings.PostCompZip = val;
                    break;
                case CompDataId.Plus4:
                    settings.PostCompPlus4 = val;
                    break;
                case CompDataId.Apn:
                    settings.PostCompApn = val;
                    break;
                case CompDataId.BathCount:
                    settings.PostCompBathCount = val;
                    break;
                case CompDataId.BedroomCount:
                    settings.PostCompBedroomCount = val;
                    break;
                case CompDataId.DataSources:
                    settings.PostCompDataSources = val;
                    break;
                case CompDataId.DateOfSale:
                    settings.PostCompDateOfSale = val;
                    break;
                case CompDataId.Gla:
                    settings.PostCompGla = val;
                    break;
                case CompDataId.Proximity:
                    settings.PostCompProximity = val;
                    break;
                case CompDataId.SalePrice:
                    settings.PostCompSalePrice = val;
                    break;
                case CompDataId.TotalRoomCount:
                    settings.PostCompTotalRoomCount = val;
                    break;
                case CompDataId.VerificationSources:
                    settings.PostCompVerificationSources = val;
                    break;
                case CompDataId.PriorSalePrice:
                    settings.PostCompPriorSalePrice = val;
                    break;
                case CompDataId.PriorSaleRecordingDate:
                    settings.PostCompPriorSaleRecordingDate = val;
                    break;
                case CompDataId.PriorSaleDataSource:
                    settings.PostCompPriorSaleDataSource = val;
                    break;
                default:
                    throw new ApplicationException("Invalid comparable data ID:  " + itemIndex);
            }
        }

        /// <summary>
        /// Handles a tick change on any comp page. It saves the new state, copies it to the same
        /// row on every other page, applies the address-line rules, and then sets the comp button.
        /// Unlike the subject handler, it runs these steps even when the state does not change.
        /// </summary>
        public void compView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            bool currentState = GetCompConfigValue(e.Index);
            // An indeterminate new value keeps the saved setting. A plain check or uncheck
            // replaces it.
            bool newState = ParseCheckState(e.NewValue, currentState);
            SetCompConfigValue(e.Index, newState);

            foreach (EditableListView view in views)
            {
                if (!view.Equals(sender))
                {
                    try
                    {
                        // The handler is detached while the other pages are updated. Otherwise
                        // each copied tick would run this handler again and copy it back to every
                        // page. The finally block attaches it again even if setting Checked
                        // throws.
                        view.ItemCheck -= compView_ItemCheck;
                        view.Items[e.Index].Checked = newState;
                    }
                    finally
                    {
                        view.ItemCheck += compView_ItemCheck;
                    }
                }
            }

            //
            //  Dependency Check
            //

            const int cityIndex = (int)CompDataId.City;
            const int stateIndex = (int)CompDataId.State;
            const int zipIndex = (int)CompDataId.Zip;
            const int plus4Index = (int)CompDataId.Plus4;
            const int apnIndex = (int)CompDataId.Apn;

            TelneLorConfig settings = owner.TelneLorSettings;

            // The rules below act only on the first page's items. Each change they make fires this
            // handler again, which saves the setting and copies it to the other pages. The handler
            // is only attached when comps exist, so views[0] is always present here.
            ListViewItem cityItem = views[0].Items[cityIndex];
            ListViewItem stateItem = views[0].Items[stateIndex];
            ListViewItem zipItem = views[0].Items[zipIndex];
            ListViewItem plus4Item = views[0].Items[plus4Index];
            ListViewItem apnItem = views[0].Items[apnIndex];

            // APN and the city line both post into Address2. Ticking APN unticks City, State, Zip
            // and Plus4, and each of those changes is saved through the handler it fires.
            if (e.Index == apnIndex && settings.PostCompApn)
            {
                if (cityItem.Checked)
                {
                    cityItem.Checked = false;
                }
                if (stateItem.Checked)
                {
                    stateItem.Checked = false;
                }
                if (zipItem.Checked)
                {
                    zipItem.Checked = false;
                }
                if (plus4Item.Checked)
                {
                    plus4Item.Checked = false;
                }
            }
            else if (e.Index == cityIndex && settings.PostCompCity ||
                     e.Index == stateIndex && settings.PostCompState ||
                     e.Index == zipIndex && settings.PostCompZip ||
                     e.Index == plus4Index && settings.PostCompPlus4)
            {
                // The reverse rule: ticking any part of the city line unticks APN, so only one
                // source is ticked for Address2.
                if (apnItem.Checked)
                {
                    apnItem.Checked = false;
                }
            }
            // This is a separate if, so it runs after the APN rules. Unticking Zip also unticks
            // Plus4, because plus-4 is only posted together with the zip.
            if (e.Index == zipIndex && !settings.PostCompZip)
            {
                if (plus4Item.Checked)
                {
                    plus4Item.Checked = false;
                }
            }
            else if (e.Index == plus4Index && settings.PostCompPlus4)
            {
                // Ticking Plus4 ticks Zip if it is not already ticked, so a ticked plus-4 always
                // has a zip to go with it.
                if (zipItem.Checked == false)
                {
                    zipItem.Checked = true;
                }
            }

            // Passes the index and new value for the same reason as on the subject side: the
            // changed row still shows its old Checked value.
            EnableDisablePostCompButton(e.Index, e.NewValue);
        }

        /// <summary>
        /// Turns a check state into a saved bool. Checked gives true and Unchecked gives false.
        /// Indeterminate keeps currentlySaved, so it never changes a setting.
        /// </summary>
        private bool ParseCheckState(CheckState state, bool currentlySaved)
        {
            if (state.Equals(CheckState.Checked))
            {
                return true;
            }
            if (state.Equals(CheckState.Unchecked))
            {
                return false;
            }
            return currentlySaved;
        }

        /// <summary>
        /// Sets both buttons from the finished, restored state at construction. Without an active
        /// report both are disabled. Otherwise each button is enabled when at least one of its rows
        /// is ticked.
        /// </summary>
        private void EnableDisablePostDataButtons()
        {
            if (owner.ActiveReport == null)
            {
                postSubjectButton.Enabled = false;
                postCompButton.Enabled = false;
                return;
            }
            EnableDisablePostSubjectButton();
            EnableDisablePostCompsButton();
        }

        /// <summary>
        /// Enables the subject button if any subject row is ticked. With no subject data the list
        /// is empty, so the button is disabled.
        /// </summary>
        private void EnableDisablePostSubjectButton()
        {
            foreach (ListViewItem item in subjectResultView.Items)
            {
                if (item.Checked)
                {
                    postSubjectButton.Enabled = true;
                    return;
                }
            }
            postSubjectButton.Enabled = false;
        }

        /// <summary>
        /// Enables the comp button if any row on any page is ticked. With no comps, views is null
        /// and the button is disabled.
        /// </summary>
        private void EnableDisablePostCompsButton()
        {
            if (views != null)
            {
                foreach (EditableListView view in views)
                {
                    foreach (ListViewItem item in view.Items)
                    {
                        if (item.Checked)
                        {
                            postCompButton.Enabled = true;
                            return;
                        }
                    }
                }
            }
            postCompButton.Enabled = false;
        }
        #endregion
    }
}
