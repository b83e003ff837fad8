/*
 * Backs the console's running-process list. It registers a single kill command whose handler reads
 * the processes selected in the control made by CreateControl, lists them with their process IDs
 * for confirmation, and on OK ends each one. Selection changes in the control are relayed as the
 * view's own SelectionChanged event. CreateControl must run before the command handler or
 * SelectedItems is used.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using ElteTro.Frontend.Common;

#endregion

namespace ElteTro.Frontend.Views
{
	internal class HomeView : IConsoleView
	{
		public static readonly string CmdKillSelectedApps = "CmdKillSelectedApps";

		private IConsoleHost _host;
		private IConsoleViewControl _iViewControl;
		ConsoleCommandDictionary _commandDictionary;

		public HomeView(IConsoleHost host)
		{
			_host = host;
			_commandDictionary = new ConsoleCommandDictionary();
			this.InitializeCommands();
			_iViewControl = null;
		}

		private void InitializeCommands()
		{
			ConsoleCommand cmdKillSelectedApps = new ConsoleCommand(CmdKillSelectedApps, "Kill Selected Apps", true);
			cmdKillSelectedApps.OnInvoke += new System.EventHandler<System.EventArgs>(cmdKillSelectedApps_OnInvoke);
			_commandDictionary.Add(CmdKillSelectedApps, cmdKillSelectedApps);
		}

		/// <summary>
		/// Lists each selected process as its description and PID, adds a singular or plural
		/// warning about unsaved data, and asks for confirmation. Only an OK result kills anything.
		/// For example, two selected processes give the plural wording and, on OK, two kill
		/// attempts.
		/// </summary>
		void cmdKillSelectedApps_OnInvoke(object sender, System.EventArgs e)
		{
			StringBuilder appsBuilder = new StringBuilder();
			appsBuilder.Append("\n\n");
			int appCount = 0;
			foreach (object obj in this._iViewControl.SelectedItems())
			{
				DisplayProcess procInfo = obj as DisplayProcess;
				appsBuilder.Append(procInfo.Description + " (" + procInfo.PID + ")\n");
				appCount++;
			}
			appsBuilder.Append("\n");
			if (appCount > 1)
			{
                appsBuilder.Append("You may loose any unsaved data in these applications.");
			}
			else
			{
				appsBuilder.Append("You may loose any unsaved data in this application.");
			}

			string pluralized = (appCount > 1 ? "s" : "");
            string title = ElteTro.Frontend.Properties.Resources.ApplicationTitleFull;


             
			switch (TaskDialogWrapper.Show(Host, 
				"Are you sure you want to terminate the following application" + pluralized + ":" + appsBuilder.ToString() , 
				"Are you sure?", title, TaskDialogWrapper.TaskDialogButtons.OKCancel))
			{
				case TaskDialogWrapper.TaskDialogResult.OK:
					foreach (object obj in this._iViewControl.SelectedItems())
					{
						DisplayProcess procInfo = obj as DisplayProcess;
						// The Terminating flag skips entries already being ended. Because it is
						// set before Kill, a repeated invocation does not call Kill again for the
						// same entry.
						if (procInfo.Terminating == false)
						{
							// The process is looked up by its stored PID when the kill happens,
							// not when the list was built.
							Process process = null;
							try
							{
								process = Process.GetProcessById(procInfo.PID);
							}
							catch (ArgumentException)
							{
							}
							if (process != null)
							{
								procInfo.Terminating = true;
								process.Kill();
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Copies the delegate before the null check so a concurrent removal cannot null it between
		/// the check and the call. Handlers receive the view, not the control, as sender and in the
		/// arguments.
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

		#region IConsoleView Members

		public System.Windows.Forms.UserControl CreateControl()
		{
			System.Windows.Forms.UserControl control = new HomeViewControl();

			_iViewControl = (IConsoleViewControl)control;

			_iViewControl.Host = this.Host;
			_iViewControl.SelectionChanged += new System.EventHandler<System.EventArgs>(_iViewControl_SelectionChanged);
			return control;
		}

		public IConsoleHost Host { get { return _host; } }

		public IConsoleCommand GetCommand(string cmdName)
		{
			return _commandDictionary[cmdName];
		}

		/// <summary>
		/// Null until CreateControl has stored a control.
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
		/// <summary>
		/// Synchronized accessors serialize adding and removing handlers.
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

		public IEnumerable<IConsoleCommand> Commands()
		{
			foreach (KeyValuePair<string, IConsoleCommand> kvp in _commandDictionary)
			{
				yield return kvp.Value;
			}
		}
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
