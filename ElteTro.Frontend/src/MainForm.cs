/*
 * The configuration program's main window and the host of its views. It creates the Application,
 * connects to the agent (initial Download, Manual updates) and shows the connection state in its
 * status bar. Each view is a page titled by its Ribbon*PageTitle string, with the view's commands
 * in a tool bar above its control. Undo rolls back the configuration's last transaction; Apply
 * uploads the Configuration branch. Closing with changes not applied asks first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ValroTro.Aom;
using ValroTro.Aom.BranchManagement;
using ValroTro.Aom.Transactions;

using ElteTro.Frontend.Common;
using ElteTro.Frontend.Properties;
using ElteTro.Frontend.Views;

namespace ElteTro.Frontend
{
	public class MainForm : Form, IConsoleHost
	{
		private Application _application;
		private TrayIconCache _iconCache;
		private bool _connected;
		/// <summary>
		/// The history's length and last record when the configuration was last downloaded or
		/// applied; the configuration has changes not applied while the history differs.
		/// </summary>
		private int _appliedCount;
		private Record _appliedRecord;
		private List<IConsoleViewControl> _viewControls = new List<IConsoleViewControl>();

		private TabControl tcPages;
		private ToolStrip tsMain;
		private ToolStripButton tsbUndo;
		private ToolStripButton tsbApply;
		private StatusStrip ssStatus;
		private ToolStripStatusLabel tslConnection;

		public MainForm()
		{
			InitializeComponent();

			_iconCache = new TrayIconCache();
			_application = new Application();
			// Subscribed before Connect, so the state raised while connecting reaches the window.
			_application.ConnectionStateChanged += new onConnectionStateChangedDelegate(Application_ConnectionStateChanged);
			try
			{
				_application.Connect(InitialSynchronizationMode.Download, ConnectionUpdateMode.Manual);
			}
			catch (Exception)
			{
				// No agent to be created: the window opens without a connection.
				SetConnected(false);
			}

			Manager transactionManager = _application.Configuration.TransactionManager;
			transactionManager.PropertyChanged += new PropertyChangedEventHandler(TransactionManager_PropertyChanged);
			transactionManager.Committed += new Manager.onTransactionHistoryModificationDelegate(TransactionManager_HistoryChanged);
			transactionManager.RolledBack += new Manager.onTransactionHistoryModificationDelegate(TransactionManager_HistoryChanged);
			MarkApplied();

			AddPage("tpHome", Resources.RibbonHomePageTitle, new HomeView(this));
			AddPage("tpApplications", Resources.RibbonApplicationsPageTitle, new ApplicationsView(this));
			AddPage("tpPrivacy", Resources.RibbonPrivacyPageTitle, new PrivateFoldersView(this));
			AddPage("tpAppearance", Resources.RibbonAppearancePageTitle, new AppearanceView(this));
			tsMain.Items.Add(new ToolStripButton("Activity", Resources.tech_activity_16, delegate { new StatsForm(this).Show(this); }, "tsbStats"));
			tsMain.Items.Add(new ToolStripButton("Purge", Resources.purge_16, delegate { using (PurgeWaitForm purgeForm = new PurgeWaitForm(_application)) purgeForm.ShowDialog(this); }, "tsbPurge"));
			tsMain.Items.Add(new ToolStripButton("Introduction", Resources.help_16, delegate { ShowIntro(); }, "tsbIntro"));
			UpdateUndoStatus();
		}

		private void InitializeComponent()
		{
			this.tcPages = new TabControl();
			this.tsMain = new ToolStrip();
			this.tsbUndo = new ToolStripButton();
			this.tsbApply = new ToolStripButton();
			this.ssStatus = new StatusStrip();
			this.tslConnection = new ToolStripStatusLabel();
			this.SuspendLayout();

			this.tsbUndo.Name = "tsbUndo";
			this.tsbUndo.Text = "Undo";
			this.tsbUndo.Image = Resources.undo;
			this.tsbUndo.Click += new EventHandler(this.tsbUndo_Click);
			this.tsbApply.Name = "tsbApply";
			this.tsbApply.Text = "Apply";
			this.tsbApply.Image = Resources.disk;
			this.tsbApply.Click += new EventHandler(this.tsbApply_Click);
			this.tsMain.Name = "tsMain";
			this.tsMain.Items.AddRange(new ToolStripItem[] { this.tsbUndo, this.tsbApply });

			this.tcPages.Name = "tcPages";
			this.tcPages.Dock = DockStyle.Fill;

			this.tslConnection.Name = "tslConnection";
			this.tslConnection.Text = Resources.DisconnectedText;
			this.ssStatus.Name = "ssStatus";
			this.ssStatus.Items.Add(this.tslConnection);

			this.ClientSize = new System.Drawing.Size(900, 520);
			this.Controls.Add(this.tcPages);
			this.Controls.Add(this.tsMain);
			this.Controls.Add(this.ssStatus);
			this.Icon = System.Drawing.Icon.FromHandle(Resources.logo_32.GetHicon());
			this.Name = "MainForm";
			this.Text = Resources.ApplicationTitleFull;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// A page holding the view's control under a tool bar of the view's commands; a button is
		/// enabled as its command is, read again whenever the view's selection changes.
		/// </summary>
		private void AddPage(string name, string title, IConsoleView view)
		{
			TabPage page = new TabPage(title);
			page.Name = name;
			ToolStrip commandBar = new ToolStrip();
			commandBar.Name = name + "Commands";
			foreach (IConsoleCommand command in view.Commands())
			{
				IConsoleCommand invoked = command;
				ToolStripButton button = new ToolStripButton(command.Text);
				button.Name = command.Name;
				button.Tag = command;
				button.Click += delegate { invoked.Invoke(); };
				commandBar.Items.Add(button);
			}
			view.SelectionChanged += delegate
			{
				foreach (ToolStripItem item in commandBar.Items)
				{
					item.Enabled = ((IConsoleCommand)item.Tag).Enabled;
				}
			};

			tcPages.TabPages.Add(page);
			// Sized as it will show before the control docks in it, so that the control's anchored
			// parts never shrink below their own size.
			page.Size = tcPages.DisplayRectangle.Size;
			UserControl control = view.CreateControl();
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
			page.Controls.Add(commandBar);
			_viewControls.Add((IConsoleViewControl)control);
		}

		/// <summary>
		/// Errors are absorbed here (true), so the call that met one returns as it does without a
		/// connection; the state is shown in the status bar.
		/// </summary>
		private bool Application_ConnectionStateChanged(object sender, ILiveConnectionManager mgr, ConnectionManagerState state, ConnectionManagerWellKnownError wellKnownError, Exception e)
		{
			if (state == ConnectionManagerState.Connected)
			{
				SetConnected(true);
			}
			else if (state == ConnectionManagerState.Disconnected || wellKnownError != ConnectionManagerWellKnownError.None)
			{
				SetConnected(false);
			}
			return true;
		}

		private void SetConnected(bool connected)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<bool>(SetConnected), connected);
				return;
			}
			_connected = connected;
			tslConnection.Text = connected ? Resources.ConnectedText : Resources.DisconnectedText;
		}

		private void TransactionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateUndoStatus();
		}

		private void TransactionManager_HistoryChanged(object sender, Record record)
		{
			UpdateUndoStatus();
		}

		private void MarkApplied()
		{
			Records history = _application.Configuration.TransactionManager.TransactionHistory;
			_appliedCount = history.Count;
			_appliedRecord = history.Count > 0 ? history[history.Count - 1] : null;
		}

		/// <summary>
		/// True while the configuration differs from what was last downloaded or applied.
		/// </summary>
		public bool ChangesNotApplied
		{
			get
			{
				Records history = _application.Configuration.TransactionManager.TransactionHistory;
				return history.Count != _appliedCount || (history.Count > 0 && history[history.Count - 1] != _appliedRecord);
			}
		}

		private void tsbUndo_Click(object sender, EventArgs e)
		{
			_application.Configuration.TransactionManager.Rollback();
			UpdateUndoStatus();
		}

		private void tsbApply_Click(object sender, EventArgs e)
		{
			UpdateConfiguration();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (IntroScreenHelpers.ShouldShowIntro())
			{
				ShowIntro();
			}
			if (!_connected)
			{
				Messages.ShowNoConnectionWarning(this);
			}
		}

		/// <summary>
		/// The introduction beside the window; it saves its "show this every time" choice as it closes.
		/// </summary>
		private void ShowIntro()
		{
			new Intro.IntroForm().Show(this);
		}

		/// <summary>
		/// Changes not applied: Yes applies them and closes, No closes, Cancel stays open.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel && ChangesNotApplied)
			{
				switch (TaskDialogWrapper.Show(this, Resources.SaveChangesPrompt, Resources.SaveChangesInfoText,
					Resources.ApplicationTitleFull, TaskDialogWrapper.TaskDialogButtons.YesNo | TaskDialogWrapper.TaskDialogButtons.Cancel))
				{
					case TaskDialogWrapper.TaskDialogResult.Yes:
						UpdateConfiguration();
						e.Cancel = ChangesNotApplied;
						break;
					case TaskDialogWrapper.TaskDialogResult.No:
						break;
					default:
						e.Cancel = true;
						break;
				}
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (IConsoleViewControl control in _viewControls)
			{
				control.Detach();
			}
			_iconCache.CleanUp();
			base.OnFormClosed(e);
		}

		#region IConsoleHost Members

		public Application Application
		{
			get { return _application; }
		}

		public AomObjectBase Configuration
		{
			get { return _application.Configuration; }
		}

		public TrayIconCache IconCache
		{
			get { return _iconCache; }
		}

		public void DisplayNoConnectionError()
		{
			Messages.ShowNoConnectionError(this);
		}

		public void UpdateUndoStatus()
		{
			tsbUndo.Enabled = _application.Configuration.TransactionManager.Count > 0;
		}

		/// <summary>
		/// Uploads the Configuration branch; without a connection it says so, and a refused upload
		/// (its business rules broken) is shown with the agent's reason.
		/// </summary>
		public void UpdateConfiguration()
		{
			if (_connected)
			{
				try
				{
					_application.Upload("Configuration");
				}
				catch (AomApplicationException ex)
				{
					TaskDialogWrapper.Show(this, ex.Message, "Changes not applied", Resources.ApplicationTitleFull, TaskDialogWrapper.TaskDialogButtons.OK);
					return;
				}
			}
			if (!_connected)
			{
				DisplayNoConnectionError();
				return;
			}
			MarkApplied();
		}

		#endregion
	}
}
