/*
 * Runs the tray icon and its context menu, keeping a live connection to the sandbox runtime and
 * acting on it from menu clicks. Load creates the application object, subscribes to connection
 * changes, connects, and then starts a background thread that queues UpdateViewOfAgent on the UI
 * thread every five seconds. Connection events are also moved onto the UI thread, where they set
 * _connected and the tooltip. UpdateViewOfAgent then reloads the Configuration and Runtime data
 * and sets the icon and checkmark. Opening the menu refreshes this state, enables items only when
 * connected with sandboxing on, and either rebuilds the quick-launch lists or retries the
 * connection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ValroTro.Aom;
using ValroTro.Aom.BranchManagement;
using System.Threading;

namespace ElteTro.SysTray
{
	/// <summary>
	/// The main system tray window.
	/// </summary>
	public class TrayForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Created in Load rather than in the constructor; the updater thread is started only after
        /// it exists.
        /// </summary>
        private Application _application;
        /// <summary>
        /// Mirrors the last Connected, Disconnected or Error event; it decides whether
        /// UpdateViewOfAgent reads the runtime or only shows the no-connection icon.
        /// </summary>
        private bool _connected;
        private TrayIconCache _iconCache;
        private Icon _normalIcon;
        private Icon _disabledIcon;
        private Icon _conErrIcon;
        /// <summary>
        /// True from the start of a purge until the user declines or the purge dialog returns OK;
        /// the menu Opening handler cancels the menu while it is set.
        /// </summary>
        private bool _inPurge;
        private Thread _updaterThread;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NotifyIcon ssNotifyIcon;
		private System.Windows.Forms.ContextMenuStrip ssContextMenu;
		private System.Windows.Forms.ToolStripMenuItem tsiMasterEnabled;
		private System.Windows.Forms.ToolStripMenuItem tsiPurgeElteTro;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem tsiQuickLaunchOut;
		private System.Windows.Forms.ToolStripMenuItem tsiQuickLaunchIn;
        private System.Windows.Forms.ToolStripMenuItem tsiQuickLaunchOther;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem tsiLaunchConfig;
		private System.Windows.Forms.ToolStripMenuItem tsiExit;

        /// <summary>
        /// Keeps the state-change balloon from showing on the first connected refresh, when there
        /// is no earlier state to compare against.
        /// </summary>
        private bool _initialStartup = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrayForm"/> class.
        /// </summary>
        public TrayForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Holds icons looked up by executable path for the quick-launch menus; it is cleaned
            // up in OnClosing.
            _iconCache = new TrayIconCache();

            _normalIcon = ResourceHelper.LoadIcon("ElteTro.SysTray.logo.ico");
            _disabledIcon = ResourceHelper.LoadIcon("ElteTro.SysTray.logo_disabled.ico");
            _conErrIcon = ResourceHelper.LoadIcon("ElteTro.SysTray.logo_noconn.ico");

            // Created here but started only at the end of Load, after the first connection
            // attempt; as a background thread it does not keep the process alive.
            _updaterThread = new Thread(Updater);
            _updaterThread.IsBackground = true;
		}

        #region Startup Updater Thread
        /// <summary>
        /// Polls every five seconds. Off the UI thread, BeginInvoke queues the refresh without
        /// waiting, because UpdateViewOfAgent touches the menu items and notify icon, which belong
        /// to the UI thread.
        /// </summary>
        private void Updater(object arg)
        {
            bool breakOut = false;
            while (!breakOut)
            {
                if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
                {
                    return;
                }
                
                if (InvokeRequired)
                {
                    BeginInvoke((MethodInvoker)UpdateViewOfAgent);
                }
                else
                {
                    UpdateViewOfAgent();
                }

                Thread.Sleep(5000);
            }
        }
        #endregion

        #region Form/Controls Event Handling
        protected override void OnClosing(CancelEventArgs e)
        {
            // Disconnects only if currently connected, then releases the cached icons and stops
            // the updater before the base close handling runs.
            if (_connected)
            {
                Disconnect();
            }

            _iconCache.CleanUp();
            // Stops the refresh, which would otherwise post to the closed form.
            _updaterThread.Abort();
            // Under Mono a NotifyIcon still shown is finalized after the display connection has
            // closed, which crashes the exit, so the icon is taken down here.
            ssNotifyIcon.Visible = false;
            ssNotifyIcon.Dispose();

            base.OnClosing(e);
        }

        private void TrayForm_Load(object sender, EventArgs e)
        {
            // Hides the form so only the notify icon shows.
            Hide();

            // during loading this form we need to create the AOM syste
            _application = new Application();
            // Subscribed before Connect is called, so state changes raised while connecting reach
            // the handler.
            _application.ConnectionStateChanged += new onConnectionStateChangedDelegate(this._application_ConnectionStateChanged);

            // try & connect
            TryConnect();
            _updaterThread.Start();
        }

        /// <summary>
        /// May be raised off the UI thread. The arguments are packed into one object so they can be
        /// passed through BeginInvoke, and the handler returns true in every case.
        /// </summary>
        private bool _application_ConnectionStateChanged(object sender, ILiveConnectionManager mgr, ConnectionManagerState state, ConnectionManagerWellKnownError wellKnownError, Exception e)
        {
            _AomConnectionStateChangeEventArgs myState = new _AomConnectionStateChangeEventArgs(mgr, state, wellKnownError, e);
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new OnConnectionChangedCallback(this.OnConnectionStateChanged), new object[] { sender, myState });
            }
            else
            {
                OnConnectionStateChanged(sender, myState);
            }
            return true;
        }

        private delegate void OnConnectionChangedCallback(object sender, _AomConnectionStateChangeEventArgs e);
        /// <summary>
        /// States other than Connected, Disconnected and Error leave _connected and the tooltip
        /// unchanged.
        /// </summary>
        private void OnConnectionStateChanged(object sender, _AomConnectionStateChangeEventArgs args)
        {
            if (args.State == ConnectionManagerState.Connected)
            {
                // we are connected
                _connected = true;
                ssNotifyIcon.Text = Properties.Resources.ApplicationTitleFull + " (connected)";
                UpdateViewOfAgent();
            }
            else if ((args.State == ConnectionManagerState.Disconnected) || (args.State == ConnectionManagerState.Error))
            {
                // we are disconnected
                _connected = false;
                ssNotifyIcon.Text = Properties.Resources.ApplicationTitleFull + " (not connected)";
                UpdateViewOfAgent();
            }
        }

        private void TryConnect()
        {
            // The result is not read here; _connected changes only through the connection state
            // event.
            _application.Connect(InitialSynchronizationMode.Download, ConnectionUpdateMode.Manual);
        }

        private void Disconnect()
        {
            _application.Disconnect();
        }

        private void UpdateViewOfAgent()
        {
            if (_connected)
            {
                // The enabled status is read before the downloads, so it can be compared with the
                // fresh value. For example, true before and false after shows the disabled
                // balloon, unless this is the first connected refresh.
                bool wasEnabled = _application.Runtime.VirtualizationEnabledStatus;
                _application.Download("Configuration");
                _application.Download("Runtime");
                // set enabled checkbox
                tsiMasterEnabled.Checked = _application.Runtime.VirtualizationEnabledStatus;
                ssNotifyIcon.Icon = (_application.Runtime.VirtualizationEnabledStatus) ? _normalIcon : _disabledIcon;

                if (!_initialStartup)
                {
                    if (wasEnabled != _application.Runtime.VirtualizationEnabledStatus)
                    {
                        ShowEnabledStateChangeNotification();
                    }
                }
                _initialStartup = false;
            }
            else
            {
                // show "not connected" icon
                ssNotifyIcon.Icon = _conErrIcon;
            }
        }

        /// <summary>
        /// Registers this process's id with the runtime before each launch; an exception from the
        /// registration is swallowed, so the launch attempt still goes ahead.
        /// </summary>
        private void SetupUIExecutionContextOnAgent()
        {
            if (_connected)
            {
                try
                {
                    _application.Runtime.SetUIProcess((UInt32)(System.Diagnostics.Process.GetCurrentProcess().Id));
                }
                catch (AomApplicationException)
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// The one-argument form uses the application title and no icon; the two-argument form
        /// below shows an info icon. Both pass a 50 ms timeout to ShowBalloonTip.
        /// </summary>
        private void ShowBalloonMessage(string message)
        {
            string tipTitle = Properties.Resources.ApplicationTitleFull;
            this.ssNotifyIcon.ShowBalloonTip(50, tipTitle, message, ToolTipIcon.None);
        }

        private void ShowBalloonMessage(string title, string message)
        {
            this.ssNotifyIcon.ShowBalloonTip(50, title, message, ToolTipIcon.Info);
        }

        private void tsiExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs each time the menu is about to open. The view is refreshed first, so the enabled
        /// test below uses the freshly downloaded status.
        /// </summary>
        private void ssContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_inPurge)
            {
                e.Cancel = true;
            }
            UpdateViewOfAgent();

            // The short-circuit keeps Runtime from being read when disconnected. Items are enabled
            // only when connected and sandboxing is on.
            bool stateToUse = (!_connected || !_application.Runtime.VirtualizationEnabledStatus) ? false : true;

            UpdateEnabledStatesForConnectionState(stateToUse);

            // When connected, the master toggle is re-enabled even if sandboxing is off, so it can
            // be switched back on. When not connected, a reconnect is started and the items stay
            // disabled.
            if(_connected)
            {
                tsiMasterEnabled.Enabled = true;
                UpdateLaunchMenus();
            }
            else
            {
                TryConnect();
            }
        }

        /// <summary>
        /// Rebuilds both quick-launch lists from the configured applications every time the menu
        /// opens. Each application gets one item in each list, tagged with its settings so the
        /// click handlers can find the executable; the first known file supplies both the path and
        /// the icon.
        /// </summary>
        private void UpdateLaunchMenus()
        {
            DisposeDropDownItems(tsiQuickLaunchIn);
            DisposeDropDownItems(tsiQuickLaunchOut);
            tsiQuickLaunchIn.DropDownItems.Clear();
            tsiQuickLaunchOut.DropDownItems.Clear();
            KickIconCache();

            foreach (ApplicationSettings appSetting in _application.Configuration.ApplicationSettings)
            {
                ToolStripMenuItem item1 = new ToolStripMenuItem(appSetting.Name);
                item1.Tag = appSetting;
                FileIdentity fi = appSetting.Identity.KnownFiles[0] as FileIdentity;
                Icon appIcon = (fi != null) ? _iconCache.GetIcon(fi.Path) : null;
                if (appIcon != null)
                {
                    item1.Image = appIcon.ToBitmap();
                }
                tsiQuickLaunchIn.DropDownItems.Add(item1);

                ToolStripMenuItem item2 = new ToolStripMenuItem(appSetting.Name);
                item2.Tag = appSetting;
                if (appIcon != null)
                {
                    item2.Image = appIcon.ToBitmap();
                }
                tsiQuickLaunchOut.DropDownItems.Add(item2);
            }
        }

        private static void DisposeDropDownItems(ToolStripMenuItem menu)
        {
            while (menu.DropDownItems.Count > 0)
            {
                ToolStripItem item = menu.DropDownItems[0];
                Image image = item.Image;
                menu.DropDownItems.RemoveAt(0);
                item.Dispose();
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }
		
        private void UpdateEnabledStatesForConnectionState(bool stateToUse)
        {
            tsiMasterEnabled.Enabled = stateToUse;
            tsiQuickLaunchIn.Enabled = stateToUse;
            tsiQuickLaunchOut.Enabled = stateToUse;
            tsiQuickLaunchOther.Enabled = stateToUse;
            tsiPurgeElteTro.Enabled = stateToUse;
        }

        /// <summary>
        /// Asks the cache for each application's icon before the menus are built; entries whose
        /// first known file is not a FileIdentity are skipped here.
        /// </summary>
        private void KickIconCache()
        {
            foreach (ApplicationSettings appSetting in _application.Configuration.ApplicationSettings)
            {
                FileIdentity fi = appSetting.Identity.KnownFiles[0] as FileIdentity;
                if (fi != null)
                {
                    _iconCache.GetIcon(fi.Path);
                }
            }
        }

        /// <summary>
        /// Launches the tagged application's first known file natively, outside the sandbox. A null
        /// result is handled like a thrown connection exception, and both show the no-connection
        /// balloon.
        /// </summary>
        private void tsiQuickLaunchOut_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ApplicationSettings appSettings = e.ClickedItem.Tag as ApplicationSettings;
            FileIdentity file = (FileIdentity)appSettings.Identity.KnownFiles[0];
            try
            {
                SetupUIExecutionContextOnAgent();
                if (_application.Runtime.LaunchProcessNative(file.Path) == null)
                {
                    throw new AomApplicationException();
                }
            }
            catch (AomApplicationException)
            {
                ShowBalloonMessage("There is no connection");
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Launches inside the sandbox with the application's own LowPriviledge setting; failures
        /// are handled as in the outside launch.
        /// </summary>
        private void tsiQuickLaunchIn_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ApplicationSettings appSettings = e.ClickedItem.Tag as ApplicationSettings;
            FileIdentity file = (FileIdentity)appSettings.Identity.KnownFiles[0];
            try
            {
                SetupUIExecutionContextOnAgent();
                if (_application.Runtime.LaunchProcess(file.Path, appSettings.LowPriviledge) == null)
                {
                    throw new AomApplicationException();
                }
            }
            catch (AomApplicationException)
            {
                ShowBalloonMessage("There is no connection");
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Asks for confirmation only when turning sandboxing off; enabling goes straight through.
        /// The notification is shown even when the user answers No, and then it reports the
        /// unchanged state.
        /// </summary>
        private void ToggleElteTroEnabledState()
        {
            bool toggleEnabled = true;
            
            if (_application.Runtime.VirtualizationEnabledStatus)
            {
                string infoString = Properties.Resources.ApplicationTitleFull;
                TaskDialogWrapper.TaskDialogResult result 
                    = TaskDialogWrapper.Show(this
                                            , "Disabling ElteTro will terminate all currently running ElteTro applications, are you sure?"
                                            , "Disable ElteTro now?"
                                            , infoString
                                            , TaskDialogWrapper.TaskDialogButtons.Yes | TaskDialogWrapper.TaskDialogButtons.No
                                            , TaskDialogWrapper.TaskDialogIcon.Information);

                if (result == TaskDialogWrapper.TaskDialogResult.No)
                {
                    toggleEnabled = false;
                }
            }

            if (toggleEnabled)
            {
                this.Cursor = Cursors.WaitCursor;

                // operate on connection!
                _application.Runtime.SetVirtualizationEnabledStatus(!_application.Runtime.VirtualizationEnabledStatus);

                UpdateViewOfAgent();
                this.Cursor = Cursors.Default;
            }

            ShowEnabledStateChangeNotification();
        }

        /// <summary>
        /// The message is chosen from the current runtime status, so it should be called after that
        /// status has been refreshed.
        /// </summary>
        private void ShowEnabledStateChangeNotification()
        {
            string title = Properties.Resources.ApplicationTitleFull;
            string message = string.Empty;
            if (_application.Runtime.VirtualizationEnabledStatus)
            {
                message = Properties.Resources.ElteTroWasEnabledBalloonText;
            }
            else
            {
                message = Properties.Resources.ElteTroWasDisabledBalloonText;
            }

            ShowBalloonMessage(title, message);
        }

        private void tsiMasterEnabled_Click(object sender, EventArgs e)
        {
            ToggleElteTroEnabledState();
        }

        /// <summary>
        /// Launches a user-chosen executable inside the sandbox, passing true for the low-privilege
        /// argument; cancelling the dialog does nothing.
        /// </summary>
        private void DoLaunchBrowsedApplicationInElteTro()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Executable files (*.exe)|*.exe";
            fileDialog.Title = "Select an application to launch";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    SetupUIExecutionContextOnAgent();
                    if (_application.Runtime.LaunchProcess(fileDialog.FileName, true) == null)
                    {
                        throw new AomApplicationException();
                    }
                }
                catch (AomApplicationException)
                {
                    ShowBalloonMessage("There is no connection");
                }
                Cursor.Current = Cursors.Default;
            }
            fileDialog.Dispose();
        }

        private void tsiQuickLaunchOther_Click(object sender, EventArgs e)
        {
            DoLaunchBrowsedApplicationInElteTro();
        }

        private void DoPurgeElteTro()
        {
            // Set before the confirmation, so the menu cannot open while either dialog is up.
            _inPurge = true;

            string infoString = Properties.Resources.ApplicationTitleFull;
            TaskDialogWrapper.TaskDialogResult result 
                = TaskDialogWrapper.Show(this
                                        , "Purging a ElteTro will terminate all currently running ElteTro applications, are you sure?"
                                        , "Purge ElteTro now?"
                                        , infoString
                                        , TaskDialogWrapper.TaskDialogButtons.Yes | TaskDialogWrapper.TaskDialogButtons.No
                                        , TaskDialogWrapper.TaskDialogIcon.Information);

            if (result == TaskDialogWrapper.TaskDialogResult.Yes)
            {
                using (PurgeWaitForm purgeForm = new PurgeWaitForm(_application))
                {
                purgeForm.StartPosition = FormStartPosition.CenterScreen;
                // Blocks until the user presses OK, which the purge dialog allows only after its
                // worker has finished.
                if (purgeForm.ShowDialog(this) == DialogResult.OK)
                {
                    _inPurge = false;
                }
                }
            }
            else
            {
                _inPurge = false;
            }
        }

        private void tsiLaunchConfig_Click(object sender, EventArgs e)
        {
            LaunchConsole();
        }

        /// <summary>
        /// Reads InstallDir from the machine-wide key; returns an empty string when either the key
        /// or the value is missing.
        /// </summary>
        private string InstallLocation
        {
            get
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Artificial Dynamics\ElteTro");
                string result = string.Empty;
                if (key != null)
                {
                    object val = key.GetValue("InstallDir");
                    if (val != null)
                    {
                        result = val.ToString();
                    }
                    key.Close();
                }
                return result;
            }
        }

        private void tsiPurgeElteTro_Click(object sender, EventArgs e)
        {
            DoPurgeElteTro();
        }

        private void ssNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            LaunchConsole();
        }

        private void LaunchConsole()
        {
            string installLocation = this.InstallLocation;
            // A missing install location shows a message box here, as does a failed start below.
            if (string.IsNullOrEmpty(installLocation))
            {
                System.Windows.Forms.MessageBox.Show("Could not determine install location. Check that the registry value 'SOFTWARE\\Artificial Dynamics\\ElteTro' exists and points to a valid install location.");
                return;
            }
            // The directory is joined by plain concatenation, so the stored value must end with a
            // path separator for this to form a valid path.
            string consoleExePath = installLocation + "ElteTro.exe";
            TryLaunchMainConsole(consoleExePath);
        }

        /// <summary>
        /// Any exception from starting the process is shown in a message box with the path and the
        /// error text.
        /// </summary>
        private void TryLaunchMainConsole(string exeFullPath)
        {
            try
            {
                System.Diagnostics.Process.Start(exeFullPath);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Failed to launch the ElteTro console. \n\n" + exeFullPath + "\n\n" + ex.Message);
            }
        }

        #region Windows Form Designer generated code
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
        
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrayForm));
            this.ssNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.ssContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsiMasterEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiPurgeElteTro = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsiQuickLaunchOut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiQuickLaunchIn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiQuickLaunchOther = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsiLaunchConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ssContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ssNotifyIcon
            // 
            this.ssNotifyIcon.ContextMenuStrip = this.ssContextMenu;
            this.ssNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("ssNotifyIcon.Icon")));
            this.ssNotifyIcon.Text = "ElteTro2";
            this.ssNotifyIcon.Visible = true;
            this.ssNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ssNotifyIcon_MouseDoubleClick);
            // 
            // ssContextMenu
            // 
            this.ssContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsiMasterEnabled,
            this.tsiPurgeElteTro,
            this.toolStripSeparator1,
            this.tsiQuickLaunchOut,
            this.tsiQuickLaunchIn,
            this.tsiQuickLaunchOther,
            this.toolStripSeparator2,
            this.tsiLaunchConfig,
            this.tsiExit});
            this.ssContextMenu.Name = "ssContextMenu";
            this.ssContextMenu.Size = new System.Drawing.Size(285, 170);
            this.ssContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ssContextMenu_Opening);
            // 
            // tsiMasterEnabled
            // 
            this.tsiMasterEnabled.Checked = true;
            this.tsiMasterEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsiMasterEnabled.Name = "tsiMasterEnabled";
            this.tsiMasterEnabled.Size = new System.Drawing.Size(284, 22);
            this.tsiMasterEnabled.Text = "ElteTro Enabled";
            this.tsiMasterEnabled.Click += new System.EventHandler(this.tsiMasterEnabled_Click);
            // 
            // tsiPurgeElteTro
            // 
            this.tsiPurgeElteTro.Image = global::ElteTro.SysTray.Properties.Resources.purge_16;
            this.tsiPurgeElteTro.Name = "tsiPurgeElteTro";
            this.tsiPurgeElteTro.Size = new System.Drawing.Size(284, 22);
            this.tsiPurgeElteTro.Text = "Purge ElteTro";
            this.tsiPurgeElteTro.Click += new System.EventHandler(this.tsiPurgeElteTro_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(281, 6);
            // 
            // tsiQuickLaunchOut
            // 
            this.tsiQuickLaunchOut.Image = global::ElteTro.SysTray.Properties.Resources.launch_outside_16;
            this.tsiQuickLaunchOut.Name = "tsiQuickLaunchOut";
            this.tsiQuickLaunchOut.Size = new System.Drawing.Size(284, 22);
            this.tsiQuickLaunchOut.Text = "Quick Launch outside ElteTro";
            this.tsiQuickLaunchOut.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsiQuickLaunchOut_DropDownItemClicked);
            // 
            // tsiQuickLaunchIn
            // 
            this.tsiQuickLaunchIn.Image = global::ElteTro.SysTray.Properties.Resources.launch_16;
            this.tsiQuickLaunchIn.Name = "tsiQuickLaunchIn";
            this.tsiQuickLaunchIn.Size = new System.Drawing.Size(284, 22);
            this.tsiQuickLaunchIn.Text = "Quick Launch in ElteTro";
            this.tsiQuickLaunchIn.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsiQuickLaunchIn_DropDownItemClicked);
            // 
            // tsiQuickLaunchOther
            // 
            this.tsiQuickLaunchOther.Image = global::ElteTro.SysTray.Properties.Resources.launch_16;
            this.tsiQuickLaunchOther.Name = "tsiQuickLaunchOther";
            this.tsiQuickLaunchOther.Size = new System.Drawing.Size(284, 22);
            this.tsiQuickLaunchOther.Text = "Launch other application in ElteTro...";
            this.tsiQuickLaunchOther.Click += new System.EventHandler(this.tsiQuickLaunchOther_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(281, 6);
            // 
            // tsiLaunchConfig
            // 
            this.tsiLaunchConfig.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tsiLaunchConfig.Image = global::ElteTro.SysTray.Properties.Resources.logo_16;
            this.tsiLaunchConfig.Name = "tsiLaunchConfig";
            this.tsiLaunchConfig.Size = new System.Drawing.Size(284, 22);
            this.tsiLaunchConfig.Text = "ElteTro &Configuration";
            this.tsiLaunchConfig.Click += new System.EventHandler(this.tsiLaunchConfig_Click);
            // 
            // tsiExit
            // 
            this.tsiExit.Image = global::ElteTro.SysTray.Properties.Resources.exit_16;
            this.tsiExit.Name = "tsiExit";
            this.tsiExit.Size = new System.Drawing.Size(284, 22);
            this.tsiExit.Text = "E&xit";
            this.tsiExit.Click += new System.EventHandler(this.tsiExit_Click);
            // 
            // TrayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(108, 17);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrayForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ElteTro";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.TrayForm_Load);
            this.ssContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
