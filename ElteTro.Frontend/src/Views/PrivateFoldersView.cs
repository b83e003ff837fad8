/*
 * Presents the list of private folders as a console view that a host drives through six named
 * commands: add, remove and one for each access level. The constructor builds the command table and
 * wires each command's invoke event to its handler. The on-screen control exists only after
 * CreateControl, which also passes the control's selection changes on through this view's own
 * SelectionChanged event. CreateControl must run before removal or SelectedItems, because they read
 * the control without a null check. All handlers change the host configuration inside a transaction
 * and roll it back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ElteTro.Frontend.Common;
using ElteTro.Frontend.Properties;
using ElteTro.Utility;

namespace ElteTro.Frontend.Views
{

    /// <summary>
    /// View for managing private folders
    /// </summary>
    internal class PrivateFoldersView : IConsoleView
    {
        private IConsoleHost _host;
        /// <summary>
        /// Null until CreateControl assigns it, and then the only source of the selection.
        /// </summary>
        private IConsoleViewControl _iViewControl;
        private ConsoleCommandDictionary _commandDictionary;
        /// <summary>
        /// Converts between real folder paths and the normalized form that the configuration
        /// stores.
        /// </summary>
        private SpecialFolderHelper _specialFolderHelper;

        #region creation/destruction methods

        public PrivateFoldersView(IConsoleHost host)
        {
            _host = host;

            _commandDictionary = new ConsoleCommandDictionary ();
            // Must follow the dictionary's creation, since InitializeCommands adds to it.
            InitializeCommands();

            _iViewControl = null;

            _specialFolderHelper = new SpecialFolderHelper ();
        }

        /// <summary>
        /// Build up the command dictionary
        /// </summary>
        private void InitializeCommands ()
        {
            ConsoleCommand newCmd = null;

            newCmd = new ConsoleCommand(CmdAddFolder, "Add Folder", true);
            newCmd.OnInvoke += new EventHandler<EventArgs>(cmdAddFolder_OnInvoke);
            _commandDictionary.Add(CmdAddFolder, newCmd);

            newCmd = new ConsoleCommand(CmdRemoveFolder, "Remove Folder", true);
            newCmd.OnInvoke += new EventHandler<EventArgs>(cmdRemoveFolder_OnInvoke);
            _commandDictionary.Add(CmdRemoveFolder, newCmd);

            newCmd = new ConsoleCommand(CmdAccessFullControl, "Full Control", true);
            newCmd.OnInvoke += new EventHandler<EventArgs>(cmdAccessFullControl_OnInvoke);
            _commandDictionary.Add(CmdAccessFullControl, newCmd);

            newCmd = new ConsoleCommand(CmdAccessReadOnly, "Read Only", true);
            newCmd.OnInvoke += new EventHandler<EventArgs>(cmdAccessReadOnly_OnInvoke);
            _commandDictionary.Add(CmdAccessReadOnly, newCmd);

            newCmd = new ConsoleCommand(CmdAccessPrivate, "Private", true);
            newCmd.OnInvoke += new EventHandler<EventArgs>(cmdAccessPrivate_OnInvoke);
            _commandDictionary.Add(CmdAccessPrivate, newCmd);

            newCmd = new ConsoleCommand(CmdAccessVirtual, "Virtual", true);
            newCmd.OnInvoke += new EventHandler<EventArgs>(cmdAccessVirtual_OnInvoke);
            _commandDictionary.Add(CmdAccessVirtual, newCmd);
        }

        #endregion

        #region Command dispatchers

        void cmdAccessFullControl_OnInvoke(object sender, EventArgs e)
        {
            SetAccessOfSelection(PrivateFolderAccess.Full);
        }

        void cmdAccessReadOnly_OnInvoke(object sender, EventArgs e)
        {
            SetAccessOfSelection(PrivateFolderAccess.ReadOnly);
        }

        void cmdAccessPrivate_OnInvoke(object sender, EventArgs e)
        {
            SetAccessOfSelection(PrivateFolderAccess.None);
        }

        void cmdAccessVirtual_OnInvoke(object sender, EventArgs e)
        {
            SetAccessOfSelection(PrivateFolderAccess.Virtual);
        }

        /// <summary>
        /// Sets the access level of the selected folders in one transaction, skipping locked
        /// folders as removal does. A change that breaks a business rule is rolled back.
        /// </summary>
        private void SetAccessOfSelection(PrivateFolderAccess access)
        {
            Configuration config = (Configuration) Host.Configuration;

            try
            {
                config.TransactionManager.BeginTransaction();

                foreach (object item in _iViewControl.SelectedItems ())
                {
                    PrivateFolder folder = item as PrivateFolder;

                    if (!folder.ReadOnly)
                    {
                        folder.Access = access;
                    }
                }

                config.TransactionManager.Commit();
            }
            catch (ValroTro.Aom.AomBusinessRuleViolationException)
            {
                // The violations window has already told the user.
                config.TransactionManager.Rollback();
            }
            catch (Exception ex)
            {
                config.TransactionManager.Rollback();
                TaskDialogWrapper.Show(
                    Host,
                    "The access of the selected private folders could not be changed: " + ex.Message,
                    "Change failed",
                    Resources.ApplicationTitleFull,
                    TaskDialogWrapper.TaskDialogButtons.Cancel);
            }
        }

        /// <summary>
        /// Remove the selected folder from the private folders list
        /// </summary>
        void cmdRemoveFolder_OnInvoke(object sender, EventArgs e)
        {
            // Confirmation comes before the transaction opens, so a refusal leaves the
            // configuration untouched.
            if (!ConfirmRemovalOfSelection())
            {
                return;
            }

            Configuration config = (Configuration) Host.Configuration;
            PrivateFolder folder = null;

            try
            {
                // Every removal shares one transaction, so an exception partway through also rolls
                // back the folders already removed in this pass.
                config.TransactionManager.BeginTransaction();

                foreach (object item in _iViewControl.SelectedItems ())
                {
                    folder = item as PrivateFolder;

                    // Read-only entries are skipped silently; selecting three folders of which one
                    // is locked removes two and still commits.
                    if (!folder.ReadOnly)
                    {
                        // Entries are keyed by their normalized path, which is the form
                        // PrivateFolder.Path holds.
                        config.PrivateFolders.Remove(folder.Path);
                    }
                }

                config.TransactionManager.Commit();
            }
            catch (ValroTro.Aom.AomBusinessRuleViolationException)
            {
                // The violations window has already told the user.
                config.TransactionManager.Rollback();
            }
            catch (Exception ex)
            {
                config.TransactionManager.Rollback();
                TaskDialogWrapper.Show(
                    Host,
                    "The selected private folders could not be removed: " + ex.Message,
                    "Remove failed",
                    Resources.ApplicationTitleFull,
                    TaskDialogWrapper.TaskDialogButtons.Cancel);
            }
        }

        /// <summary>
        /// Returns true if the user confirms removal of the selected item
        /// </summary>
        private bool ConfirmRemovalOfSelection ()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder ();

            // The blank lines separate the question from the list of paths that follows.
            builder.Append("\n\n");

            int numItems = 0;
            
            foreach (object item in _iViewControl.SelectedItems())
            {
                PrivateFolder folder = item as PrivateFolder;

                // The stored path is normalized, so it is converted back and its environment
                // variables expanded to show the user the real location.
                string decodedPath = Environment.ExpandEnvironmentVariables(_specialFolderHelper.ConvertNormalizedToPath(folder.Path));

                builder.Append(decodedPath + "\n");

                numItems++;
            }

            // Only a count above one adds the plural; one item gives "folder", and so would an
            // empty selection.
            string pluralized = numItems > 1 ? "s" : "";

            string caption = Resources.ApplicationTitleFull;

            TaskDialogWrapper.TaskDialogResult result = TaskDialogWrapper.Show(
                Host,
                "Are you sure you want to remove the following private folder" + pluralized + ":" + builder.ToString(),
                "Are you sure?",
                caption,
                TaskDialogWrapper.TaskDialogButtons.YesNo);

            // Any result other than Yes, including closing the dialog, counts as a refusal.
            if (result != TaskDialogWrapper.TaskDialogResult.Yes)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Add a folder to the private folders list
        /// </summary>
        void cmdAddFolder_OnInvoke(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = Resources.AddFolderDialogTitle;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Configuration config = (Configuration)Host.Configuration;
                String pathToEncode = dlg.SelectedPath;
                // Normalizing before the lookups below makes Exists and Item compare paths in the
                // same form the configuration stores.
                string normalizedPath = _specialFolderHelper.ConvertPathToNormalized(pathToEncode);

                PrivateFolder newFolder = null;
                bool transactionBegun = false;

                try
                {
                    newFolder = PrivateFolder.ManufactureInstance();
                    newFolder.Path = normalizedPath;

                    bool displayNoReplaceMessage = false;
                    // An existing entry that is not read-only does not stop the add.
                    if (config.PrivateFolders.Exists(newFolder.Path))
                    {
                        //Check if the currently existing folder is read-only
                        PrivateFolder existingFolder = config.PrivateFolders.Item(newFolder.Path);

                        if (existingFolder.ReadOnly)
                        {
                            string caption = Resources.ApplicationTitleFull;
                            TaskDialogWrapper.TaskDialogResult result = TaskDialogWrapper.Show(
                                null,
                                "You can not replace this folder: " + dlg.SelectedPath,
                                "Folder is locked",
                                caption,
                                TaskDialogWrapper.TaskDialogButtons.Cancel);

                            // The flag keeps the transaction below from opening at all, so nothing
                            // is written for a locked path.
                            displayNoReplaceMessage = true;
                        }
                    }

                    if (!displayNoReplaceMessage)
                    {
                        // The transaction wraps only the Add itself; the checks above run outside
                        // it.
                        config.TransactionManager.BeginTransaction();
                        transactionBegun = true;
                        config.PrivateFolders.Add(newFolder);
                        config.TransactionManager.Commit();
                    }
                }
                catch (ValroTro.Aom.AomBusinessRuleViolationException)
                {
                    // The violations window has already told the user.
                    config.TransactionManager.Rollback();
                }
                catch (Exception ex)
                {
                    if (transactionBegun)
                    {
                        config.TransactionManager.Rollback();
                    }
                    TaskDialogWrapper.Show(
                        Host,
                        "The folder could not be added: " + ex.Message,
                        "Add failed",
                        Resources.ApplicationTitleFull,
                        TaskDialogWrapper.TaskDialogButtons.Cancel);
                }
            }
            dlg.Dispose();
        }
        #endregion

        public UserControl CreateControl()
        {
            UserControl control = new PrivateFoldersViewControl();

            // The control is kept through its interface so the view can read the selection and
            // listen for changes.
            _iViewControl = (IConsoleViewControl) control;
            _iViewControl.Host = Host;
            _iViewControl.SelectionChanged += new EventHandler<EventArgs>(_iViewControl_SelectionChanged);

            return control;
        }

        void _iViewControl_SelectionChanged(object sender, EventArgs e)
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null invocation.
            EventHandler<ViewSelectionChangedEventArgs> handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, new ViewSelectionChangedEventArgs(this));
            }
        }

        #region IConsoleView Members

        public IConsoleHost Host
        {
            get { return _host; }
        }

        public object SelectedItem
        {
            // Returns null before CreateControl instead of throwing.
            get
            {
                // Check to see if we're embedded in a UserControl
                if (_iViewControl == null)
                {
                    return null;
                }

                return _iViewControl.SelectedItem;
            }
        }

        public IConsoleCommand GetCommand (string cmdName)
        {
            return _commandDictionary[cmdName];
        }

        public event EventHandler<ViewSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Deferred by yield, so the control's selection is read only when the caller enumerates.
        /// </summary>
        public IEnumerable<object> SelectedItems()
        {
            foreach (object item in _iViewControl.SelectedItems())
            {
                yield return item;
            }
        }

        /// <summary>
        /// Yields the commands in the dictionary's enumeration order.
        /// </summary>
        public IEnumerable<IConsoleCommand> Commands()
        {
            foreach (KeyValuePair<string, IConsoleCommand> pair in _commandDictionary)
            {
                yield return pair.Value;
            }
        }

        #endregion

        #region Static UI Constants

        /// <summary>
        /// These names are both the dictionary keys and what a host passes to GetCommand.
        /// </summary>
        public static readonly string CmdAddFolder = "CmdAddFolder";
        public static readonly string CmdRemoveFolder = "CmdRemoveFolder";
        public static readonly string CmdAccessFullControl = "CmdAccessFullControl";
        public static readonly string CmdAccessReadOnly = "CmdAccessReadOnly";
        public static readonly string CmdAccessPrivate = "CmdAccessPrivate";
        public static readonly string CmdAccessVirtual = "CmdAccessVirtual";
        #endregion
    }
}
