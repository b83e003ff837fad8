/*
 * Builds a product configuration by checking which catalogue folders and executables exist on this
 * machine. The constructor loads the catalogue XML and turns every application file into a search
 * root and a file-name lookup entry. Start hands these, with a fresh Configuration, to a
 * BackgroundWorker as one DiscoveryInformation object. The worker matches folders first, then
 * walks each root recursively for .exe files, then writes application settings, an install-path
 * private folder and copied virtual services. Worker events are forwarded as OnProgress and
 * OnCompleted, while State tracks the run.
 */
using System.ComponentModel;
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Xml;

using Microsoft.Win32;

using ElteTro.Utility;

using ValroTro.Aom;

namespace ElteTro.ConfigGenerator
{
    /// <summary>
    /// ConfigurationGenerator is the main class of the configuration generator library
    /// library. This is the only class that consumers of the library
    /// should need to explicitly reference. The Generator class provides
    /// all that is necessary to acquire quickly the generation of a
    /// ElteTro configuration based off of historic catalogue data for
    /// applications.
    /// </summary>
    public class Generator
    {
        /// <summary>
        /// Private members, do not expose to outside world
        /// </summary>

        // The background worker object, used for threading the search process
        private BackgroundWorker _backgroundWorker;

        // The Configuration will be built up within this object
        private Configuration _theConfiguration;

        // Collects information about the available applications from the
        // historical catalogue of applications
        private Discovery _theDiscoveryData;

        // The current state of the generator
        private GeneratorState _state;

        // The top level directories to start searching from.
        private StringCollection _rootLocations;

        // Used to match file names to applications
        private FileAppAssociations _fileAppAssociations;

        // Passed to the background thread, convenient to bundle all info together
        private DiscoveryInformation _discoveryInfo;

        // This data structure reflects the current structures of the folders on the endpoint
        private SpecialFolderHelper _specialFolderHelper;

        // The path to the application catalogue, used for the generation process
        private string _catalogueFilePath = string.Empty;

        /// <summary>
        /// Constructor, takes in path to historical application catalogue.  Acts as a
        /// simple warpper to initialise the object to a known state.
        /// </summary>
        /// <param name="catalogueFilePath">The path to the application catalogue.</param>
        public Generator(string catalogueFilePath)
        {
            // Used only by the load below; the path is not read again after construction.
            _catalogueFilePath = catalogueFilePath;

            // All remaining preparation work is done here
            _state = GeneratorState.Idle;
            // Filled once by PreProcessDiscoveryData and reused by every later run; both
            // collections reach the worker through DiscoveryInformation.
            _rootLocations = new StringCollection();
            _fileAppAssociations = new FileAppAssociations();

            // specialFolderHelper is required in order to determine the mappings from 
            // a normalised path to an EPR path.
            _specialFolderHelper = new SpecialFolderHelper();

            // Manufacture fresh data structures, one for the output configuration, 
            // the other for the discoverable data
            _theConfiguration = Configuration.ManufactureInstance();
            // The catalogue is parsed into this instance below and stays the same across runs,
            // while the configuration is replaced on each Start. Loading must come before
            // PreProcessDiscoveryData, because the pre-processing reads the parsed applications.
            _theDiscoveryData = Discovery.ManufactureInstance();

            // InitializeBackgroundWorker will set up the background worker object and
            // assign necessary event handlers
            InitializeBackgroundWorker();

            // Load the data from file
            LoadDiscoveryDataFromFile(_catalogueFilePath);

            // Some pre-processing steps to make the searching the file system
            // for executables more efficient.
            PreProcessDiscoveryData();
        }

        // Public ConfigurationProgress event, called by our Background worker
        // object.
        public event EventHandler<GeneratorProgressEventArgs> OnProgress;

        // Publc events are of the standard delegate type
        public event EventHandler<EventArgs> OnStarted;
        /// <summary>
        /// Raised after the worker finishes, whether it ran to the end, was cancelled or threw;
        /// State is already updated when handlers run.
        /// </summary>
        public event EventHandler<EventArgs> OnCompleted;

        // Public readonly accessors for the current state of the generator
        public GeneratorState State
        {
            // Written by Start, by Stop and by the completion handler, never by the DoWork code on
            // the worker thread.
            get { return _state; }
        }

        /// <summary>
        /// Initates the background worker and thus starts the configuration generator 
        /// engine.
        /// </summary>
        public void Start()
        {
            // Does nothing unless the generator is Idle, Completed, Cancelled or Failed, so calling
            // Start while a run is active or cancelling is ignored rather than raising an error.
            InternalStart();
        }

        /// <summary>
        /// Requests that the running configuration generator be stopped.
        /// </summary>
        public void Stop()
        {
            // Only a running scan can be cancelled. The request is cooperative: the worker stops
            // at its next CancellationPending check, and the completion handler then sets
            // Cancelled, Completed or Failed.
            if (State == GeneratorState.Running)
            {
                _backgroundWorker.CancelAsync();
                // If the request arrives after the search loops, the worker never checks it again
                // and sets no cancel flag, so the run ends as Completed.
                _state = GeneratorState.Cancelling;
            }
        }

        /// <summary>
        /// Readonly, returns the XML data for the imported configuration recordset
        /// </summary>
        public string ConfigurationXml
        {
            // Reflects the configuration of the latest Start; reading it while Running gives a
            // partly built document, and before the first Start it is the empty instance made by
            // the constructor.
            get { return _theConfiguration.Xml; }
        }

        /// <summary>
        /// Initiates the background worker and thus starts the configuration generator engine.
        /// </summary>
        private void InternalStart()
        {
            // Handle process if the process is considered idle, or the last operation was
            // complete
            if (State == GeneratorState.Idle || State == GeneratorState.Completed
                || State == GeneratorState.Cancelled || State == GeneratorState.Failed)
            {
                // A fresh configuration per run keeps earlier results out, while the discovery
                // data, roots and associations are the same objects for every run.
                _theConfiguration = Configuration.ManufactureInstance();

                // Clear the results of any earlier run so every file is searched for again
                foreach (Association asso in _fileAppAssociations.Values)
                {
                    asso.isFound = false;
                    asso.FullyQualifiedPath = null;
                }

                // The DiscoveryInformation class is essentially a wrapper structure used to
                // aggregate together all configuration settings, information, progress
                // settings etc. thus allows for a single object to be passed when calling
                // RunWorkerAsync().
                _discoveryInfo = new DiscoveryInformation(_theDiscoveryData, _theConfiguration,
                    _rootLocations, _fileAppAssociations);

                // Pass a reference to the BackgroundWorker to our structure, so that
                // the background thread can report progress.
                _discoveryInfo.Worker = _backgroundWorker;

                // Pass a reference to our SpecialFolderHelper object
                _discoveryInfo.SpecialFolderHelper = _specialFolderHelper;

                // Used for reporting progress
                _discoveryInfo.TotalAppCount = _theDiscoveryData.DiscoverableApplications.Count;
                // The totals are snapshots taken here, and the current counters start at zero
                // because DiscoveryInformation is new for each run. State becomes Running just
                // before RunWorkerAsync is called.
                _discoveryInfo.TotalFolderCount = _theDiscoveryData.DiscoverableFolders.Count;

                // Update state to reflect running process
                _state = GeneratorState.Running;

                // Start processing
                _backgroundWorker.RunWorkerAsync(_discoveryInfo);
            }
        }

        /// <summary>
        /// Encapsulates the loading of the catalogue data.
        /// </summary>
        /// <param name="fileName">The fully qualified path to the catalogue.</param>
        private void LoadDiscoveryDataFromFile(string fileName)
        {
            // A missing catalogue is skipped without error, which leaves the discovery data empty,
            // so runs find nothing and both totals are zero.
            if (File.Exists(fileName))
            {
                using (XmlTextReader reader = new XmlTextReader(fileName))
                {
                    // The reader is disposed when parsing ends, which closes the catalogue file.
                    _theDiscoveryData.ParseXml(reader);
                }
            }
        }

        /// <summary>
        /// Builds up reverse lookups allowing for faster searching of applications, using
        /// the historical configuration.
        /// Furthermore, it allows for a larger amount of the pre-processing to be done 
        /// prior to the searching.
        /// </summary>
        private void PreProcessDiscoveryData()
        {
            // Loop through the items in the discovery data structure
            foreach (DiscoverableApplication app in _theDiscoveryData.DiscoverableApplications.ArrayView)
            {
                // File names will be extracted from this data structure
                foreach (DiscoverableFile file in app.Files.ArrayView)
                {
                    // Take out the environment variables; case is kept, as paths may be case-sensitive
                    string rootLocation
                        = Environment.ExpandEnvironmentVariables(file.LocationHint);

                    // Nothing special about this step, just add key only if the object doesn't already exist
                    if (!_rootLocations.Contains(rootLocation))
                    {
                        // Roots are stored expanded, so hints that differ only in variable form,
                        // such as %ProgramFiles% and its expanded path, collapse into one root.
                        // Nested roots can both appear, and their overlap
                        // is then searched twice; the isFound flag stops a file being counted
                        // twice.
                        _rootLocations.Add(rootLocation);
                    }

                    // Now add an entry to the dictionary lookup table, again only if
                    // it doesn't already exist
                    string fileName
                        = file.Path.ToLower();

                    // Keys are the catalogue's file paths in lower case, and SearchLocation looks
                    // them up by the bare file name of each .exe it finds, so only entries holding
                    // a plain name such as foo.exe can match. When two applications list the same
                    // file, the first one read keeps the key.
                    if (!_fileAppAssociations.ContainsKey(fileName))
                    {
                        Association asso = new Association();
                        asso.Application = app;
                        // isFound starts false and is set by SearchLocation the first time the
                        // file is met; FullyQualifiedPath stays null until then.
                        asso.isFound = false;

                        _fileAppAssociations.Add(fileName, asso);
                    }
                }
            }
        }

        /// <summary>
        /// Used to initiate the backround worker, encapsulated herein. If any new events
        /// are added, then corresponding addition of event handlers is required for the 
        /// background worker object.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            // Handlers are wired before any run. DoWork runs on a pool thread, while
            // ProgressChanged and RunWorkerCompleted are posted to the synchronization context of
            // the thread that called RunWorkerAsync, when such a context exists.
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.RunWorkerCompleted
                += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            _backgroundWorker.ProgressChanged
                += new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);
            _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
            // Both flags are required, because without them ReportProgress and CancelAsync throw
            // InvalidOperationException.
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// SearchLocation recursive function to find applications based off of the file names
        /// supplied.
        /// </summary>
        /// <param name="rootLocation">The root node, to start searching downwards from, initial value
        /// will likely be set to desktop.</param>
        /// <param name="discoveryInfo">The discovery information used in the search function.  It
        /// is also used later to carry away collected information used for the application settings
        /// building.</param>
        private void SearchLocation(string rootLocation, DiscoveryInformation discoveryInfo)
        {
            // Walks depth-first, handling this directory's files before each of its
            // subdirectories. Cancellation is checked on entry, before each file and before each
            // subdirectory, so a stop request ends the walk quickly.
            if (discoveryInfo.Worker.CancellationPending)
            {
                return; // On cancellation, return
            }

            // Locations that are not present on this endpoint have nothing to search
            if (!Directory.Exists(rootLocation))
            {
                return;
            }

            // A denied file listing skips only this directory's files; its subdirectories are
            // still tried in the second block.
            try
            {
                // At this juncture, we now have more discoverable directories, so search through 
                // them in order to discover our existing files
                foreach (string discoveredFile in Directory.GetFiles(rootLocation, "*.exe"))
                {
                    if (discoveryInfo.Worker.CancellationPending)
                    {
                        return; // On cancellation, return
                    }

                    // Build up strings used to deal with the file objects discovered
                    string currentFile = Path.GetFileName(discoveredFile).ToLower();

                    // We are only interested in files that reside in the dictionary container
                    // and that we haven't found yet
                    // Thus, we don't need to worry about other program interaction
                    if (discoveryInfo.Associations.ContainsKey(currentFile))
                    {
                        // When we get to here, we have file in our container.  Need to make sure
                        // we haven't already discovered this particular file.
                        Association asso = discoveryInfo.Associations[currentFile];

                        // For example, C:\Tools\Foo.EXE yields the key foo.exe. If that key exists
                        // and is not yet found, it is marked found with the full path and the
                        // application counter rises by one.
                        if (!asso.isFound)
                        {
                            asso.isFound = true;
                            asso.FullyQualifiedPath = discoveredFile;
                            // CurrentAppCount counts matched files and is compared against the
                            // number of catalogue file entries.
                            discoveryInfo.CurrentAppCount++;

                            // Send notification event
                            GeneratorProgressEventArgs e
                                = new GeneratorProgressEventArgs("Found "
                                + asso.Application.DisplayName, string.Empty,
                                discoveryInfo.TotalAppCount, discoveryInfo.CurrentAppCount,
                                discoveryInfo.TotalFolderCount, discoveryInfo.CurrentFolderCount);

                            // The percentage is always 0, so the counts travel in the event object
                            // instead.
                            discoveryInfo.Worker.ReportProgress(0, e);

                            // If we have found all of the applications, then exit off search
                            if (discoveryInfo.CurrentAppCount == discoveryInfo.Associations.Count)
                            {
                                // Returns only from this directory's call, which skips its
                                // remaining files and subdirectories; the enclosing calls and
                                // DoWork's loop over roots carry on.
                                return;
                            }
                        }
                    }
                    
                }
            }
            catch (UnauthorizedAccessException)
            {
                // No code here, just continue processing
            }

            // A denied directory listing drops the rest of this subtree. A denial inside a child
            // is caught by that child's own call, so its siblings are still searched.
            try
            {
                // Now descend into subfolders of the current discoverable root directory, again 
                // discovering the current collection of discoverable directories
                foreach (string subDirectory in Directory.GetDirectories(rootLocation))
                {
                    if (discoveryInfo.Worker.CancellationPending)
                    {
                        return; // On cancellation, return
                    }

                    // Call search function recursively for each discoverable directory
                    SearchLocation(subDirectory, discoveryInfo);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // No code here, just continue processing
            }
        }     

        #region Background Worker Event handlers

        /// <summary>
        /// The logic for the DoWork event handler.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Pass out the BackgroundWorker object as we need to access the CancellationPending
            // value continuously to see if the process has been cancelled
            BackgroundWorker worker = sender as BackgroundWorker;

            // We expect an argument which is of the type 'DiscoveryInformation', so cast 
            // it accordingly, and exception if this cast fails.
            DiscoveryInformation discoveryInfo = e.Argument as DiscoveryInformation;

            // An exception thrown here ends DoWork. BackgroundWorker hands it to
            // RunWorkerCompleted as e.Error, and the completion handler below records that run as
            // Failed.
            if (discoveryInfo == null)
            {
                throw new ArgumentException("The background worker did not receive an argument of type "
                    + "'DiscoveryInformation', or the argument supplied was null.");
            }

            // Firstly, process the discoverable folders.
            foreach (DiscoverableFolder folder in discoveryInfo.Data.DiscoverableFolders)
            {
                // Process the folder
                ProcessFolder(folder, discoveryInfo);

                // Sleep - small delay to stop 'FullTrust' application issue
                System.Threading.Thread.Sleep(200);

                // Check for cancellation
                if (worker.CancellationPending)
                {
                    // Setting Cancel makes RunWorkerCompleted report Cancelled, and the completion
                    // handler turns that into the Cancelled state. Folders found so far stay in
                    // the configuration, but nothing more is added.
                    e.Cancel = true;
                    return;
                }
            }

            // Report progress - starting application discovery
            GeneratorProgressEventArgs progressEventArgs
                = new GeneratorProgressEventArgs("Looking for Applications...", string.Empty,
                discoveryInfo.TotalAppCount, discoveryInfo.CurrentAppCount,
                discoveryInfo.TotalFolderCount, discoveryInfo.CurrentFolderCount);
            // Sent after the folder phase, which takes at least 200 ms per catalogue folder
            // because of the pause above, so 50 folders take at least 10 seconds; the counts carry
            // the folder results so far.
            worker.ReportProgress(0, progressEventArgs);

            // Now look for our application files
            foreach (string rootLocation in discoveryInfo.RootLocations)
            {
                // Debug Trace
                Console.WriteLine("Looking in: " + rootLocation);

                // Recursively search through locations on disc
                SearchLocation(rootLocation, discoveryInfo);

                // Check for cancellation
                if (worker.CancellationPending)
                {
                    // A cancel request during a root's walk makes SearchLocation return early, and
                    // this check then stops before any application settings are built.
                    e.Cancel = true;
                    return;
                }
            }

            // Add in the applications
            // Loop through our results and create application settings based off of the mapping
            // we have already discovered
            foreach (Association asso in _discoveryInfo.Associations.Values)
            {
                // Reads the associations through the field rather than the parameter; both refer
                // to the object passed in InternalStart. One application setting is built per
                // found file, so an application whose catalogue lists two found executables yields
                // two entries.
                if (asso.isFound)
                {
                    // Create application settings
                    ApplicationSettings app = ApplicationSettings.ManufactureInstance();
                    // DisplayName is always overwritten below, by the file description or by the
                    // path.
                    app.Name = asso.Application.DisplayName;

                    // Create file identity object
                    FileIdentity identity = FileIdentity.ManufactureInstance();
                    identity.Path = asso.FullyQualifiedPath;

                    // Assign this to application setting
                    app.Identity.KnownFiles.Add(identity);

                    FileVersionInfo versionInfo 
                        = FileVersionInfo.GetVersionInfo(identity.Path);

                    // Add in application name to file - fall back on path in emergency
                    if (versionInfo.FileDescription == null
                        || versionInfo.FileDescription == string.Empty)
                    {
                        // For example, an executable with a null or empty FileDescription is named
                        // by its full path, such as C:\Tools\foo.exe.
                        app.Name = identity.Path;
                    }
                    else
                    {
                        app.Name = versionInfo.FileDescription;
                    }

                    // Add this application settings to the main configuration
                    _discoveryInfo.Configuration.ApplicationSettings.Add(app);
                }
            }

            // Now look for the install path
            string installPath = string.Empty;
            // This is the product's own install directory from the registry; it is empty when the
            // key or value is missing, and then the block below is skipped.
            installPath = GetInstallLocation();

            // Always create private folder entry, unless in very limited situations
            if (!string.IsNullOrEmpty(installPath))
            {
                // Test for application install existing within personal redirected storage
                // Don't create PrivateFolder entry in this situation
                bool installFolderIsRedirected = false;
                // Lowercasing both sides makes the test case-insensitive. For example, install
                // path C:\Data\App and a private folder resolving to c:\data match, so no extra
                // entry is added. The test is a substring check, so a folder path found anywhere
                // inside the install path counts, but C:\Data\Ap does not match C:\Data\App.
                string installPathCheck = installPath.ToLower();

                // Loop through our private folders
                foreach (PrivateFolder privFolder 
                    in discoveryInfo.Configuration.PrivateFolders)
                {
                    // The list holds the folders that ProcessFolder added earlier in this run,
                    // converted to local paths before comparing.
                    string privFolderPath 
                        = discoveryInfo.SpecialFolderHelper.ConvertNormalizedToPath(
                        privFolder.Path).ToLower();

                    // If it contains keep track - flag
                    char separator = Path.DirectorySeparatorChar;
                    if ((installPathCheck.TrimEnd(separator) + separator).Contains(privFolderPath.TrimEnd(separator) + separator))
                    {
                        installFolderIsRedirected = true;
                    }
                }

                // Create folder entry if not considered redirected
                if (!installFolderIsRedirected)
                {
                    // Finally, create a new PrivateFolder entry and add to configuration
                    PrivateFolder privateFolder = PrivateFolder.ManufactureInstance();
                    // The install folder gets read-write access and the registry path as stored,
                    // whereas catalogue folders keep their own access and read-only settings.
                    privateFolder.Path = installPath;
                    privateFolder.Access = PrivateFolderAccess.Full;
                    discoveryInfo.Configuration.PrivateFolders.Add(privateFolder);
                }
            }

            // Lastly, should we discover any Virtual Services as part of the search, then
            // they will need to be transposed to the xml document.  Take any services
            // from the discovery object, and insert them into the configuration
            foreach (Service service 
                in _discoveryInfo.Data.VirtualServices)
            {
                // Quite importantly, manufacture and clone references
                Service serviceCopy = (Service)service.Clone();

                // Finally add this service to the main configuration
                // object
                discoveryInfo.Configuration.VirtualServices.Add(serviceCopy);
            }
        }

        /// <summary>
        /// Processes an individual folder, encapsulated for greater readability of the code.
        /// </summary>
        private void ProcessFolder(DiscoverableFolder folder, 
            DiscoveryInformation discoveryInfo)
        {
            // Start processing underlying directories
            // Check for directory existence, using some simple string manipulation
            // Firstly, expand any known environemnt variables
            string expandedPath
                = Environment.ExpandEnvironmentVariables(folder.Path);

            // Use built in .NET classes to determine if directory exists, 
            // if so then we can manufacture a new private folder from this
            if (Directory.Exists(expandedPath))
            {
                // Manufacture a new private folder
                PrivateFolder pFolder = PrivateFolder.ManufactureInstance();
                // The configuration keeps the catalogue's own path form, not the expanded one, so
                // environment variables survive into the XML while the progress message shows the
                // resolved path.
                pFolder.Path = folder.Path;
                pFolder.Access = folder.Access;
                pFolder.ReadOnly = folder.MarkAsReadOnly;

                // The folder counter rises only for folders that exist, so it can end below
                // TotalFolderCount.
                discoveryInfo.CurrentFolderCount++;

                // Send notification event
                GeneratorProgressEventArgs e
                    = new GeneratorProgressEventArgs("Found " + expandedPath,
                        string.Empty, discoveryInfo.TotalAppCount, discoveryInfo.CurrentAppCount,
                        discoveryInfo.TotalFolderCount, discoveryInfo.CurrentFolderCount);
                discoveryInfo.Worker.ReportProgress(0, e);

                // Finally, add this private folder to the main configuration object
                discoveryInfo.Configuration.PrivateFolders.Add(pFolder);
            }
            else
            {
                // If we get here, then the expanded path was not found, so try
                // converting the normalised path using the specialfolderhelper
                string normalised
                    = discoveryInfo.SpecialFolderHelper.ConvertNormalizedToPath(folder.Path);

                // This is the fallback when plain expansion misses: the helper maps a normalised
                // path to this machine's path. The entry built is the same as in the first branch,
                // and a folder found by neither route is dropped without a message.
                if (Directory.Exists(normalised))
                {
                    // Manufacture a new private folder
                    PrivateFolder pFolder = PrivateFolder.ManufactureInstance();
                    pFolder.Path = folder.Path;
                    pFolder.Access = folder.Access;
                    pFolder.ReadOnly = folder.MarkAsReadOnly;

                    discoveryInfo.CurrentFolderCount++;

                    // Send notification event
                    GeneratorProgressEventArgs e
                        = new GeneratorProgressEventArgs("Found " + normalised,
                            string.Empty, discoveryInfo.TotalAppCount, discoveryInfo.CurrentAppCount,
                            discoveryInfo.TotalFolderCount, discoveryInfo.CurrentFolderCount);
                    discoveryInfo.Worker.ReportProgress(0, e);

                    // Finally, add this private folder to the main configuration object
                    discoveryInfo.Configuration.PrivateFolders.Add(pFolder);
                }
            }
        }

        /// <summary>
        /// Returns the installation of ElteTro on the local machine
        /// </summary>
        /// <returns></returns>
        private string GetInstallLocation()
        {
            // The key is opened read-only under HKEY_LOCAL_MACHINE and closed once its InstallDir
            // value is read.
            RegistryKey installKey
                = Registry.LocalMachine.OpenSubKey(
                "SOFTWARE\\Contoso\\ElteTro");

            string installDir = string.Empty;

            // This is valid for the 2.0 version of ElteTro
            if (installKey != null)
            {
                // This will give us the location of where the product
                // is installed on the endpoint
                object installDirValue
                    = installKey.GetValue("InstallDir");

                // A missing value keeps the empty string, and any other value type is turned into
                // text with ToString.
                if (installDirValue != null)
                {
                    installDir = installDirValue.ToString();
                }

                installKey.Close();
            }

            // Finally, return what we have discovered
            return installDir;
        }

        /// <summary>
        /// The logic for the OnProgress event handler.
        /// </summary>
        private void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // User state object will be of the type of our arguments object
            if (OnProgress != null)
            {
                // The cast holds because every ReportProgress call in this class passes a
                // GeneratorProgressEventArgs. The event runs on the thread chosen by
                // BackgroundWorker's synchronization context.
                OnProgress(this, (GeneratorProgressEventArgs)e.UserState);
            }
        }

        /// <summary>
        /// The logic for the RunWorkerCompleted event handler.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Cancelled is true only when DoWork set e.Cancel. A run that threw leaves its
            // exception in e.Error and becomes Failed.
            if (e.Cancelled)
            {
                _state = GeneratorState.Cancelled;
            }
            else if (e.Error != null)
            {
                _state = GeneratorState.Failed;
            }
            else
            {
                _state = GeneratorState.Completed;
            }

            // Subscribers see State already set to Cancelled, Completed or Failed, so Start called
            // from the handler begins a new run.
            if (OnCompleted != null)
            {
                OnCompleted(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
