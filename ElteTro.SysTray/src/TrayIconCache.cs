/*
 * Loads icons from files on a background worker and caches them by path. A caller gets the icon at
 * once when it is cached, and otherwise gets null and waits for the IconLoaded event. A miss
 * starts the worker, or queues the path when the worker is busy. A low-priority thread polls every
 * 100 ms and feeds queued paths back into GetIcon once the worker is idle. Both threads touch the
 * dictionary and the queue, so each is guarded by a lock on itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Threading;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ElteTro.SysTray
{
    /// <summary>
    /// Chooses which output array ExtractIconEx fills; the numeric values themselves are never
    /// passed to Windows.
    /// </summary>
    public enum IconSize : uint // Enumeration of small/large icon sizes
    {
        Large = 0,
        Small = 1
    }
    // Use this class to get and cache icons.
    // Define an event HAndler to specify what to do with the icons once they
    // are loaded
    public class TrayIconCache
    {
        /// <summary>
        /// Path-keyed cache filled by the completion handler and read by GetIcon, both under a lock
        /// on this object.
        /// </summary>
        private IconDictionary _icons;
        private BackgroundWorker _backgroundLoader;
        /// <summary>
        /// Queue of paths missed while the worker was busy; GetIcon never adds a path twice, and
        /// PopIconPath takes from the front.
        /// </summary>
        private PendingIconRequests _pendingRequests;
        private System.Threading.Thread _pendingRequestThread;

        public event EventHandler<IconLoadedEventArgs> IconLoaded;

        // Win32 API for extracting icons from EXEs/DLLs/ICOs
        [DllImport("Shell32", CharSet = CharSet.Auto)]
        internal static extern int ExtractIconEx(
              [MarshalAs(UnmanagedType.LPTStr)]
                    string lpszFile, //Must be null, or filename containing icon to extract
              int nIconIndex, //Index of icon. -1 means count icons. Zero or positive (0,1,2 ...) mean geet icon and return count
              IntPtr[] phIconLarge, //Potentially null pointer to icon array. contains large icons
              IntPtr[] phIconSmall, //pointer to small icons
              int nIcons   //How many icons to extract
             );

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr handle);
        
        // Constructor.
        public TrayIconCache()
        {
            _icons = new IconDictionary();
			_pendingRequests = new PendingIconRequests();
            _pendingRequestThread = new Thread(PendingRequestDispatcher);
            _pendingRequestThread.Priority = ThreadPriority.Lowest;
            InitializeBackgroundWorker();
            // Started only after InitializeBackgroundWorker, since the dispatcher calls
            // LoaderBusy, which needs _backgroundLoader set.
            _pendingRequestThread.Start(this);
        }

        // method to stop the background thread
        // call this from the parent forms 'close' method
        public void CleanUp()
        {
            // After this, queued paths are loaded only if GetIcon is called for them again while
            // the worker is idle.
            _pendingRequestThread.Abort();
        }

        // Attach a background worker to the task
        private void InitializeBackgroundWorker()
        {
            _backgroundLoader = new BackgroundWorker();
            _backgroundLoader.DoWork += new DoWorkEventHandler(_backgroundLoader_DoWork);
            _backgroundLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundLoader_RunWorkerCompleted);
        }

        public static void PendingRequestDispatcher(object data)
        {
            TrayIconCache parent = data as TrayIconCache;
            while(true)
            {
                Thread.Sleep(100);

                if (Thread.CurrentThread.ThreadState == ThreadState.AbortRequested)
                    break;
                
                // Waiting for an idle worker means the popped path starts a load in GetIcon rather
                // than being queued again.
                if (!parent.LoaderBusy()) // no point checking if not idle. 
                {
                    string iconPath = parent.PopIconPath(); // remove a path from the list
                    
                    // An empty string means the queue was empty; a path that is already cached
                    // just returns its icon from GetIcon and starts no load.
                    if (iconPath != string.Empty)
                    {  
                          // dispatch the icon asynchronously
                          parent.GetIcon(iconPath);
                    }
                }
            }
        }


        public string PopIconPath()
        {
            string retPath = string.Empty;
            lock (_pendingRequests)
            {
                if (_pendingRequests.Count > 0)
                {
                    retPath = _pendingRequests[0];
                    _pendingRequests.RemoveAt(0);
                }
            }
            return retPath;
        }

        public bool LoaderBusy()
        {
            return _backgroundLoader.IsBusy;
        }

        /// <summary>
        /// process icon once it has been loaded. Cache it.
        /// </summary>
        private void _backgroundLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null icon from IconFromFile is still cached, so a file without a usable icon
            // returns null on every later GetIcon and is never loaded again.
            IconLoadedEventArgs resArgs = e.Result as IconLoadedEventArgs;
            if (resArgs != null)
            {
                lock (_icons)
                {
                    try
                    {
                        // Add throws ArgumentException when the path is already present; the first
                        // icon is kept and the event still fires.
                        _icons.Add(resArgs.Path, resArgs.Icon);
                    }
                    catch (ArgumentException )
                    {
                        // just an attempt to add a duplicate item
                    }
                }
                FireIconLoadedEvent(resArgs);
            }
        }

        private void FireIconLoadedEvent(IconLoadedEventArgs resArgs)
        {
            // Copying the delegate first avoids calling null if the last handler unsubscribes
            // right after the check.
            EventHandler<IconLoadedEventArgs> handler = IconLoaded;
            if (handler != null)
            {
                handler(this, resArgs);
            }
        }

        /// <summary>
        /// Attempt to load an icon from an exe/dll/ico etc.
        /// </summary>
        private void _backgroundLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = (string)(e.Argument);
            // Always extracts the first large icon of the file.
            System.Drawing.Icon icon = IconFromFile(path, IconSize.Large, 0);
            IconLoadedEventArgs args = new IconLoadedEventArgs(path, icon);
            e.Result = args;
        }

        /// <summary>
        /// Returns the cached icon for the specified file. If it is not cached yet, a background
        /// load is started (or queued) and null is returned; the IconLoaded event fires once loaded.
        /// </summary>
        /// <param name="imageFile">An absolute path to a file that contains an icon.</param>
        /// <returns>The cached System.Drawing.Icon, or null if it is not loaded yet.</returns>
        public Icon GetIcon(string imageFile)
        {
            Icon retIcon = null;
            try
            {
                lock (_icons)
                {
                    // The indexer throws KeyNotFoundException on a miss, which drives the load
                    // below; a cached null counts as a hit.
                    retIcon = _icons[imageFile];
                }
            }
            catch (KeyNotFoundException )
            {
                // Example: GetIcon(a) starts the worker and returns null; two GetIcon(b) calls
                // while it runs queue b once; the dispatcher later pops b and calls GetIcon(b) to
                // load it. The lock keeps the caller and the dispatcher from both starting the
                // idle worker.
                lock (_pendingRequests)
                {
                    if (_backgroundLoader.IsBusy)
                    {
                        if (!_pendingRequests.Contains(imageFile))
                        {
                            _pendingRequests.Add(imageFile);
                        }
                    }
                    else
                        _backgroundLoader.RunWorkerAsync(imageFile);
                }
            }
            return retIcon;
        }

        private static Icon IconFromFile(string filename, IconSize Size, int index)
        {
            // Index -1 asks ExtractIconEx only for the icon count; a negative count or an index
            // past the end returns null before any handle is made.
            int NumIcons;
            try
            {
                NumIcons = ExtractIconEx(filename, -1, null, null, 0);
            }
            catch (DllNotFoundException)
            {
                // No shell32 (Mono): the file's associated icon stands in for its first icon.
                return System.IO.File.Exists(filename) ? Icon.ExtractAssociatedIcon(filename) : null;
            }
            if (NumIcons < 0 || index >= NumIcons)
                return null;
            Icon icon;
            IntPtr[] ptrs = new IntPtr[1];
            if (Size == IconSize.Small)
                ExtractIconEx(filename, index, null, ptrs, 1);
            else
                ExtractIconEx(filename, index, ptrs, null, 1);
            icon = Icon.FromHandle(ptrs[0]);
            if (icon != null)
                return GetManagedIcon(ref icon);
            return null;
        }

        /// <summary>
        /// Get a clone of an unmanaged icon as a managed icon, and destroyt the unmanaged copy.
        /// </summary>
        /// <param name="unmanagedIcon">icon to convert</param>
        /// <returns>the managed copy of the icon</returns>
        public static Icon GetManagedIcon(ref Icon unmanagedIcon)
        {
            Icon managedIcon = (Icon)unmanagedIcon.Clone();
            // Icon.FromHandle does not take ownership of the handle, so it is destroyed here
            // explicitly once the clone exists.
            DestroyIcon(unmanagedIcon.Handle);
            return managedIcon;
        }

    }

    // Icon Dictionary. Indexed by path
    public class IconDictionary : System.Collections.Generic.Dictionary<string, System.Drawing.Icon>
    {

    }

    // List of pending icon requests
    public class PendingIconRequests : Collection<string>
    {
    }

    // Event objects and handlers class to represent the icon loaded and icon Path
    // This is a live link to the object being created and is not serializable.
    public class IconLoadedEventArgs : EventArgs
    {
        private string _path;
        private Icon _icon;

        /// <summary>
        /// Path is the key the icon was requested and cached under; Icon is null when the file had
        /// no icon at that index.
        /// </summary>
        public IconLoadedEventArgs(string iconPath, Icon icon)
        {
            _path = iconPath;
            _icon = icon;
        }

        public string Path
        {
            get { return _path; }
        }

        public Icon Icon
        {
            get { return _icon; }
        }
    }
}
