/*
 * Bundles everything one background run needs into the single object that RunWorkerAsync accepts.
 * The constructor takes the catalogue data, the run's configuration, the search roots and the file
 * lookup. The generator then sets the worker, the folder helper and the two totals before
 * starting. The worker thread reads the shared objects and raises the two current counters as it
 * finds folders and files, and every new instance starts all four counters at zero.
 */
using System.ComponentModel;

using ElteTro.Utility;

namespace ElteTro.ConfigGenerator
{
    /// <summary>
    /// Internal class used for the grouping together of arguments passed to the
    /// threading logic
    /// </summary>
    internal class DiscoveryInformation
    {
        // Private members, do not expose to outside sources
        private Discovery _discovery;
        private Configuration _configuration;
        private StringCollection _rootLocations;
        /// <summary>
        /// Must be set before the run, because SearchLocation and ProcessFolder report progress and
        /// check for cancellation through it.
        /// </summary>
        private BackgroundWorker _worker;
        private FileAppAssociations _fileAppAssociations;
        private SpecialFolderHelper _specialFolderHelper;

        /// <summary>
        /// The totals stay at zero unless the caller sets them; the current counters are raised
        /// only by the worker thread.
        /// </summary>
        private int _totalAppCount;
        private int _totalFolderCount;
        private int _currentAppCount;
        private int _currentFolderCount;

        public DiscoveryInformation(Discovery discovery, Configuration config,
            StringCollection rootLocations, FileAppAssociations associations)
        {
            _discovery = discovery;
            _configuration = config;
            _rootLocations = rootLocations;
            _fileAppAssociations = associations;

            _totalAppCount = 0;
            _currentAppCount = 0;
            _totalFolderCount = 0;
            _currentFolderCount = 0;
        }

        // Readonly, publically browsable
        public Discovery Data
        {
            get { return _discovery; }
        }

        public Configuration Configuration
        {
            get { return _configuration; }
        }

        public StringCollection RootLocations
        {
            get { return _rootLocations; }
        }

        public SpecialFolderHelper SpecialFolderHelper
        {
            get { return _specialFolderHelper; }
            set { _specialFolderHelper = value; }
        }


        // Privately browsable, publically viewable
        public BackgroundWorker Worker
        {
            get { return _worker; }
            set { _worker = value; }
        }

        public FileAppAssociations Associations
        {
            get { return _fileAppAssociations; }
        }

        // Counters for progressing updates
        public int TotalAppCount
        {
            get { return _totalAppCount; }
            set { _totalAppCount = value; }
        }

        public int CurrentAppCount
        {
            get { return _currentAppCount; }
            set { _currentAppCount = value; }
        }

        public int TotalFolderCount
        {
            get { return _totalFolderCount; }
            set { _totalFolderCount = value; }
        }

        public int CurrentFolderCount
        {
            get { return _currentFolderCount; }
            set { _currentFolderCount = value; }
        }

    }
}
