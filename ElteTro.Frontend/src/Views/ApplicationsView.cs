/*
 * Backs the applications list in the console. At construction the view builds five named commands,
 * each wired to a handler that reads the rows currently selected in the control made by
 * CreateControl. Adding asks for an executable and stores a new settings record named after the
 * file's description or its path. Removing asks for confirmation and deletes the selected records
 * inside one configuration transaction. Launching starts each selected entry's first known file,
 * either through the host's runtime or as an ordinary process. CreateControl must run before any
 * command handler, since the handlers and SelectedItems use the control it stores. ElteTro Enabled
 * turns the selected records' flag over, also in one transaction.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ValroTro.Aom;
using ElteTro.Frontend.Common;
using ElteTro.Utility;

#endregion

namespace ElteTro.Frontend.Views
{
	internal class ApplicationsView : IConsoleView
	{
		/// <summary>
		/// Command names double as the dictionary keys, so GetCommand must be called with one of
		/// these exact strings.
		/// </summary>
		public static readonly string CmdAddApplicationFromFile = "CmdAddApplicationFromFile";
		public static readonly string CmdRemoveApplication = "CmdRemoveApplication";
        public static readonly string CmdLaunchSelectedApps = "CmdLaunchSelectedApps";
        public static readonly string CmdLaunchNativeSelectedApps = "CmdLaunchNativeSelectedApps";
		public static readonly string CmdToggleElteTroEnabled = "CmdToggleElteTroEnabled";

		private IConsoleHost _host;
		private IConsoleViewControl _iViewControl;
		/// <summary>
		/// Maps each command name to its command object; InitializeCommands fills it once and it is
		/// only read afterwards.
		/// </summary>
		ConsoleCommandDictionary _commandDictionary;

		public ApplicationsView(IConsoleHost host)
		{
			_host = host;
			_commandDictionary = new ConsoleCommandDictionary();
			this.InitializeCommands();
			// The control is created later by CreateControl; until then SelectedItem returns null.
			_iViewControl = null;
		}
		private void InitializeCommands()
		{
			ConsoleCommand cmdAddApplicationFromFile = new ConsoleCommand(CmdAddApplicationFromFile, "Add Application", true);
			cmdAddApplicationFromFile.OnInvoke += new System.EventHandler<System.EventArgs>(cmdAddApplicationFromFile_OnInvoke);
            _commandDictionary.Add(CmdAddApplicationFromFile, cmdAddApplicationFromFile);

			ConsoleCommand cmdRemoveApplication = new ConsoleCommand(CmdRemoveApplication, "Remove Application", true);
			cmdRemoveApplication.OnInvoke += new EventHandler<System.EventArgs>(cmdRemoveApplication_OnInvoke);
			_commandDictionary.Add(CmdRemoveApplication, cmdRemoveApplication);

			ConsoleCommand cmdLaunchSelectedApps = new ConsoleCommand(CmdLaunchSelectedApps, "Launch Selected Apps", true);
			cmdLaunchSelectedApps.OnInvoke += new EventHandler<System.EventArgs>(cmdLaunchSelectedApps_OnInvoke);
			_commandDictionary.Add(CmdLaunchSelectedApps, cmdLaunchSelectedApps);

            ConsoleCommand cmdLaunchNativeSelectedApps = new ConsoleCommand(CmdLaunchNativeSelectedApps, "Launch Native Selected Apps", true);
            cmdLaunchNativeSelectedApps.OnInvoke += new EventHandler<System.EventArgs>(cmdLaunchNativeSelectedApps_OnInvoke);
            _commandDictionary.Add(CmdLaunchNativeSelectedApps, cmdLaunchNativeSelectedApps);

			ConsoleCommand cmdToggleElteTroEnabled = new ConsoleCommand(CmdToggleElteTroEnabled, "ElteTro Enabled", true);
			cmdToggleElteTroEnabled.OnInvoke += new EventHandler<System.EventArgs>(cmdToggleElteTroEnabled_OnInvoke);
			_commandDictionary.Add(CmdToggleElteTroEnabled, cmdToggleElteTroEnabled);
		}

		/// <summary>
		/// Turns ElteTroEnabled over for each selected application within one transaction, so Undo
		/// reverts it. On any exception the transaction is rolled back.
		/// </summary>
		void cmdToggleElteTroEnabled_OnInvoke(object sender, System.EventArgs e)
		{
			Configuration configuration = (Configuration)this.Host.Configuration;
			try
			{
				configuration.TransactionManager.BeginTransaction();
				foreach (object obj in this._iViewControl.SelectedItems())
				{
					ApplicationSettings appSettings = (ApplicationSettings)obj;
					appSettings.ElteTroEnabled = !appSettings.ElteTroEnabled;
				}
				configuration.TransactionManager.Commit();
			}
			catch (Exception)
			{
				configuration.TransactionManager.Rollback();
			}
		}

        /// <summary>
        /// Starts each selected application's first known file through the runtime's native launch,
        /// without looking at ElteTroEnabled or LowPriviledge. A null result from the runtime is
        /// treated as a lost connection: the exception ends the loop, so later selections are not
        /// launched, and the host shows its connection error.
        /// </summary>
        void cmdLaunchNativeSelectedApps_OnInvoke(object sender, EventArgs e)
        {
            ElteTro.Frontend.Application application = this.Host.Application;
            try
            {
                if (application != null)
                {
                    foreach (object obj in this._iViewControl.SelectedItems())
                    {
                        ApplicationSettings appSettings = (ApplicationSettings)obj;
                        FileIdentity knownFile = (FileIdentity)appSettings.Identity.KnownFiles[0];
                        if (knownFile != null)
                        {
                            if (application.Runtime.LaunchProcessNative(knownFile.Path) == null)
                            {
                                throw new AomApplicationException();
                            }

                        }
                    }
                }
            }
            catch (AomApplicationException)
            {
                this.Host.DisplayNoConnectionError();
            }        
        }

		/// <summary>
		/// Launches each selected application. The wait cursor set here is restored after the
		/// catch, so the cursor returns to normal after a lost connection too.
		/// </summary>
		void cmdLaunchSelectedApps_OnInvoke(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			ElteTro.Frontend.Application application = this.Host.Application;
			try
			{
				if (application != null)
				{
					foreach (object obj in this._iViewControl.SelectedItems())
					{
						ApplicationSettings appSettings = (ApplicationSettings)obj;
						FileIdentity knownFile = (FileIdentity)appSettings.Identity.KnownFiles[0];
						if (knownFile != null)
						{
							// Entries with ElteTroEnabled go through the runtime with their
							// LowPriviledge flag; the others start as normal processes. For
							// example, with one enabled and one disabled entry selected, the first
							// uses LaunchProcess and the second uses Process.Start.
							if (appSettings.ElteTroEnabled)
							{
								if (application.Runtime.LaunchProcess(knownFile.Path, appSettings.LowPriviledge) == null)
								{
									throw new AomApplicationException();
								}
							}
							else
							{
								ProcessStartInfo pi = new ProcessStartInfo(knownFile.Path);
								Process.Start(pi);
							}
						}
					}
				}
			}
			catch (AomApplicationException)
			{
				this.Host.DisplayNoConnectionError();
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Nothing is removed unless the user confirms. All selected entries are removed by name
		/// within one transaction. On any exception the transaction is rolled back and the
		/// exception is not shown to the user.
		/// </summary>
		void cmdRemoveApplication_OnInvoke(object sender, System.EventArgs e)
		{
			if (ConfirmRemovalOfSelection() == false)
			{
				return;
			}
			Configuration configuration = (Configuration)this.Host.Configuration;
			try
			{
				configuration.TransactionManager.BeginTransaction();
				foreach (object obj in this._iViewControl.SelectedItems())
				{
					ApplicationSettings appSettings = (ApplicationSettings)obj;
					configuration.ApplicationSettings.Remove(appSettings.Name);
				}
				configuration.TransactionManager.Commit();
			}
			catch (Exception)
			{
				configuration.TransactionManager.Rollback();
			}
		}

		/// <summary>
		/// Lists the selected names one per line in the message. Returns true only for an OK
		/// result; any other dialog result gives false.
		/// </summary>
		private bool ConfirmRemovalOfSelection()
		{
			StringBuilder appsBuilder = new StringBuilder();
			appsBuilder.Append("\n\n");
			int appCount = 0;
			foreach (object obj in this._iViewControl.SelectedItems())
			{
				ApplicationSettings appSettings = (ApplicationSettings)obj;
				appsBuilder.Append(appSettings.Name + "\n");
				appCount++;
			}
			// Plural suffix for the message: one selected entry gives "application" and three give
			// "applications"; zero also gives the singular.
			string pluralized = (appCount > 1 ? "s" : "");
            string title = ElteTro.Frontend.Properties.Resources.ApplicationTitleFull;

			
			switch (TaskDialogWrapper.Show(Host,
				"Are you sure you want to remove the following application" + pluralized + ":" + appsBuilder.ToString() +
				"\nYou can temporarily stop an application from being in ElteTro with the 'ElteTro Enabled' button.",
				 "Are you sure?", title, TaskDialogWrapper.TaskDialogButtons.OKCancel))
			{
				case TaskDialogWrapper.TaskDialogResult.OK:
					return true;
			}
			return false;

		}

		/// <summary>
		/// Lets the user pick an .exe and registers it as a new application with ElteTroEnabled
		/// set. The name first set from the file name is replaced once the version info has been
		/// read.
		/// </summary>
		void cmdAddApplicationFromFile_OnInvoke(object sender, System.EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
			ofd.Filter = "Executable files (*.exe)|*.exe";
            ofd.Title = ElteTro.Frontend.Properties.Resources.AddApplicationDialogTitle;
			DialogResult result = ofd.ShowDialog();
			if (result == DialogResult.OK)
			{
				ApplicationSettings appSettings = ApplicationSettings.ManufactureInstance();
				appSettings.ElteTroEnabled = true;
				appSettings.Name = ofd.FileName;

				// Create new file identity
				FileIdentity fileId = FileIdentity.ManufactureInstance();
				fileId.Path = ofd.FileName;

				//Add new file identity to application
				appSettings.Identity.KnownFiles.Add(fileId);

                // Reads the version resource of the chosen file. An absent or empty description
                // falls back to the full path as the display name.
                System.Diagnostics.FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fileId.Path);
                if (versionInfo.FileDescription == null || versionInfo.FileDescription == string.Empty)
                {
                    //If we didn't find a thing, just use the path
                    appSettings.Name = fileId.Path;
                }
                else
                {
                    appSettings.Name = versionInfo.FileDescription;
                }

				// The new settings are added directly to the configuration, with no transaction
				// around them, unlike removal.
				Configuration configuration = (Configuration)this.Host.Configuration;

				//Add new application to configuration
				configuration.ApplicationSettings.Add(appSettings);
			}
			}
		}

		#region IConsoleView Members

		/// <summary>
		/// Creates the list control and keeps it as the source for every selection-based call.
		/// Calling this again replaces the stored control and subscribes to the new one.
		/// </summary>
		public System.Windows.Forms.UserControl CreateControl()
		{
            System.Windows.Forms.UserControl control = new ApplicationsViewControl();

			_iViewControl = (IConsoleViewControl)control;

			_iViewControl.Host = this.Host;
			_iViewControl.SelectionChanged += new EventHandler<EventArgs>(_iViewControl_SelectionChanged);
			return control;
		}

		/// <summary>
		/// Backing delegate for SelectionChanged. The synchronized accessors keep concurrent adds
		/// and removes from losing handlers.
		/// </summary>
		private EventHandler<ViewSelectionChangedEventArgs> m_SelectionChanged;
		public event EventHandler<ViewSelectionChangedEventArgs> SelectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SelectionChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SelectionChanged -= value;
			}
		}

		/// <summary>
		/// Relays the control's selection change as a view-level event carrying this view. The
		/// delegate is copied to a local first, so a handler removed between the null check and the
		/// call cannot cause a null invocation.
		/// </summary>
		private void _iViewControl_SelectionChanged(object sender, System.EventArgs e)
		{
			EventHandler<ViewSelectionChangedEventArgs> evtSelectionChanged = m_SelectionChanged;
			if (evtSelectionChanged != null)
			{
				ViewSelectionChangedEventArgs args = new ViewSelectionChangedEventArgs(this);
				evtSelectionChanged(this, args);
			}
		}

		public IConsoleHost Host
		{
			get
			{
				return _host;
			}
		}

		/// <summary>
		/// Returns null before CreateControl has run instead of touching the absent control.
		/// </summary>
		public object SelectedItem
		{
			get
			{
				if (_iViewControl == null)
				{
					return null;
				}
				return _iViewControl.SelectedItem;
			}
		}

		public IConsoleCommand GetCommand(string cmdName)
		{
			return _commandDictionary[cmdName];
		}

		/// <summary>
		/// Yields the commands lazily in the dictionary's enumeration order.
		/// </summary>
		public IEnumerable<IConsoleCommand> Commands()
		{
			foreach (KeyValuePair<string, IConsoleCommand> kvp in _commandDictionary)
			{
				yield return kvp.Value;
			}
		}
		/// <summary>
		/// Re-yields the control's selection lazily; iterating it requires CreateControl to have
		/// run.
		/// </summary>
		public IEnumerable<object> SelectedItems()
		{
			foreach (object obj in _iViewControl.SelectedItems())
			{
				yield return obj;
			}
		}
		#endregion
	}
}

namespace ElteTro.Frontend
{
    /// <summary>
    /// Loads an image embedded as a manifest resource and returns null when no resource has that
    /// name. The name must be the full manifest resource name.
    /// </summary>
    public class ResourceHelper
    {
        public static Image GetManifestImage(string imageName)
        {
            // GetCallingAssembly makes the lookup use the assembly of the code that calls this
            // method, which is not necessarily the assembly holding this class.
            System.Reflection.Assembly callingAssembly = System.Reflection.Assembly.GetCallingAssembly();
            Image img = null;
            if (callingAssembly != null)
            {
                Stream manifestResourceStream = callingAssembly.GetManifestResourceStream(imageName);
                if (manifestResourceStream != null)
                {
                    img = Image.FromStream(manifestResourceStream);
                }
            }
            return img;
        }

    }
}
