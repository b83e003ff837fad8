/*
 * Shows the sandbox's runtime counters in a tabbed window and keeps them current from a background
 * thread. On load, each category collection is filled with fixed entries in a set order and bound
 * to its list control. The entries are then appended to the combined collection before the worker
 * starts. Each second the worker asks the host application to download the runtime branch, copies
 * the counters into the entries by position under a shared lock, and then asks the UI thread to
 * repaint the visible list. Closing the form aborts and joins the worker, and the reset button
 * confirms before resetting the counters through the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ValroTro.Aom;
using ValroTro.Aom.BranchManagement;
using ElteTro.Frontend.Common;
using ElteTro.Frontend.Properties;

namespace ElteTro.Frontend
{
    public class StatsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of the form; it keeps the runtime
        /// download, which runs on the UI thread, from overlapping the worker's copy of the
        /// counters.
        /// </summary>
        static object _accessLock = new object();

        /// <summary>
        /// Source of the runtime counters and of the no-connection error dialog; set once in the
        /// constructor and then read from both the UI thread and the worker.
        /// </summary>
        IConsoleHost _host;

        /// <summary>
        /// Each category collection holds entries whose positions are fixed by its Initialize
        /// method and relied on by its Update method; inserting or reordering an entry in one
        /// without the other shifts every later value onto the wrong label.
        /// </summary>
        StatDisplayItemCollection _processStatItems;
        StatDisplayItemCollection _registryStatItems;
        StatDisplayItemCollection _ipcStatItems;
        StatDisplayItemCollection _fileStatItems;
        StatDisplayItemCollection _keyStatItems;
        /// <summary>
        /// Filled once on load with the entries of the five categories in tab order (2 process, 7
        /// file, 8 registry, 10 IPC and 2 key entries, so 29 in all); it has no Update method of
        /// its own.
        /// </summary>
        StatDisplayItemCollection _allStatItems;

        /// <summary>
        /// Runs StatsUpdater; created in the constructor, started at the end of load and stopped in
        /// OnClosing.
        /// </summary>
        Thread _updaterThread;

        #region Construction

        public StatsForm(IConsoleHost host)
        {
            InitializeComponent();

            _processStatItems = new StatDisplayItemCollection();
            _registryStatItems = new StatDisplayItemCollection();
            _ipcStatItems = new StatDisplayItemCollection();
            _fileStatItems = new StatDisplayItemCollection();
            _keyStatItems = new StatDisplayItemCollection();
            _allStatItems = new StatDisplayItemCollection();
            
            Disposed += new EventHandler(StatsForm_Disposed);
            _host = host;
            
            _updaterThread = new Thread(StatsUpdater);
            // As a background thread it does not keep the process alive once the foreground
            // threads have ended.
            _updaterThread.IsBackground = true;

            Text = "Activity View - " + Resources.ApplicationTitleFull;

            // Binds the check box both ways to the form's TopMost property; OnPropertyChanged
            // writes each change of the box into TopMost at once rather than on validation.
            chkOnTop.DataBindings.Add("Checked", this, "TopMost", false, DataSourceUpdateMode.OnPropertyChanged);
            // Overrides the designer's starting value of 80 with the maximum, so the slider's
            // change handler makes the form fully opaque (255 / 255.0 = 1.0).
            tbOpacity.Value = 255;

            lblStatsTitle.Text = Resources.StatsPageInfoTitle;
            lblStatsInfo.Text = Resources.StatsPageInfoText;
        }

        void StatsForm_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the slider's 80 to 255 range onto Form.Opacity: for example 80 gives 80 / 255.0,
        /// about 0.31, and 255 gives 1.0.
        /// </summary>
        public int FormOpacity
        {
            get { return Convert.ToInt32(Opacity * 255.0); }
            set
            {
                // Zero or negative values are ignored and the current opacity is kept, so this
                // setter never makes the form fully transparent.
                if (value > 0) 
                    Opacity = value / 255.0;
            }
        }

        #endregion

        #region Run-Time Thread Execution

        protected override void OnClosing(CancelEventArgs e)
        {            
            // Abort raises a ThreadAbortException in the worker wherever it is, most often during
            // its one-second sleep; Join then blocks the UI thread until the worker has ended,
            // before the base closing logic runs.
            _updaterThread.Abort();
            _updaterThread.Join();

            base.OnClosing(e);
        }

        void StatsUpdater(object arg)
        {
            // Each pass downloads, copies the counters under the lock, requests a repaint and then
            // sleeps for one second.
            bool bExit = false;

            while (!bExit)
            {
                // Posted to the UI thread through BeginInvoke, so this call returns without
                // waiting for the download to run.
                DownloadRuntimeInfoBranch();
                
                // Because the download also takes this lock, it lands either before or after the
                // whole five-part copy, never in the middle of it.
                lock (_accessLock)
                {
                    UpdateProcessStatItems();                
                    UpdateFileStatItems();
                    UpdateRegistryStatItems();
                    UpdateIPCStatItems();
                    UpdateKeyStatItems();
                }
                
                // Also posted to the UI thread, the only thread that touches the list controls.
                UpdateUIList();
                
                Thread.Sleep(1000);

                // The exit check comes after the sleep; the loop has no other way out.
                if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
                    bExit = true;
            }
        }

        delegate void DownloadRuntimeInfoBranchDelegate();
        /// <summary>
        /// When called from the worker, it re-posts itself through BeginInvoke and returns; the
        /// posted call then finds InvokeRequired false and performs the download on the UI thread.
        /// </summary>
        private void DownloadRuntimeInfoBranch()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new DownloadRuntimeInfoBranchDelegate(DownloadRuntimeInfoBranch));
                return;
            }
            // Takes the same static lock as the worker's copy step, so the download and the copy
            // never run at once.
            lock (_accessLock)
            {
                _host.Application.Download("Runtime");
            }
        }

        delegate void UpdateUIListDelegate();
        /// <summary>
        /// Follows the same re-posting pattern as DownloadRuntimeInfoBranch, so the list controls
        /// are used only on the UI thread.
        /// </summary>
        private void UpdateUIList()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateUIListDelegate(UpdateUIList));
                return;
            }
            // Each check compares against one tab page, so at most one list is refreshed per tick;
            // Refresh redraws it at once from its bound collection and Invalidate queues a further
            // paint.
            if (xtcStats.SelectedTabPage == xtpProcesses) { ilbProcesses.Refresh(); ilbProcesses.Invalidate(); }
            if (xtcStats.SelectedTabPage == xtpFiles) { ilbStatFiles.Refresh(); ilbStatFiles.Invalidate(); }
            if (xtcStats.SelectedTabPage == xtpRegistry) { ilbRegistry.Refresh(); ilbRegistry.Invalidate(); }
            if (xtcStats.SelectedTabPage == xtpIPC) { ilbIPC.Refresh(); ilbIPC.Invalidate(); }
            if (xtcStats.SelectedTabPage == xtpKeyLoggers) { ilbKeyLoggers.Refresh(); ilbKeyLoggers.Invalidate(); }
            if (xtcStats.SelectedTabPage == xtpAll) { ilbAll.Refresh(); ilbAll.Invalidate(); }
        }
        
        #endregion

        #region Event Processing

        /// <summary>
        /// Asks for OK or Cancel in a task dialog; only OK resets, and any other result leaves the
        /// counters as they are.
        /// </summary>
        private void bnReset_Click(object sender, EventArgs e)
        {
            string content = Resources.ResetStatsPrompt;
            string subtext = Resources.ResetStatsInfoText;
            string caption = Resources.ApplicationTitleFull;
            
            TaskDialogWrapper.TaskDialogResult result;
            result = TaskDialogWrapper.Show(this, content, subtext, caption,
             TaskDialogWrapper.TaskDialogButtons.OkCancel);
            if (result == TaskDialogWrapper.TaskDialogResult.OK)
            {
                try
                {
                    // A null result from ResetStats is turned into the same
                    // AomApplicationException the call itself may throw, so both failures end in
                    // the host's no-connection error; other exception types are not caught here.
                    if (_host.Application.Runtime.ResetStats() == null)
                        throw new ValroTro.Aom.AomApplicationException();
                }
                catch (AomApplicationException)
                {
                    _host.DisplayNoConnectionError();
                }
            }
        }

        private void StatsForm_Load(object sender, EventArgs e)
        {
            //bind to the side arrays
            ilbProcesses.DataSource = _processStatItems;
            // DisplayMember names the StatDisplayItem property each list shows for its entries.
            ilbProcesses.DisplayMember = "DisplayName";

            ilbStatFiles.DataSource = _fileStatItems;
            ilbStatFiles.DisplayMember = "DisplayName";

            ilbRegistry.DataSource = _registryStatItems;
            ilbRegistry.DisplayMember = "DisplayName";

            ilbIPC.DataSource = _ipcStatItems;
            ilbIPC.DisplayMember = "DisplayName";

            ilbKeyLoggers.DataSource = _keyStatItems;
            ilbKeyLoggers.DisplayMember = "DisplayName";

            ilbAll.DataSource = _allStatItems;
            ilbAll.DisplayMember = "DisplayName";

            // Do a one off only pull of the static data
            InitializeProcessStatItems(_processStatItems);
            InitializeFileStatItems(_fileStatItems);
            InitializeRegistryStatItems(_registryStatItems);
            InitializeIPCStatItems(_ipcStatItems);
            InitializeKeyStatItems(_keyStatItems);

            //Initialise the 'All' collection
            CloneStatItems(_processStatItems, _allStatItems);
            // Appending in this order puts the All entries in tab order: process 0 to 1, file 2 to
            // 8, registry 9 to 16, IPC 17 to 26 and key 27 to 28.
            CloneStatItems(_fileStatItems, _allStatItems);
            CloneStatItems(_registryStatItems, _allStatItems);
            CloneStatItems(_ipcStatItems, _allStatItems);
            CloneStatItems(_keyStatItems, _allStatItems);

            // Started last, because the Update methods index into the collections filled above.
            _updaterThread.Start();
        }

        /// <summary>
        /// Appends every item of source to the end of dest in source order; dest is not cleared, so
        /// calling it twice with the same source lists those entries twice.
        /// </summary>
        private void CloneStatItems(StatDisplayItemCollection source, StatDisplayItemCollection dest)
        {
            foreach (StatDisplayItem spi in source)
            {
                dest.Add(spi);
            }
        }

        /// <summary>
        /// Position 0 is blocked and position 1 is allowed, the order UpdateKeyStatItems writes
        /// them in.
        /// </summary>
        private void InitializeKeyStatItems(StatDisplayItemCollection theCollection)
        {
            // Initialise the key stats
            StatDisplayItem spi1 = new StatDisplayItem();

            spi1.DisplayName = "Key Strokes Blocked";
            spi1.Description = "Total number of key strokes intercepted and blocked by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem();
            spi1.DisplayName = "Key Strokes Allowed";
            spi1.Description = "Total number of key strokes allowed by ElteTro";
            theCollection.Add(spi1);
        }

        /// <summary>
        /// Position 0 is open handles and position 1 is running processes, read in that order by
        /// UpdateProcessStatItems.
        /// </summary>
        private void InitializeProcessStatItems(StatDisplayItemCollection theCollection)
        {
            // Initialise the process stats
            StatDisplayItem spi1 = new StatDisplayItem();

            spi1.DisplayName = "Open Handles";
            spi1.Description = "Total number of Windows handles opened by ElteTro applications";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem();
            spi1.DisplayName = "Running Processes";
            spi1.Description = "Total number of processes running within a ElteTro";
            theCollection.Add(spi1);
        }

        /// <summary>
        /// Seven entries at positions 0 to 6, from Created to Tagged Files Opened, in the order
        /// UpdateFileStatItems writes them.
        /// </summary>
        private void InitializeFileStatItems(StatDisplayItemCollection theCollection)
        {
            // Initialise the file stats
            StatDisplayItem spi1 = new StatDisplayItem();

            spi1.DisplayName = "Created";
            spi1.Description = "Total number of virtual files created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Deleted");
            spi1.Description = "Total number of file deletions prevented by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Renamed");
            spi1.Description = "Total number of file renames prevented by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Permissions Changed");
            spi1.Description = "Total number of files prevented from having permissions changed";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Blocked");
            spi1.Description = "Total number of files prevented from being accessed";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Tagged Files Created");
            spi1.Description = "Total number of virtual ElteTro files created";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Tagged Files Opened");
            spi1.Description = "Total number of virtual files opened in ElteTro";
            theCollection.Add(spi1);
        }

        /// <summary>
        /// Keys take positions 0 to 3 and values take 4 to 7; each group is ordered created,
        /// deleted, renamed, modified, and UpdateRegistryStatItems repeats that order.
        /// </summary>
        private void InitializeRegistryStatItems(StatDisplayItemCollection theCollection)
        {
            // Initialise the registry stats
            StatDisplayItem spi1 = new StatDisplayItem("Keys Created");
            spi1.Description = "Total number of virtual registry keys created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Keys Deleted");
            spi1.Description = "Total number of registry key deletions prevented by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Keys Renamed");
            spi1.Description = "Total number of registry key renames prevented by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Keys Modified");
            spi1.Description = "Total number of registry keys virtualized by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Values Created");
            spi1.Description = "Total number of virtual registry values created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Values Deleted");
            spi1.Description = "Total number of registry values deletions prevented by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Values Renamed");
            spi1.Description = "Total number of registry values renames prevented by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Values Modified");
            spi1.Description = "Total number of registry values virtualized by ElteTro";
            theCollection.Add(spi1);
        }

        /// <summary>
        /// Ten entries at positions 0 to 9, matched one for one by the writes in
        /// UpdateIPCStatItems.
        /// </summary>
        private void InitializeIPCStatItems(StatDisplayItemCollection theCollection)
        {
            // Initialise the IPC stats
            StatDisplayItem spi1 = new StatDisplayItem("Pipes Created");
            spi1.Description = "Total number of virtual pipes created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Named Pipes Created");
            spi1.Description = "Total number of virtual named pipes created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Ports Created");
            spi1.Description = "Total number of virtual ports created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Secure Ports Created");
            spi1.Description = "Total number of virtual secure ports created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Mailslots Created");
            spi1.Description = "Total number of virtual mailslots created by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Events Virtualized");
            spi1.Description = "Total number of events virtualized by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Sections Virtualized");
            spi1.Description = "Total number of sections virtualized by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Mutants Virtualized");
            spi1.Description = "Total number of mutants virtualized by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Atoms Virtualized");
            spi1.Description = "Total number of atoms virtualized by ElteTro";
            theCollection.Add(spi1);

            spi1 = new StatDisplayItem("Semaphores Virtualized");
            spi1.Description = "Total number of semaphores virtualized by ElteTro";
            theCollection.Add(spi1);
        }

        void UpdateProcessStatItems()
        {
            // Runs on the worker thread inside the static lock and reads Runtime.Stats afresh on
            // every tick.
            Runtime runtime = _host.Application.Runtime;

            _processStatItems[0].CurrentValue = runtime.Stats.Processes.OpenHandles;
            _processStatItems[1].CurrentValue = runtime.Stats.Processes.Running;
        }

        void UpdateFileStatItems()
        {
            Runtime runtime = _host.Application.Runtime;

            _fileStatItems[0].CurrentValue = runtime.Stats.Files.Created;
            _fileStatItems[1].CurrentValue = runtime.Stats.Files.Deleted;
            _fileStatItems[2].CurrentValue = runtime.Stats.Files.Renamed;
            _fileStatItems[3].CurrentValue = runtime.Stats.Files.PermissionsChanged;
            _fileStatItems[4].CurrentValue = runtime.Stats.Files.Blocked;
            _fileStatItems[5].CurrentValue = runtime.Stats.Files.TaggedFileCreated;
            _fileStatItems[6].CurrentValue = runtime.Stats.Files.TaggedFileOpened;
        }

        void UpdateRegistryStatItems()
        {
            Runtime runtime = _host.Application.Runtime;

            _registryStatItems[0].CurrentValue = runtime.Stats.Registry.Keys.Created;
            _registryStatItems[1].CurrentValue = runtime.Stats.Registry.Keys.Deleted;
            _registryStatItems[2].CurrentValue = runtime.Stats.Registry.Keys.Renamed;
            _registryStatItems[3].CurrentValue = runtime.Stats.Registry.Keys.Modified;

            _registryStatItems[4].CurrentValue = runtime.Stats.Registry.Values.Created;
            _registryStatItems[5].CurrentValue = runtime.Stats.Registry.Values.Deleted;
            _registryStatItems[6].CurrentValue = runtime.Stats.Registry.Values.Renamed;
            _registryStatItems[7].CurrentValue = runtime.Stats.Registry.Values.Modified;
        }

        void UpdateIPCStatItems()
        {
            Runtime runtime = _host.Application.Runtime;

            // The ten writes depend on the ten entries made in InitializeIPCStatItems, position
            // for position.
            _ipcStatItems[0].CurrentValue = runtime.Stats.IPC.Pipes;
            _ipcStatItems[1].CurrentValue = runtime.Stats.IPC.NamedPipes;
            _ipcStatItems[2].CurrentValue = runtime.Stats.IPC.Ports;
            _ipcStatItems[3].CurrentValue = runtime.Stats.IPC.SecurePorts;
            _ipcStatItems[4].CurrentValue = runtime.Stats.IPC.MailSlots;
            _ipcStatItems[5].CurrentValue = runtime.Stats.IPC.Events;
            _ipcStatItems[6].CurrentValue = runtime.Stats.IPC.Sections;
            _ipcStatItems[7].CurrentValue = runtime.Stats.IPC.Mutants;
            _ipcStatItems[8].CurrentValue = runtime.Stats.IPC.Atoms;
            _ipcStatItems[9].CurrentValue = runtime.Stats.IPC.Semaphores;

        }

        private void UpdateKeyStatItems()
        {
            Runtime runtime = _host.Application.Runtime;

            _keyStatItems[0].CurrentValue = runtime.Stats.KeyLoggers.KeysBlocked;
            _keyStatItems[1].CurrentValue = runtime.Stats.KeyLoggers.KeysAllowed;
        }

        private void chkOnTop_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void tbOpacity_EditValueChanged(object sender, EventArgs e)
        {
            // Called for every slider change; the designer limits the value to 80 through 255, so
            // the opacity stays between about 0.31 and 1.0.
            FormOpacity = tbOpacity.Value;
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            // Close runs OnClosing, which stops the worker before the form goes away.
            Close();
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblStatsInfo;
        private System.Windows.Forms.Label lblStatsTitle;
        private DevExpress.XtraEditors.SimpleButton bnReset;
        private DevExpress.XtraEditors.SimpleButton bnOK;
        private DevExpress.XtraTab.XtraTabControl xtcStats;
        private DevExpress.XtraTab.XtraTabPage xtpProcesses;
        private DevExpress.XtraTab.XtraTabPage xtpRegistry;
        private DevExpress.XtraTab.XtraTabPage xtpIPC;
        private DevExpress.XtraTab.XtraTabPage xtpFiles;
        private StatsListControl ilbProcesses;
        private StatsListControl ilbStatFiles;
        private StatsListControl ilbRegistry;
        private StatsListControl ilbIPC;
        private DevExpress.XtraEditors.TrackBarControl tbOpacity;
        private DevExpress.XtraEditors.CheckEdit chkOnTop;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraTab.XtraTabPage xtpKeyLoggers;
        private StatsListControl ilbKeyLoggers;
        private DevExpress.XtraTab.XtraTabPage xtpAll;
        private StatsListControl ilbAll;

        /// <summary>
        /// Disposes the designer's component container when disposing is true; the worker thread is
        /// stopped in OnClosing, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out six tab pages in the order Processes, Files, Registry, IPC, Key Loggers and
        /// All, with Processes selected first. bnOK is both AcceptButton and CancelButton, so Enter
        /// and Esc both close the form. The slider's range is set to 80 through 255, and the
        /// constructor replaces the title text set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatsForm));
            this.lblStatsInfo = new System.Windows.Forms.Label();
            this.lblStatsTitle = new System.Windows.Forms.Label();
            this.bnReset = new DevExpress.XtraEditors.SimpleButton();
            this.bnOK = new DevExpress.XtraEditors.SimpleButton();
            this.xtcStats = new DevExpress.XtraTab.XtraTabControl();
            this.xtpRegistry = new DevExpress.XtraTab.XtraTabPage();
            this.ilbRegistry = new StatsListControl();
            this.xtpProcesses = new DevExpress.XtraTab.XtraTabPage();
            this.ilbProcesses = new StatsListControl();
            this.xtpFiles = new DevExpress.XtraTab.XtraTabPage();
            this.ilbStatFiles = new StatsListControl();
            this.xtpIPC = new DevExpress.XtraTab.XtraTabPage();
            this.ilbIPC = new StatsListControl();
            this.xtpKeyLoggers = new DevExpress.XtraTab.XtraTabPage();
            this.ilbKeyLoggers = new StatsListControl();
            this.xtpAll = new DevExpress.XtraTab.XtraTabPage();
            this.ilbAll = new StatsListControl();
            this.tbOpacity = new DevExpress.XtraEditors.TrackBarControl();
            this.chkOnTop = new DevExpress.XtraEditors.CheckEdit();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.xtcStats)).BeginInit();
            this.xtcStats.SuspendLayout();
            this.xtpRegistry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbRegistry)).BeginInit();
            this.xtpProcesses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbProcesses)).BeginInit();
            this.xtpFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbStatFiles)).BeginInit();
            this.xtpIPC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbIPC)).BeginInit();
            this.xtpKeyLoggers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbKeyLoggers)).BeginInit();
            this.xtpAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnTop.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStatsInfo
            // 
            this.lblStatsInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatsInfo.ForeColor = System.Drawing.Color.Black;
            this.lblStatsInfo.Location = new System.Drawing.Point(9, 30);
            this.lblStatsInfo.Name = "lblStatsInfo";
            this.lblStatsInfo.Size = new System.Drawing.Size(513, 38);
            this.lblStatsInfo.TabIndex = 15;
            this.lblStatsInfo.Text = "<StatsInfo>";
            // 
            // lblStatsTitle
            // 
            this.lblStatsTitle.AutoSize = true;
            this.lblStatsTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatsTitle.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
            this.lblStatsTitle.Location = new System.Drawing.Point(8, 9);
            this.lblStatsTitle.Name = "lblStatsTitle";
            this.lblStatsTitle.Size = new System.Drawing.Size(95, 21);
            this.lblStatsTitle.TabIndex = 14;
            this.lblStatsTitle.Text = "<StatsTitle>";
            // 
            // bnReset
            // 
            this.bnReset.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.bnReset.Location = new System.Drawing.Point(12, 331);
            this.bnReset.Name = "bnReset";
            this.bnReset.Size = new System.Drawing.Size(85, 23);
            this.bnReset.TabIndex = 16;
            this.bnReset.Text = "Reset Values";
            this.bnReset.Click += new System.EventHandler(this.bnReset_Click);
            // 
            // bnOK
            // 
            this.bnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bnOK.Location = new System.Drawing.Point(437, 331);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(85, 23);
            this.bnOK.TabIndex = 17;
            this.bnOK.Text = "OK";
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // xtcStats
            // 
            this.xtcStats.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.xtcStats.Location = new System.Drawing.Point(12, 71);
            this.xtcStats.Name = "xtcStats";
            this.xtcStats.SelectedTabPage = this.xtpProcesses;
            this.xtcStats.Size = new System.Drawing.Size(510, 254);
            this.xtcStats.TabIndex = 18;
            this.xtcStats.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
                this.xtpProcesses,
                this.xtpFiles,
                this.xtpRegistry,
                this.xtpIPC,
                this.xtpKeyLoggers,
                this.xtpAll});
            this.xtcStats.Text = "Statistics";
            // 
            // xtpRegistry
            // 
            this.xtpRegistry.Controls.Add(this.ilbRegistry);
            this.xtpRegistry.Name = "xtpRegistry";
            this.xtpRegistry.Size = new System.Drawing.Size(501, 223);
            this.xtpRegistry.Text = "Registry";
            // 
            // ilbRegistry
            // 
            this.ilbRegistry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ilbRegistry.ItemHeight = 36;
            this.ilbRegistry.Location = new System.Drawing.Point(3, 3);
            this.ilbRegistry.Name = "ilbRegistry";
            this.ilbRegistry.Size = new System.Drawing.Size(495, 217);
            this.ilbRegistry.TabIndex = 0;
            // 
            // xtpProcesses
            // 
            this.xtpProcesses.Controls.Add(this.ilbProcesses);
            this.xtpProcesses.Name = "xtpProcesses";
            this.xtpProcesses.Size = new System.Drawing.Size(501, 223);
            this.xtpProcesses.Text = "Processes";
            // 
            // ilbProcesses
            // 
            this.ilbProcesses.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ilbProcesses.ItemHeight = 36;
            this.ilbProcesses.Location = new System.Drawing.Point(3, 3);
            this.ilbProcesses.Name = "ilbProcesses";
            this.ilbProcesses.Size = new System.Drawing.Size(495, 217);
            this.ilbProcesses.TabIndex = 0;
            // 
            // xtpFiles
            // 
            this.xtpFiles.Controls.Add(this.ilbStatFiles);
            this.xtpFiles.Name = "xtpFiles";
            this.xtpFiles.Size = new System.Drawing.Size(501, 223);
            this.xtpFiles.Text = "Files";
            // 
            // ilbStatFiles
            // 
            this.ilbStatFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ilbStatFiles.ItemHeight = 36;
            this.ilbStatFiles.Location = new System.Drawing.Point(3, 3);
            this.ilbStatFiles.Name = "ilbStatFiles";
            this.ilbStatFiles.Size = new System.Drawing.Size(495, 217);
            this.ilbStatFiles.TabIndex = 0;
            // 
            // xtpIPC
            // 
            this.xtpIPC.Controls.Add(this.ilbIPC);
            this.xtpIPC.Name = "xtpIPC";
            this.xtpIPC.Size = new System.Drawing.Size(501, 223);
            this.xtpIPC.Text = "IPC";
            // 
            // ilbIPC
            // 
            this.ilbIPC.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ilbIPC.ItemHeight = 36;
            this.ilbIPC.Location = new System.Drawing.Point(3, 3);
            this.ilbIPC.Name = "ilbIPC";
            this.ilbIPC.Size = new System.Drawing.Size(495, 217);
            this.ilbIPC.TabIndex = 0;
            // 
            // xtpKeyLoggers
            // 
            this.xtpKeyLoggers.Controls.Add(this.ilbKeyLoggers);
            this.xtpKeyLoggers.Name = "xtpKeyLoggers";
            this.xtpKeyLoggers.Size = new System.Drawing.Size(501, 223);
            this.xtpKeyLoggers.Text = "Key Loggers";
            // 
            // ilbKeyLoggers
            // 
            this.ilbKeyLoggers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ilbKeyLoggers.ItemHeight = 36;
            this.ilbKeyLoggers.Location = new System.Drawing.Point(3, 3);
            this.ilbKeyLoggers.Name = "ilbKeyLoggers";
            this.ilbKeyLoggers.Size = new System.Drawing.Size(495, 217);
            this.ilbKeyLoggers.TabIndex = 0;
            // 
            // xtpAll
            // 
            this.xtpAll.Controls.Add(this.ilbAll);
            this.xtpAll.Name = "xtpAll";
            this.xtpAll.Size = new System.Drawing.Size(501, 223);
            this.xtpAll.Text = "All";
            // 
            // ilbAll
            // 
            this.ilbAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ilbAll.ItemHeight = 36;
            this.ilbAll.Location = new System.Drawing.Point(3, 3);
            this.ilbAll.Name = "ilbAll";
            this.ilbAll.Size = new System.Drawing.Size(495, 217);
            this.ilbAll.TabIndex = 0;
            // 
            // tbOpacity
            // 
            this.tbOpacity.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.tbOpacity.EditValue = 80;
            this.tbOpacity.Location = new System.Drawing.Point(282, 331);
            this.tbOpacity.Name = "tbOpacity";
            this.tbOpacity.Properties.Maximum = 255;
            this.tbOpacity.Properties.Minimum = 80;
            this.tbOpacity.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbOpacity.Size = new System.Drawing.Size(149, 45);
            this.tbOpacity.TabIndex = 19;
            this.tbOpacity.Value = 80;
            this.tbOpacity.EditValueChanged += new System.EventHandler(this.tbOpacity_EditValueChanged);
            // 
            // chkOnTop
            // 
            this.chkOnTop.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.chkOnTop.Location = new System.Drawing.Point(165, 335);
            this.chkOnTop.Name = "chkOnTop";
            this.chkOnTop.Properties.Caption = "On Top";
            this.chkOnTop.Size = new System.Drawing.Size(61, 18);
            this.chkOnTop.TabIndex = 20;
            this.chkOnTop.CheckedChanged += new System.EventHandler(this.chkOnTop_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(232, 337);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Opacity";
            // 
            // StatsForm
            // 
            this.AcceptButton = this.bnOK;
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.CancelButton = this.bnOK;
            this.ClientSize = new System.Drawing.Size(534, 366);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkOnTop);
            this.Controls.Add(this.tbOpacity);
            this.Controls.Add(this.xtcStats);
            this.Controls.Add(this.bnOK);
            this.Controls.Add(this.bnReset);
            this.Controls.Add(this.lblStatsInfo);
            this.Controls.Add(this.lblStatsTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(550, 400);
            this.Name = "StatsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ElteTro Statistics";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.StatsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtcStats)).EndInit();
            this.xtcStats.ResumeLayout(false);
            this.xtpRegistry.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbRegistry)).EndInit();
            this.xtpProcesses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbProcesses)).EndInit();
            this.xtpFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbStatFiles)).EndInit();
            this.xtpIPC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbIPC)).EndInit();
            this.xtpKeyLoggers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbKeyLoggers)).EndInit();
            this.xtpAll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnTop.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
