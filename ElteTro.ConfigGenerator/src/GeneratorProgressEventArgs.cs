/*
 * Carries one progress snapshot from the background scan to whoever subscribes to the generator's
 * progress event. The worker builds a new instance each time it finds a folder or an executable,
 * and once when it starts the application phase. It passes the instance as the user state of
 * ReportProgress, and the generator's handler casts it back and forwards it unchanged. All values
 * are set only through the constructor, so a snapshot never changes after it is raised.
 */
using System;

using System.Xml.XPath;
using Microsoft.Win32;

using ValroTro.Aom;
using ValroTro.Aom.Generic;

using ElteTro.Utility;

namespace ElteTro.ConfigGenerator
{
    // Inherits from EventArgs in order to pass progress information along
    public class GeneratorProgressEventArgs : EventArgs
    {
        // Private members, do not expose to outside sources
        private string _message;
        /// <summary>
        /// Every call in the generator passes string.Empty here.
        /// </summary>
        private string _argument;

        /// <summary>
        /// The totals are the catalogue's application and folder counts, taken when a run starts;
        /// the current values are counters that only rise during the run.
        /// </summary>
        private int _appTotal;
        private int _appCurrent;
        private int _folderTotal;
        private int _folderCurrent;

        // Public constructor
        public GeneratorProgressEventArgs(string message, string argument, int appTotal,
            int appCurrent, int folderTotal, int folderCurrent)
        {
            _message = message;
            _argument = argument;

            _appTotal = appTotal;
            _appCurrent = appCurrent;
            _folderTotal = folderTotal;
            _folderCurrent = folderCurrent;
        }

        // Readonly properties

        public string Message
        {
            get { return _message; }
        }

        public string Argument
        {
            get { return _argument; }
        }

        public int AppTotal
        {
            get { return _appTotal; }
        }

        public int AppCurrent
        {
            get { return _appCurrent; }
        }

        public int FolderTotal
        {
            get { return _folderTotal; }
        }

        public int FolderCurrent
        {
            get { return _folderCurrent; }
        }

    }
}
