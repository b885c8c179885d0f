/*
 * Hosts a step-by-step wizard in a Windows Forms main window. One AbstractWizardElement at a time
 * fills the right-hand wizard panel. Its title and description go in the gradient labels, and any
 * secondary control it has goes in the scrolling left panel. The Next and Previous buttons and
 * most menu items run through TransitionHelper or DialogTransitionHelper. These disable the menus,
 * ask for the next element, swap it in through the CurrentWizardControl setter, then enable menus
 * and buttons again from the new element's Supports and Allows flags. The constructor looks up the
 * open report's form id through an OLE wrapper, builds the map manager and starts on a login
 * element.
 */
namespace Branevik.TelneLor.Gui
{
	using System;
	using Branevik.Util;
	using Branevik.TraOleNet;
	using Branevik.FisProxyClient;
    using Branevik.TelneLor;
    using System.Drawing;
    using System.Web;
    using System.Windows.Forms;
    using System.Web.Services.Protocols;
    using System.Web.Services;
	
	public class ParentWizardForm : Form
	{
        private Panel wizardPanel;
        private Panel navigationPanelContainer;
        private ToolStripStatusLabel statLabel;
        private ToolStripProgressBar statusProgress;
        private ToolStripStatusLabel lookupsRemainingLabel;
		private ToolStripStatusLabel progressDescriptionLabel;
        private ToolStripMenuItem newLookupToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
		private MenuStrip mainMenuContainer;
		// This field lets us have an accurate timestamp of the most recent
		// time data was requested for lookup from the program.
		public DateTime LastLookupTime;

		public readonly AppVariables AppSettings;
		public readonly SaveFileDialog SaveImageDialog;

		// A field that stores whether or not the "Post Version Check" 
		// passed successfully.
		public readonly bool TraVersionCheck;

		#region constants
		private const string BETA_VERSION = "1.8.0.0";
		/// <summary>
		/// Always returns true, so the About dialog shows BETA_VERSION instead of
		/// AppSettings.ProductVersion.
		/// </summary>
		private bool IsBeta
		{
			get
			{
				return true;
			}
		}

		#endregion // constants

		#region fields
		public readonly Branevik.Util.MessagePump MessagePumper;
		public readonly Branevik.TraOleNet.MapFileManager MapManager;
		public readonly String ActiveReport;
		public readonly String ActiveReportFormId;
		public readonly TraConfig TraSettings;
		public readonly TelneLorConfig TelneLorSettings;

		private Panel bigPanel;
		private Panel parentPanel;
		private Panel appPanel;

		private Button nextButton;
		private Button previousButton;
		/// <summary>
		/// Backing field for CurrentWizardControl; change it only through that setter, or the
		/// wizard panel, labels and buttons fall out of step with it.
		/// </summary>
		private AbstractWizardElement currentWizControl = null;

		/// <summary>
		/// The element New Lookup goes back to; while it is null, NewLookupHelper returns null and
		/// the current element stays.
		/// </summary>
		public AbstractWizardElement LastAddressControl = null;

		private ToolStripMenuItem changeLoginToolStripMenuItem;
		private ToolStripMenuItem changePasswordToolStripMenuItem;
		private ToolStripMenuItem changePasswordRecoveryToolStripMenuItem;
		private NotifyIcon notifier;
		private ToolStripStatusLabel expiresLabel;

		private GradientLabel wizardHeadingLabel;
		private GradientLabel instructionsLabel;
		/// <summary>
		/// A negative value means the count is unknown and is shown as "?".
		/// </summary>
		private int lookupsRemainingCount;
		private ToolStripMenuItem helpHelpToolStripMenuItem;

		private Boolean flatUi = false;
		private Panel oppPanel;
		private DateTime expireDate;
		#endregion // fields
		#region "Win Form Designer generated code"

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Chained by the public constructor so every designer control exists before any field or
		/// property below touches it.
		/// </summary>
		private ParentWizardForm()
		{
			InitializeComponent();
		}

		public ParentWizardForm(TraConfig traSettings, AppVariables settings,
			String activeReport, bool traVersionCheck)
			: this()
		{
			
			this.flatUi = false;
			this.helpHelpToolStripMenuItem.Text = settings.VendorInfo.ProductName + " &Help";
			LastLookupTime = DateTime.MinValue;
			AppSettings = settings;
			TraVersionCheck = traVersionCheck;

			// Must follow the AppSettings assignment, because InitNotificationIcon reads
			// AppSettings.VendorInfo, and it takes the form Icon loaded by InitializeComponent.
			InitNotificationIcon();
			SaveImageDialog = new SaveFileDialog();
			MessagePumper = new MessagePump();
			// Lookup Count
			LookupsRemainingCount = -1;
			// The setter writes this date's short form into the expiry label; EnableControls
			// decides whether that label is visible.
			ExpirationDate = DateTime.MaxValue;

			// Status Bar 
            ProgressControl.Visible = false;
            ProgressDescriptionControl.Visible = false;

			// Set the title header
			base.Text = AppSettings.VendorInfo.ProductName;

			// Create an OLE wrapper
			TraSettings = traSettings;
			TelneLorSettings = new TelneLorConfig();
			ActiveReport = activeReport;
			// The wrapper is disposed when this block ends, so the toolkit is used only inside it.
			using (TraOleWrapper wrapper = new TraOleWrapper())
			{
				// Create a toolkit for working with the OLE wrapper
				TraToolkit toolkit = new TraToolkit(wrapper, TraSettings);
				// With no open report the form id stays null, MapFileManager receives null, and
				// the Shown handler later shows a balloon saying that posting needs an open
				// report.
				if (ActiveReport != null)
				{
					ActiveReportFormId = toolkit.GetReportType(ActiveReport);
				}
				else
				{
					ActiveReportFormId = null;
				}
				MapManager = new MapFileManager(TraSettings, ActiveReportFormId);

				// Initialize the wizard to the login screen
				CurrentWizardControl = new LoginControl(null, this);
				
				// Enable/Disable the menus
				EnableControls();
			}
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes the element reached through HighestParent instead of the visible
				// element itself.
				if (CurrentWizardControl != null)
				{
					AbstractWizardElement control =
						CurrentWizardControl.HighestParent;
					control.Dispose();
				}
				if (SaveImageDialog != null)
				{
					SaveImageDialog.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			// General
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParentWizardForm));
			// Panels
			System.Windows.Forms.Panel navigationPanel = new System.Windows.Forms.Panel();
			this.nextButton = new System.Windows.Forms.Button();
			this.previousButton = new System.Windows.Forms.Button();
			// Status Bar
			this.statLabel = new ToolStripStatusLabel();
			System.Windows.Forms.StatusStrip statStrip = new System.Windows.Forms.StatusStrip();
			this.statusProgress = new ToolStripProgressBar();
			// more status bar!
			this.progressDescriptionLabel = new ToolStripStatusLabel();
			// Even More status Bar
			this.expiresLabel = new ToolStripStatusLabel();
			this.lookupsRemainingLabel = new ToolStripStatusLabel();
			// Main Menu
			System.Windows.Forms.ToolStripMenuItem menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.newLookupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.helpHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

			System.Windows.Forms.ToolStripMenuItem editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeLoginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changePasswordRecoveryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			// new controls
			this.oppPanel = new System.Windows.Forms.Panel();
			// new
			this.wizardHeadingLabel = new GradientLabel();
			this.instructionsLabel = new GradientLabel();
			// new
			this.wizardPanel = new System.Windows.Forms.Panel();
			this.navigationPanelContainer = new System.Windows.Forms.Panel();
			this.parentPanel = new System.Windows.Forms.Panel();
			this.appPanel = new System.Windows.Forms.Panel();
			this.bigPanel = new System.Windows.Forms.Panel();
			this.mainMenuContainer = new System.Windows.Forms.MenuStrip();
			this.notifier = new System.Windows.Forms.NotifyIcon(this.components);
			// new 
			navigationPanel.SuspendLayout();
			statStrip.SuspendLayout();
			this.oppPanel.SuspendLayout();
			this.navigationPanelContainer.SuspendLayout();
			this.parentPanel.SuspendLayout();
			this.appPanel.SuspendLayout();
			this.mainMenuContainer.SuspendLayout();
			this.SuspendLayout();
			//
			// navigationPanel
			//
			navigationPanel.Controls.Add(this.nextButton);
			navigationPanel.Controls.Add(this.previousButton);
			navigationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			navigationPanel.Location = new System.Drawing.Point(0, 0);
			navigationPanel.Name = "navigationPanel";
			navigationPanel.Size = new System.Drawing.Size(316, 40);
			navigationPanel.TabIndex = 98;
			//
			// nextButton
			//
			this.nextButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.nextButton.Location = new System.Drawing.Point(224, 8);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(80, 24);
			this.nextButton.TabIndex = 99;
			this.nextButton.Text = "&Next";
			this.nextButton.Click += new System.EventHandler(this.NextClick);
			//
			// previousButton
			//
			this.previousButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.previousButton.Location = new System.Drawing.Point(8, 8);
			this.previousButton.Name = "previousButton";
			this.previousButton.Size = new System.Drawing.Size(80, 24);
			this.previousButton.TabIndex = 100;
			this.previousButton.Text = "&Previous";
			this.previousButton.Click += new System.EventHandler(this.PreviousClick);
			//
			// statStrip
			//
			statStrip.AutoSize = false;
			statStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statLabel,
            this.progressDescriptionLabel,
            this.statusProgress,
            this.expiresLabel,
            this.lookupsRemainingLabel});
			statStrip.Location = new System.Drawing.Point(0, 470);
			statStrip.Name = "statStrip";
			statStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
			statStrip.Size = new System.Drawing.Size(576, 22);
			statStrip.TabIndex = 2;
			//
			// statLabel
			//
			this.statLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.statLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.statLabel.Name = "statLabel";
			this.statLabel.Size = new System.Drawing.Size(250, 17);
			this.statLabel.Spring = true;
			this.statLabel.Text = "Ready";
			this.statLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// progressDescriptionLabel
			//
			this.progressDescriptionLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.progressDescriptionLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.progressDescriptionLabel.Name = "progressDescriptionLabel";
			this.progressDescriptionLabel.Size = new System.Drawing.Size(4, 17);
			this.progressDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// statusProgress
			//
			this.statusProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.statusProgress.Name = "statusProgress";
			this.statusProgress.Size = new System.Drawing.Size(100, 16);
			this.statusProgress.Step = 1;
			//
			// expiresLabel
			//
			this.expiresLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.expiresLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.expiresLabel.Name = "expiresLabel";
			this.expiresLabel.Size = new System.Drawing.Size(57, 17);
			this.expiresLabel.Text = "Expires:  ?";
            this.expiresLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lookupsLabel
			//
			this.lookupsRemainingLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.lookupsRemainingLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.lookupsRemainingLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lookupsRemainingLabel.Name = "lookupsRemainingLabel";
			this.lookupsRemainingLabel.Size = new System.Drawing.Size(117, 17);
			this.lookupsRemainingLabel.Text = "Lookups Remaining:  ?";
			this.lookupsRemainingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// mainMenuContainer
			//
			this.mainMenuContainer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									menuItemFile,
									editMenuItem,
									menuItemHelp});
			this.mainMenuContainer.Location = new System.Drawing.Point(0, 0);
			this.mainMenuContainer.Name = "mainMenuContainer";
			this.mainMenuContainer.Size = new System.Drawing.Size(576, 24);
			this.mainMenuContainer.TabIndex = 1;
			//
			// fileMenuItem
			//
			menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.newLookupToolStripMenuItem,
                                    this.exitToolStripMenuItem});
			menuItemFile.Name = "fileToolStripMenuItem";
			menuItemFile.Size = new System.Drawing.Size(35, 20);
			menuItemFile.Text = "&File";
			//
			// menuItemNewLookup
			//
			this.newLookupToolStripMenuItem.Name = "newLookupToolStripMenuItem";
			this.newLookupToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.newLookupToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.newLookupToolStripMenuItem.Text = "&New Lookup";
			this.newLookupToolStripMenuItem.Click += new System.EventHandler(this.menuItemNewLookup_Click);
			//
			// menuItemExit
			//
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.menuItemExit_Click);

			//
			// manu Item HELP
			//
			menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.helpHelpToolStripMenuItem,
                                    this.aboutToolStripMenuItem});
			menuItemHelp.Name = "helpToolStripMenuItem";
			menuItemHelp.Size = new System.Drawing.Size(40, 20);
			menuItemHelp.Text = "&Help";
			//
			// menuItemHelpHelp
			//
			this.helpHelpToolStripMenuItem.Name = "helpHelpToolStripMenuItem";
			this.helpHelpToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.helpHelpToolStripMenuItem.Text = "&Help";
			this.helpHelpToolStripMenuItem.Click += new System.EventHandler(this.helpHelpToolStripMenuItem_Click);
			//
			// menuItemAbout
			//
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);

			// 
			// Edit Menu Item
			//
			editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                    this.changeLoginToolStripMenuItem,
                                    this.changePasswordToolStripMenuItem,
                                    this.changePasswordRecoveryToolStripMenuItem});
			editMenuItem.Name = "editToolStripMenuItem";
			editMenuItem.Size = new System.Drawing.Size(37, 20);
			editMenuItem.Text = "&Edit";
			//
			// changeLoginToolStripMenuItem
			//
			this.changeLoginToolStripMenuItem.Name = "changeLoginToolStripMenuItem";
			this.changeLoginToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.changeLoginToolStripMenuItem.Text = "&Login";
			this.changeLoginToolStripMenuItem.Click += new System.EventHandler(this.menuItemNewLogin_Click);
			//
			// changePasswordToolStripMenuItem
			//
			this.changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
			this.changePasswordToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.changePasswordToolStripMenuItem.Text = "Change &Password";
			this.changePasswordToolStripMenuItem.Click += new System.EventHandler(this.changePasswordToolStripMenuItem_Click);
			//
			// changePasswordRecoveryToolStripMenuItem
			//
			this.changePasswordRecoveryToolStripMenuItem.Name = "changePasswordRecoveryToolStripMenuItem";
			this.changePasswordRecoveryToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.changePasswordRecoveryToolStripMenuItem.Text = "&Change Password Recovery";
			this.changePasswordRecoveryToolStripMenuItem.Click += new System.EventHandler(this.changePasswordRecoveryToolStripMenuItem_Click);

			//
			// oppPanel
			//
			this.oppPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.oppPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.oppPanel.Controls.Add(this.instructionsLabel);
			this.oppPanel.Controls.Add(this.wizardHeadingLabel);
			this.oppPanel.Controls.Add(this.wizardPanel);
			this.oppPanel.Location = new System.Drawing.Point(260, 0);
			this.oppPanel.Name = "oppPanel";
			this.oppPanel.Size = new System.Drawing.Size(316, 431);
			this.oppPanel.TabIndex = 1;
			//
			// instructionsLabel
			//
			this.instructionsLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.instructionsLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.instructionsLabel.LeftColor = System.Drawing.SystemColors.ActiveCaption;
			this.instructionsLabel.Location = new System.Drawing.Point(0, 362);
			this.instructionsLabel.Name = "instructionsLabel";
			this.instructionsLabel.RightColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.instructionsLabel.Size = new System.Drawing.Size(312, 69);
			this.instructionsLabel.TabIndex = 2;
			this.instructionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// wizardHeadingLabel
			//
			this.wizardHeadingLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.wizardHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizardHeadingLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.wizardHeadingLabel.LeftColor = System.Drawing.SystemColors.ActiveCaption;
			this.wizardHeadingLabel.Location = new System.Drawing.Point(0, 0);
			this.wizardHeadingLabel.Name = "wizardHeadingLabel";
			this.wizardHeadingLabel.RightColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.wizardHeadingLabel.Size = new System.Drawing.Size(312, 32);
			this.wizardHeadingLabel.TabIndex = 1;
			this.wizardHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// wizardPanel
			//
			this.wizardPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top |
				System.Windows.Forms.AnchorStyles.Bottom |
				System.Windows.Forms.AnchorStyles.Left |
				System.Windows.Forms.AnchorStyles.Right);
			this.wizardPanel.Location = new System.Drawing.Point(0, 32);
			this.wizardPanel.Name = "wizardPanel";
			this.wizardPanel.Size = new System.Drawing.Size(312, 327);
			this.wizardPanel.TabIndex = 0;
			this.wizardPanel.TabStop = true;
			//
			// navigationPanelContainer
			//
			this.navigationPanelContainer.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.navigationPanelContainer.Controls.Add(navigationPanel);
			this.navigationPanelContainer.Location = new System.Drawing.Point(260, 431);
			this.navigationPanelContainer.Name = "navigationPanelContainer";
			this.navigationPanelContainer.Size = new System.Drawing.Size(316, 40);
			this.navigationPanelContainer.TabIndex = 2;
			//
			// parentPanel
			//
			this.parentPanel.Controls.Add(statStrip);
			this.parentPanel.Controls.Add(this.appPanel);
			this.parentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.parentPanel.Location = new System.Drawing.Point(0, 24);
			this.parentPanel.Name = "parentPanel";
			this.parentPanel.Size = new System.Drawing.Size(576, 492);
			this.parentPanel.TabIndex = 0;
			//
			// appPanel
			//
			this.appPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.appPanel.Controls.Add(this.navigationPanelContainer);
			this.appPanel.Controls.Add(this.oppPanel);
			this.appPanel.Controls.Add(bigPanel);
			this.appPanel.Location = new System.Drawing.Point(0, 0);
			this.appPanel.Name = "appPanel";
			this.appPanel.Size = new System.Drawing.Size(576, 471);
			this.appPanel.TabIndex = 1;
			//
			// bigPanel
			//
			bigPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right;
			bigPanel.AutoScroll = true;
			bigPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			bigPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			bigPanel.Location = new System.Drawing.Point(0, 0);
			bigPanel.Name = "bigPanel";
			bigPanel.Size = new System.Drawing.Size(258, 471);
			bigPanel.TabIndex = 0;
			// 
			// notifier
			// 
			this.notifier.Text = "TRAMap";
			this.notifier.BalloonTipClosed += new System.EventHandler(this.NotificationIconHideHandler);
			this.notifier.BalloonTipClicked += new System.EventHandler(this.NotificationIconHideHandler);
			//
			// ParentWizardForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(576, 516);
			this.Controls.Add(this.parentPanel);
			this.Controls.Add(this.mainMenuContainer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenuContainer;
			this.MinimumSize = new System.Drawing.Size(512, 550);
			this.Name = "ParentWizardForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Shown += new System.EventHandler(this.ParentWizardForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParentWizardForm_FormClosing);

			// finalize
			navigationPanel.ResumeLayout(false);
			statStrip.ResumeLayout(false);
			statStrip.PerformLayout();
			this.oppPanel.ResumeLayout(false);
			this.navigationPanelContainer.ResumeLayout(false);
			this.parentPanel.ResumeLayout(false);
			this.appPanel.ResumeLayout(false);
			this.mainMenuContainer.ResumeLayout(false);
			this.mainMenuContainer.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion // "Win Form Designer generated code"

		#region properties
		public int BigPanelWidth
		{
			get
			{
				return this.bigPanel.Width;
			}
		}

		public AbstractWizardElement CurrentWizardControl
		{
			get
			{
				return currentWizControl;
			}
			// Detaches the old element, and disposes it only when ShowOnlyOnce is set; other
			// elements are just removed, so they can be added again later. The field must be
			// assigned before InitCurrentWizardControl, which reads it through the getter.
			// Assigning null empties the panel and clears the heading and instructions.
			set
			{
				AbstractWizardElement newControl = value;
				AbstractWizardElement oldControl = currentWizControl;
				if (oldControl != null)
				{
					wizardPanel.Controls.Remove(oldControl);
					if (oldControl.ShowOnlyOnce)
					{
						oldControl.Dispose();
					}
				}
				if (newControl != null)
				{
					newControl.Dock = DockStyle.Fill;
					wizardPanel.Controls.Add(newControl);
				}
				currentWizControl = newControl;
				InitCurrentWizardControl();
			}
		}

		public int LookupsRemainingCount
		{
			get
			{
				return lookupsRemainingCount;
			}
			// Example: -1 gives " Lookups Remaining:  ?", and 5 gives " Lookups Remaining:  5".
			// The value is stored before the text is built.
			set
			{
				lookupsRemainingCount = value;
				if (value < 0)
				{
					LookupsRemainingControl.Text = " Lookups Remaining:  ?";
				}
				else
				{
					LookupsRemainingControl.Text = " Lookups Remaining:  " + lookupsRemainingCount;
				}
			}
		}

		public Boolean FlatUi
		{
			get
			{
				return flatUi;
			}
			// Worked with the designer sizes: y is 32 and wpHeight is 362 - 32 = 330. Flat mode
			// places the wizard panel at (0,0) with height 330 + 32 + 69 = 431, covering the
			// hidden heading and instructions, and drops both panel borders. Otherwise the panel
			// sits at (0,32) with height 330. Current label positions are used, so after a resize
			// the numbers follow the anchored labels.
			set
			{
				this.flatUi = value;
				this.wizardHeadingLabel.Visible = !value;
				this.instructionsLabel.Visible = !value;
				int y = wizardHeadingLabel.Height;
				int wpHeight = instructionsLabel.Location.Y - y;
				if (this.flatUi)
				{
					this.wizardPanel.Location = new Point(0, 0);
                    int height = wpHeight + y + this.instructionsLabel.Height;
					this.wizardPanel.Size = new Size(this.wizardPanel.Width, height);
                    this.bigPanel.BorderStyle = BorderStyle.None;
                    this.oppPanel.BorderStyle = BorderStyle.None;
				}
				else
				{
					this.wizardPanel.Location = new Point(0, y);
                    this.wizardPanel.Size = new Size(this.wizardPanel.Width, wpHeight);
                    this.bigPanel.BorderStyle = BorderStyle.Fixed3D;
                    this.oppPanel.BorderStyle = BorderStyle.Fixed3D;
				}
			}
		}

		public DateTime ExpirationDate
		{
			get
			{
				return expireDate;
			}
			set
			{
				expireDate = value;
                // ToShortDateString follows the current culture, so the label format varies by
                // machine.
                ExpireDateControl.Text = "Expires:  " + expireDate.ToShortDateString();
			}
		}

		public string Instructions
		{
			get
			{
				return instructionsLabel.Text;
			}
			set
			{
				this.instructionsLabel.Text = value;
			}
		}
		#endregion // properties

		#region Wizard Logic
		/// <summary>
		/// Clears the left panel first, so the previous element's secondary control never stays
		/// beside the new element. FlatUi and the button texts are then taken from the new element.
		/// </summary>
		private void InitCurrentWizardControl()
		{
			bigPanel.Controls.Clear();
			if (CurrentWizardControl == null)
			{
				wizardHeadingLabel.Text = string.Empty;
				Instructions = string.Empty;
				AcceptButton = this.nextButton;
			}
			else
			{
				wizardHeadingLabel.Text = CurrentWizardControl.Title;
				Instructions = CurrentWizardControl.Description;
				if (CurrentWizardControl.HasSecondaryControl)
				{
					bigPanel.Controls.Add(CurrentWizardControl.SecondaryControl);
				}
				if (CurrentWizardControl.HasAlternativeAcceptButton)
				{
					AcceptButton = CurrentWizardControl.AlternativeAcceptButton;
				}
				else
				{
					this.AcceptButton = this.nextButton;
				}
				FlatUi = CurrentWizardControl.FlattenParentUi;
				SetPreviousNextButtons();
				
			}
		}
		/// <summary>
		/// Disables the whole container, so it also affects any control installed by
		/// SetNavigationPanel.
		/// </summary>
		public void DisableNavigation()
		{
			navigationPanelContainer.Enabled = false;
			
		}
		public void EnableNavigation()
		{
			navigationPanelContainer.Enabled = true;
		}
		/// <summary>
		/// Called before each transition delegate runs. It leaves Exit, Help and About usable, and
		/// also disables the element and its secondary control.
		/// </summary>
		public void DisableControls()
		{
			this.newLookupToolStripMenuItem.Enabled = false;
			this.changeLoginToolStripMenuItem.Enabled = false;
			this.changePasswordRecoveryToolStripMenuItem.Enabled = false;
			this.changePasswordToolStripMenuItem.Enabled = false;
			if (CurrentWizardControl != null)
			{
				CurrentWizardControl.Enabled = false;
				if (CurrentWizardControl.HasSecondaryControl)
				{
					CurrentWizardControl.SecondaryControl.Enabled = false;
				}
			}
		}
		/// <summary>
		/// With an element present, each menu item and both status labels follow its Supports
		/// flags; the expiry label is tied to SupportsLookupsRemaining as well. With no element,
		/// Login is enabled, New Lookup and password recovery are disabled, and both status labels
		/// are hidden.
		/// </summary>
		public void EnableControls()
		{
			if (CurrentWizardControl != null)
			{
				this.newLookupToolStripMenuItem.Enabled =
					CurrentWizardControl.SupportsNewLookup;
				this.changeLoginToolStripMenuItem.Enabled =
					CurrentWizardControl.SupportsChangeLogin;
				this.changePasswordToolStripMenuItem.Enabled =
					CurrentWizardControl.SupportsChangePassword;
				this.changePasswordRecoveryToolStripMenuItem.Enabled =
					CurrentWizardControl.SupportsChangePasswordRecovery;
				this.LookupsRemainingControl.Visible =
					CurrentWizardControl.SupportsLookupsRemaining;
				this.ExpireDateControl.Visible =
					CurrentWizardControl.SupportsLookupsRemaining;

				CurrentWizardControl.Enabled = true;
				if (CurrentWizardControl.HasSecondaryControl)
				{
					CurrentWizardControl.SecondaryControl.Enabled = true;
				}
			}
			else
			{
				this.newLookupToolStripMenuItem.Enabled = false;
				this.changeLoginToolStripMenuItem.Enabled = true;
				this.changePasswordRecoveryToolStripMenuItem.Enabled = false;
				this.LookupsRemainingControl.Visible = false;
				this.ExpireDateControl.Visible = false;
			}

		}
		/// <summary>
		/// Swaps the single control in the navigation container and returns the old one (null if it
		/// was empty) so the caller can put it back later. Passing null leaves the container empty.
		/// If the swap throws, the old control is restored and the exception is rethrown.
		/// </summary>
		public System.Windows.Forms.Control SetNavigationPanel(System.Windows.Forms.Control newNav)
		{
			System.Windows.Forms.Control prevControl = null;
			if (navigationPanelContainer.Controls.Count != 0)
			{
				prevControl = navigationPanelContainer.Controls[0];
			}
			try
			{
				navigationPanelContainer.Controls.Clear();
				if (newNav != null)
				{
					navigationPanelContainer.Controls.Add(newNav);
				}
				return prevControl;
			}
			catch (Exception)
			{
				navigationPanelContainer.Controls.Clear();
				if (prevControl != null)
				{
					navigationPanelContainer.Controls.Add(prevControl);
				}
				throw;
			}
		}

        /// <summary>
        /// Hidden in the constructor; callers outside this class show it and drive it.
        /// </summary>
        public System.Windows.Forms.ToolStripProgressBar ProgressControl
        {
            get { return this.statusProgress; }
        }

        public System.Windows.Forms.ToolStripStatusLabel ProgressDescriptionControl
        {
            get { return this.progressDescriptionLabel; }
        }

		public System.Windows.Forms.ToolStripStatusLabel LookupsRemainingControl
		{
			get
			{
				return this.lookupsRemainingLabel;
			}
		}

		public System.Windows.Forms.ToolStripStatusLabel ExpireDateControl
		{
			get
			{
				return this.expiresLabel;
			}
		}
		public string StatusBarText
		{
			get
			{
				return statLabel.Text;
			}
			set
			{
				statLabel.Text = value;
			}
		}
		#endregion // Wizard Logic

		#region for working with the NotificationIcon class
		public void FocusNext()
		{
			this.ActiveControl = this.nextButton;
		}
		public void FocusSomewhere()
		{
			this.ActiveControl = this.mainMenuContainer;
		}
        private void InitNotificationIcon()
        {
            notifier.Icon = Icon;
            notifier.Text = AppSettings.VendorInfo.ProductName;
        }
        private void NotificationIconHideHandler(Object sender, EventArgs e)
        {
            notifier.Visible = false;
        }
        /// <summary>
        /// Hides the icon and pumps messages first so that a balloon already showing is dismissed
        /// before the new one appears. NotificationIconHideHandler hides the icon again when the
        /// balloon is closed or clicked, so the tray icon appears only while a balloon is up.
        /// </summary>
        public void InfoNotify(string text, string subject)
        {
            notifier.Visible = false;
            Application.DoEvents();
            notifier.BalloonTipTitle = AppSettings.VendorInfo.ProductName + " - " + subject;
            notifier.BalloonTipIcon = ToolTipIcon.Info;
            notifier.BalloonTipText = text;
            notifier.Visible = true;
            notifier.ShowBalloonTip(9000);
            
        }
		#endregion // for working with the NotificationIcon class

		#region button events

		/// <summary>
		/// The Enabled check keeps the public NextClick from running while the button is disabled.
		/// </summary>
		private void NextClick(Object sender, EventArgs e)
		{
			if (this.nextButton.Enabled)
			{
				NextClick();
			}
		}
		private void PreviousClick(Object sender, EventArgs e)
		{
			if (this.previousButton.Enabled)
			{
				PreviousClick();
			}
		}
		#endregion // button events
		#region Transitions
		/// <summary>
		/// Returns the element to show next, or null to keep the current one.
		/// </summary>
		private delegate AbstractWizardElement TransitionDelegate();
		/// <summary>
		/// Focus moves to nextFocus first, then the menus and the element are disabled while the
		/// delegate runs. Any exception goes to Helper.HandleException. The finally block always
		/// enables controls again from whichever element is now current, sets the button state and
		/// gives that element its initial focus.
		/// </summary>
		private void TransitionHelper(TransitionDelegate action,
			Control nextFocus)
		{
			try
			{
				this.ActiveControl = nextFocus;
				DisableControls();
				AbstractWizardElement newControl = action();
				if (newControl != null)
				{
					CurrentWizardControl = newControl;
				}
			}
			catch (Exception e)
			{
				Helper.HandleException(this, e);
			}
			finally
			{
				EnableControls();
				SetPreviousNextButtons();
				if (CurrentWizardControl != null)
				{
					CurrentWizardControl.InitFocus();
				}
			}
		}

		/// <summary>
		/// Runs the transition only after the user answers Yes. When disposeOld is set and a new
		/// element was returned, the current element's HighestParent root is disposed before the
		/// swap. New Lookup passes false because it returns an element that is reused; Login and
		/// Change Password pass true and build new elements.
		/// </summary>
		private void DialogTransitionHelper(TransitionDelegate action,
			string warningMessage, bool disposeOld)
		{
			DialogResult result = MessageBox.Show(this, warningMessage, "Warning",
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (result.Equals(DialogResult.Yes))
			{
				try
				{
					FocusNext();
					DisableControls();
					AbstractWizardElement newControl = action();
					if (newControl != null)
					{
						if (disposeOld)
						{
							AbstractWizardElement control = CurrentWizardControl;
							if (control != null)
							{
								AbstractWizardElement rootControl = control.HighestParent;
								rootControl.Dispose();
							}
						}
						CurrentWizardControl = newControl;
					}
					StatusBarText = "Ready.";
				}
				catch (Exception e)
				{
					Helper.HandleException(this, e);
				}
				finally
				{
					EnableControls();
					SetPreviousNextButtons();
					CurrentWizardControl.InitFocus();
				}
			}
		}

		#endregion // transitions

        /// <summary>
        /// There are three outcomes. If the element allows Next, its GetNext runs through
        /// TransitionHelper. If it does not but asks for an exit prompt, the prompt defaults to No
        /// and Yes closes the form. Otherwise, including when there is no element, the form closes
        /// through the Exit menu item.
        /// </summary>
        public void NextClick()
		{
			if ((CurrentWizardControl != null) && CurrentWizardControl.AllowsNext)
			{
				TransitionDelegate del
					= new TransitionDelegate(CurrentWizardControl.GetNext);
				TransitionHelper(del, this.nextButton);
			}
			else if (CurrentWizardControl != null &&
					CurrentWizardControl.ShowPromptWhenExiting)
			{
				DialogResult result =
					MessageBox.Show(this,
					CurrentWizardControl.ExitPrompt, "Question",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2);
				if (result.Equals(DialogResult.Yes))
				{
					exitToolStripMenuItem.PerformClick();
				}
			}
			else
			{
				exitToolStripMenuItem.PerformClick();
			}
		}

		/// <summary>
		/// AllowsPrevious is not checked here; the button's Enabled state, set in
		/// SetPreviousNextButtons, is the gate for clicks.
		/// </summary>
		public void PreviousClick()
		{
			if (CurrentWizardControl != null)
			{
				TransitionDelegate del
					= new TransitionDelegate(CurrentWizardControl.GetPrevious);
				TransitionHelper(del, this.previousButton);
			}
		}

        /// <summary>
        /// A ShowOnlyOnce element relabels the buttons Submit and Abort. An element that doesn't
        /// allow Next shows Close, matching NextClick, which then exits.
        /// </summary>
        private void SetPreviousNextButtons()
        {
            if (CurrentWizardControl != null)
            {
                if (CurrentWizardControl.AllowsPrevious)
                {
                    previousButton.Enabled = true;
                }
                else
                {
                    previousButton.Enabled = false;
                }

                if (CurrentWizardControl.ShowOnlyOnce)
                {
                    nextButton.Text = "&Submit";
                    previousButton.Text = "&Abort";
                }
                else if (!CurrentWizardControl.AllowsNext)
                {
                    nextButton.Text = "&Close";
                    previousButton.Text = "&Previous";
                }
                else
                {
                    nextButton.Text = "&Next";
                    previousButton.Text = "&Previous";
                }
            }
        }

		#region Menu Functions
		private void menuItemExit_Click(Object sender, EventArgs e)
		{
			this.Close();
		}
		private void menuItemNewLookup_Click(Object sender, EventArgs e)
		{
			string msg = "Any unsaved information will be lost."
				+ System.Environment.NewLine
				+ "Are you sure you want to perform a new lookup?";
			TransitionDelegate del = new TransitionDelegate(NewLookupHelper);
			DialogTransitionHelper(del, msg, false);
		}
		/// <summary>
		/// Enables the saved address element again and detaches and disposes its NextControl. The
		/// link is cleared before Dispose, so the next step is rebuilt rather than reused.
		/// </summary>
		private AbstractWizardElement NewLookupHelper()
		{
			if (LastAddressControl != null)
			{
				LastAddressControl.Enabled = true;
				if (LastAddressControl.NextControl != null)
				{
					AbstractWizardElement control =
						LastAddressControl.NextControl;
					LastAddressControl.NextControl = null;
					control.Dispose();
				}
			}
			return LastAddressControl;
		}
		private void menuItemNewLogin_Click(Object sender, EventArgs e)
		{
			string msg = "Any unsaved information will be lost."
				+ System.Environment.NewLine
				+ "Are you sure you want to change login information"
				+ System.Environment.NewLine
				+ "at this time?";
			TransitionDelegate del = new TransitionDelegate(NewLoginHelper);
			DialogTransitionHelper(del, msg, true);
		}
		private AbstractWizardElement NewLoginHelper()
		{
			return new LoginControl(null, this);
		}
        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msg = "Any unsaved information will be lost."
                + System.Environment.NewLine
                + "Are you sure you want to change your password"
                + System.Environment.NewLine
                + "at this time?";
            TransitionDelegate del = new TransitionDelegate(ChangePasswordHelper);
            DialogTransitionHelper(del, msg, true);
        }
        private AbstractWizardElement ChangePasswordHelper()
        {
            return new ChangePasswordControl(this);
        }

        /// <summary>
        /// Unlike Login and Change Password, this skips the confirmation prompt and goes straight
        /// through TransitionHelper.
        /// </summary>
        private void changePasswordRecoveryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TransitionDelegate del = new TransitionDelegate(ChangePasswordRecoveryHelper);
            TransitionHelper(del, this.nextButton);
        }

		private AbstractWizardElement ChangePasswordRecoveryHelper()
		{
			// The current element is passed to the new control twice, in its first two constructor
			// arguments.
			AbstractWizardElement control = new ChangeSecretControl(
				this.CurrentWizardControl, this.CurrentWizardControl, this);
			this.StatusBarText = "Ready";
			return control;
        }
        public void ShowResetPasswordPanel(string userName, string secretQuestion)
        {
            ResetPasswordHelper resetHelper = new ResetPasswordHelper(this, userName, secretQuestion);
            TransitionDelegate del = new TransitionDelegate(resetHelper.Exec);
            TransitionHelper(del, this.nextButton);
        }

        /// <summary>
        /// Captures the user name and secret question, because TransitionDelegate takes no
        /// arguments.
        /// </summary>
        private sealed class ResetPasswordHelper
        {
            private readonly ParentWizardForm owner;
            private readonly string username;
            private readonly string secretQuestion;

            public AbstractWizardElement Exec()
            {
                AbstractWizardElement control = new ResetPasswordControl(owner, username, secretQuestion);
                owner.StatusBarText = "Ready.";
                return control;
            }


            public ResetPasswordHelper(ParentWizardForm owner, string username, string secretQuestion)
            {
                this.owner = owner;
                this.username = username;
                this.secretQuestion = secretQuestion;
            }
        }
		#endregion //menu functions

        /// <summary>
        /// Shows a little dialog containing information about the current verison of the program.
        /// </summary>
        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            string name = AppSettings.VendorInfo.ProductName;
            // IsBeta is always true, so the version shown is the BETA_VERSION constant.
            string version = IsBeta ? BETA_VERSION : AppSettings.ProductVersion;
            string copyright = AppSettings.ProductCopyright;
            string contactNumTech = AppSettings.VendorInfo.CompanyTechPhone;
            string contactNumFax = AppSettings.VendorInfo.CompanyFaxNumber;
            string contactNumSales = AppSettings.VendorInfo.CompanySalesPhone;
            string contactEmailSales = AppSettings.VendorInfo.CompanySalesEmail;
            string contactEmailTech = AppSettings.VendorInfo.CompanyTechEmail;
            string contactUrl = AppSettings.VendorInfo.CompanyUrl;

            using (AboutDialog aboutDlg = new AboutDialog(name, version, copyright, contactNumTech,
                contactNumFax, contactNumSales, contactEmailTech, contactEmailSales, contactUrl))
            {
                try
                {
                    aboutDlg.ShowDialog(this);
                }
                catch (Exception ex)
                {
                    Helper.HandleException(this, ex);
                }
            }

        }

        /// <summary>
        /// While the message pump is still dequeuing, the close is cancelled, the window is hidden
        /// and Close is subscribed to OnDequeueCompleted. That later Close passes through here
        /// again, and settings are written only when no dequeue is running.
        /// </summary>
        private void ParentWizardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (MessagePumper.IsDequeuing)
                {
                    e.Cancel = true;
                    this.Hide();
                    this.MessagePumper.OnDequeueCompleted += new DequeueCompletedEventHandler(this.Close);
                }
                else
                {
                    TelneLorSettings.WriteData();
                }
            }
            catch (Exception ex)
            {
                Helper.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Runs only when no report was passed in. It tells the user why posting is unavailable:
        /// either the version check failed, or no report was open at launch.
        /// </summary>
        private void ParentWizardForm_Shown(object sender, EventArgs e)
        {
            if (ActiveReport == null)
            {
                string traName =
                    TraSettings.GetTraAppNameOrUseDefault();  // Get the appraiser's app name for TRA
                if (!TraVersionCheck)
                {
                    string msg = string.Format("{0} v.{1} or higher must be installed in order to post data to the appraisal.", traName, AppSettings.MinTraVersion);
                    InfoNotify(msg, "TRA Version Is Incompatible.");
                }
                else
                {
                    string msg = string.Format("A report must be open in {0} when {1} is launched in order to post data to the appraisal.", traName, AppSettings.VendorInfo.ProductName);
                    InfoNotify(msg, "No Appraisal Report Found");
                }
            }
        }

        private void helpHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start opens the help file with its associated program; any failure goes
                // to Helper.HandleException.
                System.Diagnostics.Process.Start(AppSettings.HelpFile);
            }
            catch (Exception ex)
            {
                Helper.HandleException(this, ex);
            }
        }
    }
}
