/*
 * Shows the protected applications in an owner-drawn list and keeps that list current. A
 * background thread started on Load runs once a second. If a host was present when the loop began,
 * it asks the host to download the "Runtime" branch. It then posts a list update to the UI thread.
 * That update compares the host's running processes with the bound collection by PID, adds new
 * entries, removes ended ones and raises SelectionChanged. Download, update and item drawing all
 * hold one static lock, and Host should be set before Load because the loop reads it only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using ValroTro.Aom;
using ValroTro.Aom.BranchManagement;

using DevExpress.XtraEditors;
using DevExpress.Utils;

using ElteTro.Frontend.Common;

namespace ElteTro.Frontend.Views
{
    public partial class HomeViewControl : UserControl, IConsoleViewControl
    {
        #region Member variables

        /// <summary>
        /// Fallback picture drawn when the icon cache returns no icon for an entry's file.
        /// </summary>
        static Image _dummyAppImage = ResourceHelper.GetManifestImage("ElteTro.Frontend.res.app.png");
        /// <summary>
        /// Static, so every instance shares it; the download, the collection update and item
        /// drawing all take it, so none of them runs while another is using the runtime data.
        /// </summary>
        static object _accessLock = new object();
        delegate void DownloadRuntimeInfoBranchDelegate();
        delegate void UpdateProcessesListDelegate();

        IConsoleHost _host;
        /// <summary>
        /// Bound as the list's data source; entries are added and removed only in
        /// UpdateBoundCollection.
        /// </summary>
        DisplayProcessCollection _liveProcessCollection;
        Thread _updaterThread;

        static Font _detailFont = new Font("Trebuchet MS", 8);

        #endregion

        #region Constructor

        public HomeViewControl()
        {
            InitializeComponent();
            _host = null;
            _liveProcessCollection = new DisplayProcessCollection();
            // Created here but started only in the Load handler; as a background thread it does
            // not keep the process alive at exit.
            _updaterThread = new Thread(ProcessUpdater);
            _updaterThread.IsBackground = true;
        }

        #endregion

        #region Event handlers

        void HomeViewControl_Load(object sender, EventArgs e)
        {
            // DisplayMember makes GetItemText return ProcessName, which DrawItem paints as the
            // bold line.
            ilbProcesses.DataSource = _liveProcessCollection;
            ilbProcesses.DisplayMember = "ProcessName";
            ilbProcesses.SelectedIndexChanged += new EventHandler(ilbProcesses_SelectedIndexChanged);
            _updaterThread.Start();
            // The explicit call gives subscribers an initial notification when the view loads.
            ilbProcesses.SelectedIndex = 0;
            ilbProcesses_SelectedIndexChanged(ilbProcesses, EventArgs.Empty);
        }

        void ilbProcesses_SelectedIndexChanged(object sender, EventArgs e)
        {
            FireSelectionChanged();
        }

        #endregion

        #region Private methods

        void FireSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, new EventArgs());
        }

        /// <summary>
        /// lHost is copied once when the loop starts, so setting Host later never turns on
        /// downloads here. The loop ends only through Thread.Abort from Detach, and the ThreadState
        /// check returns early once an abort is pending.
        /// </summary>
        void ProcessUpdater(Object arg)
        {
            Boolean RequestedTermination = false;
            IConsoleHost lHost = _host;

            while (!RequestedTermination)
            {
                if ((System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
                    return;

                // Both calls post their work to the UI thread and return at once, so each pass
                // queues the download ahead of the list update. The one-second sleep spaces the
                // passes and does not time the work.
                if (lHost != null)
                    DownloadRuntimeInfoBranch();

                UpdateProcessList();
                System.Threading.Thread.Sleep(1000);
            }
        }

        void UpdateProcessList()
        {
            // Called from the worker thread and from the icon cache event; it reposts itself so
            // the bound collection and the list are touched only on the UI thread.
            if (ilbProcesses.InvokeRequired)
            {
                ilbProcesses.BeginInvoke(new UpdateProcessesListDelegate(UpdateProcessList));
                return;
            }
            UpdateBoundCollection();

            ilbProcesses.Refresh();
            ilbProcesses.Invalidate();

            // Raised after every refresh, so subscribers are notified each second whether or not
            // the selection changed.
            FireSelectionChanged();
        }

        void UpdateBoundCollection()
        {
            DisplayProcessCollection dataToDelete = new DisplayProcessCollection();

            lock (_accessLock)
            {

                try
                {
                    // Host is read here with no null check, so it must be set by now.
                    Runtime runtime = Host.Application.Runtime;
                    RunningProcessCollection runningProcs = runtime.RunningProcesses;

                    Boolean Exists = false;

                    foreach (RunningProcess process in runningProcs)
                    {
                        Exists = false;

                        // Linear scan by PID; with n running processes and m listed entries, each
                        // pass makes n times m comparisons.
                        foreach (DisplayProcess proc in _liveProcessCollection)
                        {
                            if (proc.PID == process.PID)
                                Exists = true;
                        }

                        if (!Exists)
                        {
                         DisplayProcess item = new DisplayProcess((int)process.PID);
                    // Text for the bold line; for example, image file "notepad.exe" with PID 1234
                    // gives "notepad.exe (1234)".
                    item.ProcessName = process.ImageFilename + " (" + process.PID.ToString() + ")";

                    try
                    {
                        // Reads the full executable path and its file description from the local
                        // process; a missing or inaccessible process throws, and the exception is
                        // ignored.
                        Process p = Process.GetProcessById(item.PID);
                        item.ImageFile = p.MainModule.FileName;

                        if ((item.ImageFile != null) && (item.ImageFile != string.Empty))
                        {
                            FileVersionInfo info = FileVersionInfo.GetVersionInfo(item.ImageFile);
                            if (info.FileDescription == null || info.FileDescription == string.Empty)
                            {
                                item.Description = string.Empty;
                            }
                            else
                            {
                                item.Description = info.FileDescription;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                            // Don't want to fail the callback routine here, so eat any silly exceptions from GetProcessById
                    }
                    finally
                    {
                        // Placed in finally, so the entry is listed even when the lookups above
                        // fail, only without a path or description.
                        _liveProcessCollection.Add(item);
                    }

                        }
                    }

                    // Removals are collected first and applied after the loop, because removing
                    // from a collection while enumerating it breaks the enumeration.
                    dataToDelete.Clear();

                    foreach (DisplayProcess displayProcess in _liveProcessCollection)
                    {
                        // Stays true only when no running process has this entry's PID, and in
                        // that case the entry is queued for removal.
                        Boolean ended = true;

                        foreach (RunningProcess runningProcess in runtime.RunningProcesses)
                        {
                            if (runningProcess.PID == (uint)displayProcess.PID)
                                ended = false;
                        }
                        if (ended)
                        {
                            dataToDelete.Add(displayProcess);
                        }
                    }

                    foreach (DisplayProcess displayProcess in dataToDelete)
                    {
                        _liveProcessCollection.Remove(displayProcess);
                    }
                }
                catch (ArgumentException e)
                {
                    // An ArgumentException from any step ends the pass; entries already added
                    // stay, and the next pass runs the comparison again.
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Like UpdateProcessList, it reposts itself to the UI thread.
        /// </summary>
        void DownloadRuntimeInfoBranch()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new DownloadRuntimeInfoBranchDelegate(DownloadRuntimeInfoBranch));
                return;
            }

            // Held during the download so the runtime data does not change under an update or a
            // draw in progress.
            lock (_accessLock)
            {
                Host.Application.Download("Runtime");
            }
        }


        #endregion

        #region IConsoleViewControl Members

        public IConsoleHost Host
        {
            get { return _host; }
            // The value must be non-null because the setter dereferences it at once; each
            // assignment adds one more IconLoaded subscription.
            set
            {
                _host = value;

                Host.IconCache.IconLoaded += new EventHandler<IconLoadedEventArgs>(IconCache_IconLoaded);
            }
        }

        public object SelectedItem
        {
            get { return ilbProcesses.SelectedItem; }
        }

        /// <summary>
        /// With exactly one item in the list, it yields SelectedItem; otherwise, on first
        /// enumeration it gathers the items at the selected indices into a list and then yields
        /// them.
        /// </summary>
        public IEnumerable<Object> SelectedItems()
        {
            if (ilbProcesses.ItemCount == 1)
            {
                yield return ilbProcesses.SelectedItem;
            }
            else
            {
                ArrayList items = new ArrayList();
                foreach (int idx in ilbProcesses.SelectedIndices)
                {
                    items.Add(ilbProcesses.GetItem(idx));
                }

                for (int i = 0; i < items.Count; i++)
                {
                    yield return items[i];
                }
            }
        }

        public event EventHandler<EventArgs> SelectionChanged;


        #endregion

        private void ilbProcesses_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            lock (_accessLock)
            {
                // Drawing holds the shared lock so the entry cannot be removed mid-paint; a null
                // item is marked handled and nothing is drawn.
                DisplayProcess p = (DisplayProcess)ilbProcesses.GetItem(e.Index);
                if (p == null)
                {
                    e.Handled = true;
                    return;
                }

                int IconWidth = 40;

                string item = ilbProcesses.GetItemText(e.Index);

                if (p.Terminating)
                    item += " (closing...)";

                Rectangle textRect1 = new Rectangle(e.Bounds.Left + IconWidth, e.Bounds.Top + 2, e.Bounds.Width - 120, e.Bounds.Height / 2);
                Rectangle textRect2 = new Rectangle(e.Bounds.Left + IconWidth, e.Bounds.Top + e.Bounds.Height / 2 - 2, e.Bounds.Width - 120, e.Bounds.Height / 2);
                Rectangle textRect = new Rectangle(e.Bounds.Left, e.Bounds.Top + 1, e.Bounds.Width, e.Bounds.Height - 2);

                ListItemPainter ItemPainter = new ListItemPainter();
                ItemPainter.PaintBackground(new ItemPaintInfo(e.State, e.Graphics, e.Bounds));

                int ix = e.Bounds.X + 2;
                int iy = e.Bounds.Y + 2;

                Icon icn = null;
                // An empty ImageFile skips the cache, and the dummy image is drawn instead.
                if (p.ImageFile != string.Empty)
                    icn = Host.IconCache.GetIcon(p.ImageFile);

                if (icn != null)
                {
                    // The bitmap made from the icon is disposed right after drawing.
                    using (Bitmap icnbmp = icn.ToBitmap())
                    {
                        e.Graphics.DrawImage(icnbmp, ix, iy);
                    }
                }
                else
                {
                    e.Graphics.DrawImage(_dummyAppImage, ix, iy);
                }
                using (Font boldFont = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Bold))
                {
                    e.Cache.DrawString(item, boldFont,
                        Brushes.Black, textRect1, e.Appearance.GetStringFormat());
                }

                e.Cache.DrawString(p.Description, _detailFont, Brushes.Black, textRect2, e.Appearance.GetStringFormat());

                e.Handled = true;
            }
        }

        /// <summary>
        /// A newly loaded icon triggers an update pass on the UI thread, so the redraw can replace
        /// the dummy image with the real icon.
        /// </summary>
        void IconCache_IconLoaded(object sender, IconLoadedEventArgs e)
        {
            UpdateProcessList();
        }

        #region IConsoleViewControl Members


        /// <summary>
        /// Unsubscribing with a new delegate works because delegates compare by target and method.
        /// Join blocks until the aborted worker loop has ended.
        /// </summary>
        public void Detach()
        {
            if (Host != null && Host.IconCache != null)
            {
                Host.IconCache.IconLoaded -= new EventHandler<IconLoadedEventArgs>(IconCache_IconLoaded);
            }
            _updaterThread.Abort();
            _updaterThread.Join();
        }

        #endregion
    }
}
