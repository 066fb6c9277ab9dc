/*
 * Runs the main MDI window of a map tracking tool: one Controller is shared by every MapView
 * child, and menu and toolbar clicks are sent to actions on the active view, on the controller or
 * on the remoting server. The constructor builds the controller and a first view, adds the view to
 * the controller's Views list and creates the TrackeeManagerServant. StartServer registers a TCP
 * or HTTP server channel on the controller's port and publishes the servant as TrackeeManager.
 * StopServer disconnects the servant and each trackee and unregisters the channel. itemEnabled
 * keeps the start and stop controls in step with those two calls, and printing draws the active
 * view's image through the single PrintDocument.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;
using TrackingController;
namespace tools
{
	/// <summary>
	/// Summary description for mainform.
	/// </summary>
	public class mainform : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.MenuItem menuItemSaveAs;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItemPrint;
		private System.Windows.Forms.MenuItem menuItemPreview;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemToolbar;
		private System.Windows.Forms.MenuItem menuItemStatusbar;
		private System.Windows.Forms.MenuItem menuItemWindow;
		private System.Windows.Forms.MenuItem menuItemCascade;
		private System.Windows.Forms.MenuItem menuItemTile;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemHelpTopics;
		private System.Windows.Forms.MenuItem menuItem37;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton newButton;
		private System.Windows.Forms.ToolBarButton openButton;
		private System.Windows.Forms.ToolBarButton previewButton;
		private System.Windows.Forms.ToolBarButton printButton;
		private System.Windows.Forms.ToolBarButton helpButton;
		private System.Windows.Forms.ToolBarButton separator1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Drawing.Printing.PrintDocument printDoc;
		private System.Windows.Forms.MenuItem menuItemStart;
		private System.Windows.Forms.MenuItem menuItemStop;
		private System.Windows.Forms.ToolBarButton separator2;
		private System.Windows.Forms.ToolBarButton startButton;
		private System.Windows.Forms.ToolBarButton stopButton;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemConnect;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The one controller handed to every MapView this form creates; the form also reads
		/// ChannelType, Port and WorkDir from it.
		/// </summary>
		private Controller m_controller;
		/// <summary>
		/// Servant published by StartServer; it is created in the constructor, and StartServer
		/// creates it again only if it is null.
		/// </summary>
		private TrackeeManagerServant m_TrackeeManagerServant;
		/// <summary>
		/// Registered server channel, or null when none is registered; StartServer builds one only
		/// while this is null, and StopServer sets it back to null so the next start builds a new
		/// one.
		/// </summary>
		private System.Runtime.Remoting.Channels.IChannel m_channel;
		private System.Windows.Forms.ToolBarButton connectButton;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.ToolBarButton separator3;
		private System.Windows.Forms.MenuItem menuItemZoomIn;
		private System.Windows.Forms.MenuItem menuItemZoomOut;
		public System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.ToolBarButton zoomHomeButton;
		private System.Windows.Forms.MenuItem menuItemZoomHome;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.ToolBarButton separater4;
        private System.Windows.Forms.ToolBarButton separater5;
        private System.Windows.Forms.MenuItem menuItemMapManager;
        public System.Windows.Forms.StatusBarPanel statusBarPanel6;
        public System.Windows.Forms.StatusBarPanel statusBarPanel1;
        public System.Windows.Forms.StatusBarPanel statusBarPanel2;
        public System.Windows.Forms.StatusBarPanel statusBarPanel3;
        public System.Windows.Forms.StatusBarPanel statusBarPanel4;
        public System.Windows.Forms.StatusBarPanel statusBarPanel5;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItemConfigTracking;
		private System.Windows.Forms.ToolBarButton zoomOutButton;
		private System.Windows.Forms.ToolBarButton zoomInButton;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItemOpenImage;
		private System.Windows.Forms.MenuItem menuItemFill;
		private System.Windows.Forms.MenuItem menuItemLabel;
		private System.Windows.Forms.MenuItem menuItemSymbol;
        private System.Windows.Forms.ToolBarButton separater6;

        /// <summary>
        /// Display switches flipped by the Map menu check items; each starts true to match those
        /// items' initial Checked state.
        /// </summary>
        public bool isFillObject = true;
        public  bool displayLabel = true;
        public bool displaySymbol = true;


		public mainform()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // PrintPage is hooked up once here, so Print and PrintPreview both render through it.
            printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintPage);
			// The first view is created before the controller exists, so the controller is
			// assigned to it right afterwards and it then joins Views.
			MapView mapView = new MapView(this);
			m_controller = new Controller();
			mapView.Controller = m_controller;
			m_controller.Views.Add(mapView);
			mapView.Show();
            
			// The servant is built on the same controller instance that the views hold.
			m_TrackeeManagerServant = new TrackeeManagerServant(m_controller);
			m_channel = null;
			// OpenImage and MapSourceManager pass WorkDir on to their dialogs.
			m_controller.WorkDir = System.Environment.CurrentDirectory;
		}
		public Controller Controller 
		{
			get
			{ 
				return m_controller;
			}
			// Setting this replaces only the form's reference; views created earlier keep the
			// controller they were given.
			set
			{
				m_controller = value;
			}
		}
		public System.Runtime.Remoting.Channels.IChannel Channel
		{
			get
			{
				return m_channel;
			}
			set
			{
				m_channel = value;
			}
		}

		public TrackeeManagerServant TrackeeManagerServant
			{
			get
				{
				return m_TrackeeManagerServant;
			}
			set
			{
				m_TrackeeManagerServant = value;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(mainform));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemOpenImage = new System.Windows.Forms.MenuItem();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItemSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItemPrint = new System.Windows.Forms.MenuItem();
			this.menuItemPreview = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemStart = new System.Windows.Forms.MenuItem();
			this.menuItemStop = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemConnect = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItemConfigTracking = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemMapManager = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItemFill = new System.Windows.Forms.MenuItem();
			this.menuItemLabel = new System.Windows.Forms.MenuItem();
			this.menuItemSymbol = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemToolbar = new System.Windows.Forms.MenuItem();
			this.menuItemStatusbar = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemZoomHome = new System.Windows.Forms.MenuItem();
			this.menuItemZoomIn = new System.Windows.Forms.MenuItem();
			this.menuItemZoomOut = new System.Windows.Forms.MenuItem();
			this.menuItemWindow = new System.Windows.Forms.MenuItem();
			this.menuItemCascade = new System.Windows.Forms.MenuItem();
			this.menuItemTile = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemHelpTopics = new System.Windows.Forms.MenuItem();
			this.menuItem37 = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.newButton = new System.Windows.Forms.ToolBarButton();
			this.openButton = new System.Windows.Forms.ToolBarButton();
			this.previewButton = new System.Windows.Forms.ToolBarButton();
			this.printButton = new System.Windows.Forms.ToolBarButton();
			this.separator1 = new System.Windows.Forms.ToolBarButton();
			this.separater4 = new System.Windows.Forms.ToolBarButton();
			this.startButton = new System.Windows.Forms.ToolBarButton();
			this.stopButton = new System.Windows.Forms.ToolBarButton();
			this.connectButton = new System.Windows.Forms.ToolBarButton();
			this.separator2 = new System.Windows.Forms.ToolBarButton();
			this.separater5 = new System.Windows.Forms.ToolBarButton();
			this.zoomHomeButton = new System.Windows.Forms.ToolBarButton();
			this.zoomOutButton = new System.Windows.Forms.ToolBarButton();
			this.zoomInButton = new System.Windows.Forms.ToolBarButton();
			this.separator3 = new System.Windows.Forms.ToolBarButton();
			this.separater6 = new System.Windows.Forms.ToolBarButton();
			this.helpButton = new System.Windows.Forms.ToolBarButton();
			this.printDoc = new System.Drawing.Printing.PrintDocument();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel4 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel5 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel6 = new System.Windows.Forms.StatusBarPanel();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel6)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemFile,
																					  this.menuItem1,
																					  this.menuItem4,
																					  this.menuItemView,
																					  this.menuItemWindow,
																					  this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemNew,
																						 this.menuItemOpenImage,
																						 this.menuItemOpen,
																						 this.menuItemClose,
																						 this.menuItemSave,
																						 this.menuItemSaveAs,
																						 this.menuItem12,
																						 this.menuItemPrint,
																						 this.menuItemPreview,
																						 this.menuItemExit});
			this.menuItemFile.Text = "File";
			// 
			// menuItemNew
			// 
			this.menuItemNew.Index = 0;
			this.menuItemNew.Text = "New View";
			this.menuItemNew.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemOpenImage
			// 
			this.menuItemOpenImage.Index = 1;
			this.menuItemOpenImage.Text = "Open Image From Map Source";
			this.menuItemOpenImage.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemOpen
			// 
			this.menuItemOpen.Index = 2;
			this.menuItemOpen.Text = "Open Image File";
			this.menuItemOpen.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemClose
			// 
			this.menuItemClose.Index = 3;
			this.menuItemClose.Text = "Close Actived View";
			this.menuItemClose.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemSave
			// 
			this.menuItemSave.Enabled = false;
			this.menuItemSave.Index = 4;
			this.menuItemSave.Text = "Save";
			this.menuItemSave.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemSaveAs
			// 
			this.menuItemSaveAs.Index = 5;
			this.menuItemSaveAs.Text = "Save As...";
			this.menuItemSaveAs.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 6;
			this.menuItem12.Text = "-";
			// 
			// menuItemPrint
			// 
			this.menuItemPrint.Index = 7;
			this.menuItemPrint.Text = "Print...";
			this.menuItemPrint.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemPreview
			// 
			this.menuItemPreview.Index = 8;
			this.menuItemPreview.Text = "Print Preview";
			this.menuItemPreview.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 9;
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemStart,
																					  this.menuItemStop,
																					  this.menuItem2,
																					  this.menuItemConnect,
																					  this.menuItem5,
																					  this.menuItemConfigTracking});
			this.menuItem1.Text = "System";
			// 
			// menuItemStart
			// 
			this.menuItemStart.Index = 0;
			this.menuItemStart.Text = "Start TrackingServer";
			this.menuItemStart.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemStop
			// 
			this.menuItemStop.Enabled = false;
			this.menuItemStop.Index = 1;
			this.menuItemStop.Text = "Stop TrackingServer";
			this.menuItemStop.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// menuItemConnect
			// 
			this.menuItemConnect.Index = 3;
			this.menuItemConnect.Text = "Set connect parameter";
			this.menuItemConnect.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "-";
			// 
			// menuItemConfigTracking
			// 
			this.menuItemConfigTracking.Index = 5;
			this.menuItemConfigTracking.Text = "Config Tracking";
			this.menuItemConfigTracking.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemMapManager,
																					  this.menuItem7,
																					  this.menuItemFill,
																					  this.menuItemLabel,
																					  this.menuItemSymbol});
			this.menuItem4.Text = "Map";
			// 
			// menuItemMapManager
			// 
			this.menuItemMapManager.Index = 0;
			this.menuItemMapManager.Text = "Maintain map source";
			this.menuItemMapManager.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.Text = "-";
			// 
			// menuItemFill
			// 
			this.menuItemFill.Checked = true;
			this.menuItemFill.Index = 2;
			this.menuItemFill.Text = "Fill Object";
			this.menuItemFill.Click += new System.EventHandler(this.menuItemFill_Click);
			// 
			// menuItemLabel
			// 
			this.menuItemLabel.Checked = true;
			this.menuItemLabel.Index = 3;
			this.menuItemLabel.Text = "Map Label";
			this.menuItemLabel.Click += new System.EventHandler(this.menuItemLabel_Click);
			// 
			// menuItemSymbol
			// 
			this.menuItemSymbol.Checked = true;
			this.menuItemSymbol.Index = 4;
			this.menuItemSymbol.Text = "Map Symbol";
			this.menuItemSymbol.Click += new System.EventHandler(this.menuItemSymbol_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 3;
			this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemToolbar,
																						 this.menuItemStatusbar,
																						 this.menuItem3,
																						 this.menuItemZoomHome,
																						 this.menuItemZoomIn,
																						 this.menuItemZoomOut});
			this.menuItemView.Text = "View";
			// 
			// menuItemToolbar
			// 
			this.menuItemToolbar.Checked = true;
			this.menuItemToolbar.Index = 0;
			this.menuItemToolbar.Text = "Toolbar";
			this.menuItemToolbar.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemStatusbar
			// 
			this.menuItemStatusbar.Checked = true;
			this.menuItemStatusbar.Index = 1;
			this.menuItemStatusbar.Text = "Status Bar";
			this.menuItemStatusbar.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// menuItemZoomHome
			// 
			this.menuItemZoomHome.Index = 3;
			this.menuItemZoomHome.Text = "Zoom Home";
			this.menuItemZoomHome.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemZoomIn
			// 
			this.menuItemZoomIn.Index = 4;
			this.menuItemZoomIn.Text = "Zoom In";
			this.menuItemZoomIn.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemZoomOut
			// 
			this.menuItemZoomOut.Index = 5;
			this.menuItemZoomOut.Text = "Zoom Out";
			this.menuItemZoomOut.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemWindow
			// 
			this.menuItemWindow.Index = 4;
			this.menuItemWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemCascade,
																							this.menuItemTile});
			this.menuItemWindow.Text = "Window";
			// 
			// menuItemCascade
			// 
			this.menuItemCascade.Index = 0;
			this.menuItemCascade.Text = "Cascade";
			this.menuItemCascade.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemTile
			// 
			this.menuItemTile.Index = 1;
			this.menuItemTile.Text = "Tile";
			this.menuItemTile.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 5;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemHelpTopics,
																						 this.menuItem37,
																						 this.menuItemAbout});
			this.menuItemHelp.Text = "Help";
			// 
			// menuItemHelpTopics
			// 
			this.menuItemHelpTopics.Index = 0;
			this.menuItemHelpTopics.Text = "Help Topics";
			this.menuItemHelpTopics.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem37
			// 
			this.menuItem37.Index = 1;
			this.menuItem37.Text = "-";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 2;
			this.menuItemAbout.Text = "About Tools";
			this.menuItemAbout.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.newButton,
																						this.openButton,
																						this.previewButton,
																						this.printButton,
																						this.separator1,
																						this.separater4,
																						this.startButton,
																						this.stopButton,
																						this.connectButton,
																						this.separator2,
																						this.separater5,
																						this.zoomHomeButton,
																						this.zoomOutButton,
																						this.zoomInButton,
																						this.separator3,
																						this.separater6,
																						this.helpButton});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(616, 28);
			this.toolBar1.TabIndex = 2;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// newButton
			// 
			this.newButton.ImageIndex = 0;
			this.newButton.ToolTipText = "New a MapView";
			// 
			// openButton
			// 
			this.openButton.ImageIndex = 1;
			this.openButton.ToolTipText = "Open an Image ";
			// 
			// previewButton
			// 
			this.previewButton.ImageIndex = 3;
			this.previewButton.ToolTipText = "Print Preview";
			// 
			// printButton
			// 
			this.printButton.ImageIndex = 4;
			this.printButton.ToolTipText = "Print";
			// 
			// separator1
			// 
			this.separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// separater4
			// 
			this.separater4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// startButton
			// 
			this.startButton.ImageIndex = 6;
			this.startButton.ToolTipText = "Start the Trackee Server";
			// 
			// stopButton
			// 
			this.stopButton.ImageIndex = 7;
			this.stopButton.ToolTipText = "Stop the Trackee Server";
			this.stopButton.Visible = false;
			// 
			// connectButton
			// 
			this.connectButton.ImageIndex = 8;
			this.connectButton.ToolTipText = "set connection parameter";
			// 
			// separator2
			// 
			this.separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// separater5
			// 
			this.separater5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// zoomHomeButton
			// 
			this.zoomHomeButton.ImageIndex = 11;
			// 
			// zoomOutButton
			// 
			this.zoomOutButton.ImageIndex = 9;
			this.zoomOutButton.ToolTipText = "Zoom out";
			// 
			// zoomInButton
			// 
			this.zoomInButton.ImageIndex = 10;
			this.zoomInButton.ToolTipText = "Zoom in";
			// 
			// separator3
			// 
			this.separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// separater6
			// 
			this.separater6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// helpButton
			// 
			this.helpButton.ImageIndex = 5;
			this.helpButton.ToolTipText = "Help";
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 291);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2,
																						  this.statusBarPanel3,
																						  this.statusBarPanel4,
																						  this.statusBarPanel5,
																						  this.statusBarPanel6});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(616, 22);
			this.statusBar1.TabIndex = 3;
			this.statusBarPanel3.Width = 200;
			this.statusBarPanel4.Width = 200;
			this.statusBarPanel5.MinWidth = 100;
			this.statusBarPanel5.Width = 200;
			this.statusBarPanel6.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel6.MinWidth = 100;
			// 
			// mainform
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(616, 313);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.toolBar1);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "mainform";
			this.Text = "Tools";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel6)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new mainform());
		}

		/// <summary>
		/// Handles every menu click except the three Map check items by comparing the sender with
		/// the form's own item fields. The loop looks through two menu levels and swaps in the
		/// form's item whose Text matches, so clicking a "Zoom In" copy ends at the menuItemZoomIn
		/// branch.
		/// </summary>
		private void MenuItemHandler(object sender, System.EventArgs e)
		{
			// Mono: a maximized view's merged menu hands this handler copies of the items.
			foreach (MenuItem top in this.Menu.MenuItems)
				foreach (MenuItem item in top.MenuItems)
					if (item.Text == ((MenuItem)sender).Text) sender = item;
            // The branches are tested in order and only the first one whose item equals sender
            // runs.
            if (sender == menuItemNew) this.New();
			else if (sender == menuItemOpen) this.Open();
            else if (sender == menuItemOpenImage) this.OpenImage();
			else if (sender == menuItemPreview) this.PrintPreview();
			else if (sender == menuItemPrint) this.Print();
			else if (sender == menuItemAbout) this.AboutHelp();
			else if (sender == menuItemExit) this.Exit();
			else if (sender == menuItemClose) this.CloseView();
			else if (sender == menuItemStart) this.StartServer();
			else if (sender == menuItemStop) this.StopServer();
			else if (sender == menuItemConnect) 
			{
				// The connection form gets the shared controller and opens modeless, so each click
				// opens another one.
				connectForm cForm = new connectForm(this.m_controller);
				cForm.Show();
			}
			else if (sender == menuItemTile) this.Tile();
			else if (sender == menuItemCascade) this.Cascade();
			else if (sender == menuItemSaveAs) this.SaveAs();
			else if (sender == menuItemHelpTopics) this.ShowHelpTopics();
			else if (sender == menuItemToolbar) 
			{
				// The new visibility is the inverse of the current one and is also copied to the
				// check mark, so the two agree after every click.
				this.toolBar1.Visible = this.menuItemToolbar.Checked = !this.toolBar1.Visible;
			}
			else if (sender == menuItemStatusbar) 
			{
				this.statusBar1.Visible = this.menuItemStatusbar.Checked = !this.statusBar1.Visible;
			}
			else if (sender == menuItemZoomHome)
			{
				ZoomHome();
			}
			else if(sender == menuItemZoomIn)
			{
				ZoomIn();
			}
			else if(sender == menuItemZoomOut)
			{
				ZoomOut();
			}
			else if (sender == menuItemOpenImage)
			{
				OpenImage();
			}
			else if (sender == menuItemMapManager)
			{
				this.MapSourceManager();
			}
			else if (sender == this.menuItemConfigTracking)
			{
				// Unlike the connection form, this one is modal and blocks until closed.
				trackerConfigForm cForm = new trackerConfigForm(this.m_controller);
				cForm.ShowDialog();
			}
		}

		/// <summary>
		/// Buttons lead to the same actions as the menu, but the open button runs OpenImage (map
		/// source) rather than Open (image file); separators and unmatched buttons do nothing.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.newButton) 
				this.New();
			else if (e.Button == this.openButton) 
                this.OpenImage();
			else if (e.Button == this.startButton) 
				this.StartServer();
			else if (e.Button == this.stopButton) 
				this.StopServer();
			else if (e.Button == this.connectButton) 
			{
				connectForm cForm = new connectForm(this.m_controller);
				cForm.Show();
			}
			else if (e.Button == this.previewButton) 
				this.PrintPreview();
			else if (e.Button == this.printButton) 
				this.Print();
			else if (e.Button == this.zoomHomeButton)
				this.ZoomHome();
			else if (e.Button == this.zoomInButton)
				this.ZoomIn();
			else if (e.Button == this.zoomOutButton)
				this.ZoomOut();
			else if (e.Button == this.helpButton) 
				this.ShowHelpTopics();


		}

		/// <summary>
		/// Adds a view to Views, gives it the shared controller and shows it as an MDI child.
		/// </summary>
		public void New()
		{
			MapView newMDIChild = new MapView(this);
            m_controller.Views.Add(newMDIChild);
			newMDIChild.Controller = m_controller;
			newMDIChild.Show();
		}

		/// <summary>
		/// Loads any image file into the active view with all four bounds passed as zero, whereas
		/// OpenImage takes its bounds from the map list.
		/// </summary>
		public void Open()
		{
			// show the open file dialog
            MapView newMDIChild = (MapView) this.ActiveMdiChild;
            if (newMDIChild == null)
            {
                MessageBox.Show(" No active map view!");
                return;
            }
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			// Set filter options and filter index.
			openFileDialog1.Filter = "IMAGE files (*.map;*.bmp;*.jpg;*.gif;*.jpeg;*.jpe;)|*.map;*.bmp;*.jpg;*.jpeg;*.gif" 
				+ "|All files (*.*)|*.*";

			openFileDialog1.FilterIndex = 1 ;
			openFileDialog1.RestoreDirectory = true ;
			if (openFileDialog1.ShowDialog() != DialogResult.OK )
				// cancel from the open
				return;

			// A result of OK with an empty file name is still turned down here.
			if (openFileDialog1.FileName == "")
			{
				MessageBox.Show("No Map loaded!");
				return;
			}
			else
			{
                // ImageFile is set before loading, and the same value is then passed to LoadImage.
                newMDIChild.ImageFile = openFileDialog1.FileName;
                
                double top = 0.0;
                double left = 0.0;
                double right = 0.0;
                double bottom = 0.0;

                newMDIChild.LoadImage(newMDIChild.ImageFile, top, left, right, bottom);

                newMDIChild.Invalidate();
			}
		}

		/// <summary>
		/// Saves the active view's image; the format is the text after the last dot, so "a.bmp"
		/// gives "bmp", and a name with no dot, or with a dot only at index 0, gives an empty
		/// string.
		/// </summary>
		public void SaveAs()
		{
			MapView mapView = (MapView) this.ActiveMdiChild;

			if (mapView == null)
			{
				MessageBox.Show(" No active map view!");
				return;
			}

			SaveFileDialog dlg = new SaveFileDialog();
			// Set filter options and filter index.
			dlg.Filter = "IMAGE files (*.bmp)|*.bmp" 
				+ "|All files (*.*)|*.*";

			dlg.FilterIndex = 1 ;
			dlg.RestoreDirectory = true ;
			if (dlg.ShowDialog() != DialogResult.OK )
				// cancel from the save
				return;
			
			try
			{
				string format = "";
				int pos = dlg.FileName.LastIndexOf(".");
                if (pos > 0) format = dlg.FileName.Substring(pos+1);
				mapView.SaveImage(dlg.FileName, format);
			}
			catch(System.Exception ex)
			{
				
				// Any exception from SaveImage is shown in full instead of being passed on.
				MessageBox.Show(ex.ToString());
			}	
			
		}

		/// <summary>
		/// Returns false and shows the exception if any step throws; only on success are the start
		/// and stop controls swapped.
		/// </summary>
		public bool StartServer()
		{
			bool rslt = true;
			try
			{
              
				if (this.TrackeeManagerServant == null)
				{
					this.TrackeeManagerServant = new TrackeeManagerServant(m_controller);
				}
				// Any ChannelType other than exactly "TCP" selects HTTP.
				if (this.Channel == null)
				{
					if (m_controller.ChannelType == "TCP")
						this.Channel = new TcpServerChannel(m_controller.Port);
					else
						this.Channel = new HttpServerChannel(m_controller.Port);
					ChannelServices.RegisterChannel(this.Channel);
				}
				// Clients reach the servant under the URI "TrackeeManager" on the chosen port.
				RemotingServices.Marshal(this.TrackeeManagerServant, "TrackeeManager");
				this.itemEnabled(true);
			}
			catch(Exception ex)
			{
				rslt = false;
				MessageBox.Show(ex.ToString());
			}
			return rslt;
		}
        ObjRef m_TrackeeManagerRef;
		/// <summary>
		/// Undoes StartServer in order: the manager, then each trackee, then the channel. If a step
		/// throws, the remaining steps and the control swap are skipped and false is returned.
		/// </summary>
		public bool StopServer()
		{
			bool rslt = true;
			try
			{
				this.m_TrackeeManagerRef = null;
				RemotingServices.Disconnect(this.TrackeeManagerServant);
				// Each entry in Trackees is cast to TrackeeServant; an entry of another type
				// throws into the catch.
				for(int i = 0; i < m_controller.Trackees.Count;i++)
                    RemotingServices.Disconnect((TrackingController.TrackeeServant)m_controller.Trackees[i]);
				ChannelServices.UnregisterChannel(this.Channel);
				this.Channel = null;
				
				this.itemEnabled(false);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
				rslt = false;
			}
			return rslt;

		}

		private void AboutHelp()
		{
			AboutForm aboutForm = new AboutForm();
			aboutForm.ShowDialog();
		}

		/// <summary>
		/// Closes only the active view; if there is none, it warns and returns.
		/// </summary>
		private void CloseView()
		{
			MapView mapView = (MapView) this.ActiveMdiChild;

			if (mapView == null)
			{
				MessageBox.Show(" No active map view!");
				return;
			}

			mapView.Close();
		}

		private void ShowHelpTopics()
		{
		}

		private void Print()
		{
			try
			{
				// Printing raises PrintPage, which draws the active view.
				this.printDoc.Print();								
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.ToString());
			}

		}

		/// <summary>
		/// The dialog runs the same PrintDocument, so the preview shows the same PrintPage output
		/// as Print.
		/// </summary>
		private void PrintPreview()
		{
			
			try
			{
				// Show the dialog.
				PrintPreviewDialog dlg = new PrintPreviewDialog();
				dlg.Document = this.printDoc;
				dlg.Size = new System.Drawing.Size(600, 329);
				// Mono: the dialog leaves its own controller in the document; put the old one back.
				System.Drawing.Printing.PrintController controller = this.printDoc.PrintController;
				dlg.ShowDialog();
				// Restoring the controller here means a later Print uses the one that was set
				// before the preview.
				this.printDoc.PrintController = controller;
				
			}
			catch (Exception ex)
			{
			  MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Each child is closed first, which raises its normal close events before the application
		/// exits.
		/// </summary>
		private void Exit()
		{
			foreach (Form mapForm in this.MdiChildren)
			{
				mapForm.Close();
			}
			Application.Exit();
		}

		private void Tile()
		{
			// TileVertical places the children side by side.
			this.LayoutMdi(MdiLayout.TileVertical);
		}

		private void Cascade()
		{
			this.LayoutMdi(MdiLayout.Cascade);
		}

		/// <summary>
		/// Zoom actions do nothing when there is no active view, while Open and SaveAs show a
		/// warning.
		/// </summary>
		private void ZoomHome()
		{
			MapView mapView = (MapView) this.ActiveMdiChild;
			if (mapView == null)
				return;
			mapView.ZoomHome();
		}
		private void ZoomIn()
		{
			MapView mapView = (MapView) this.ActiveMdiChild;
			if (mapView == null)
				return;
			mapView.ZoomIn();
		}

		private void ZoomOut()
		{
			MapView mapView = (MapView) this.ActiveMdiChild;
			if (mapView == null)
				return;
			mapView.ZoomOut();
		}

		/// <summary>
		/// true means the server is running: Stop is enabled and visible and Start is not; false
		/// does the reverse. Menu items are disabled, but toolbar buttons are hidden.
		/// </summary>
		private void itemEnabled(bool isStart)
		{ 
			if (isStart)
			{
				menuItemStop.Enabled = true;
				menuItemStart.Enabled = false;
				stopButton.Visible = true;
				startButton.Visible = false;
			}
			else
			{
				menuItemStop.Enabled = false;
				menuItemStart.Enabled = true;
				stopButton.Visible = false;
				startButton.Visible = true;
			}
		}

		/// <summary>
		/// Loads a map chosen from MapListForm, which is pointed at WorkDir; the view gets its
		/// file, its four map bounds and its title.
		/// </summary>
		private void OpenImage()
		{
			MapView newMDIChild = (MapView) this.ActiveMdiChild;
			if (newMDIChild == null)
			{
				MessageBox.Show(" No active map view!");
				return;
			}
			MapListForm mlForm = new MapListForm();
			mlForm.WorkDir = m_controller.WorkDir;
			if (mlForm.ShowDialog() != DialogResult.OK)
				return;
			newMDIChild.ImageFile = mlForm.FileName;
			newMDIChild.LoadImage(mlForm.FileName, mlForm.MapTop, mlForm.MapLeft, mlForm.MapRight, mlForm.MapBottom);
													
			newMDIChild.Text = mlForm.Title;
			
			newMDIChild.Invalidate();
		}

		/// <summary>
		/// The map source dialog is modal and its result is not used.
		/// </summary>
		private void MapSourceManager()
		{
            MapSourceForm mForm = new MapSourceForm();
			mForm.WorkDir = m_controller.WorkDir;
			mForm.ShowDialog();
		}

		/// <summary>
		/// Reads the current check to toggle: a checked item gives isFillObject false and clears
		/// the check. Only the active view is rebuilt and repainted; other views are left as they
		/// are here.
		/// </summary>
		private void menuItemFill_Click(object sender, System.EventArgs e)
		{
			this.isFillObject = !this.menuItemFill.Checked;
			this.menuItemFill.Checked = this.isFillObject;
			MapView mapView = (MapView) this.ActiveMdiChild;
			if (mapView != null)
			{
				mapView.setBackground();
				mapView.Refresh();
			}
		}

		/// <summary>
		/// Same toggle pattern as the fill item, for labels.
		/// </summary>
		private void menuItemLabel_Click(object sender, System.EventArgs e)
		{
			this.displayLabel = !this.menuItemLabel.Checked;
			this.menuItemLabel.Checked = this.displayLabel;
			MapView mapView = (MapView) this.ActiveMdiChild;
			if (mapView != null)
			{
				mapView.setBackground();
				mapView.Refresh();
			}
		}

		/// <summary>
		/// Same toggle pattern as the fill item, for symbols.
		/// </summary>
		private void menuItemSymbol_Click(object sender, System.EventArgs e)
		{
			this.displaySymbol = !this.menuItemSymbol.Checked;
			this.menuItemSymbol.Checked = this.displaySymbol;
			MapView mapView = (MapView) this.ActiveMdiChild;
			if (mapView != null)
			{
				mapView.setBackground();
				mapView.Refresh();
			}
		}
		/// <summary>
		/// Scales the active view's image to the page width and keeps the client area's
		/// height-to-width ratio: a 400x300 client gives 0.75, so an 850-wide page gets an
		/// 850x637.5 drawing. With no active view the page stays blank.
		/// </summary>
		private void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			try
			{
				MapView mapView =  (MapView) this.ActiveMdiChild;
				if (mapView != null )
				{
					float clientProportion = (float)mapView.ClientSize.Height/mapView.ClientSize.Width;
					ev.Graphics.DrawImage(mapView.Image, 0, 0, 
                        ev.PageBounds.Width, ev.PageBounds.Width*clientProportion);
				}
				// Output is always a single page.
				ev.HasMorePages  = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

	}
}
