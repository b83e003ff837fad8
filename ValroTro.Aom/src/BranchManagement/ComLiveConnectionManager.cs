/*
 * Binds each branch field of a LiveApplication to a COM agent object created from a ProgId. Branch
 * XML comes down with DoGetPropertyEx and goes up with DoSetProperty. Initialize must run first:
 * it subscribes to PropertyChanged, and each change rebuilds a Branches entry from the field's
 * provider or consumer attribute and hooks that branch's events. While connected in Automatic
 * mode, each validated transaction is pushed as a single DoSetProperty call, unless
 * SuspendPropagationCount is above zero, as it is during the bulk sync inside Connect. Every agent
 * failure goes through OnConnectionStateChanged, and each successful call stores the cookie the
 * agent returns for the next push to send back.
 */
using System;
using System.Collections.Generic;
using ValroTro.Aom.BranchManagement.Attributes;
using System.Reflection;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Tasks;
using ValroTro.Aom.Events;
using ValroTro.Aom.Transactions;
using System.Xml;
using System.ComponentModel;

namespace ValroTro.Aom.BranchManagement
{
	public class ComLiveConnectionManager: ILiveConnectionManager
	{
		#region Initialization

		/// <summary>
		/// Only stores the ProgId; Branches and LiveApplication stay null until
		/// ILiveConnectionManager.Initialize runs, so every other member depends on that call.
		/// </summary>
		public ComLiveConnectionManager(string progId)
		{
			ComProgId = progId;
			SuspendPropagationCount = 0;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Central state and error sink. For an Error that is unreachable or a state change, it
		/// first drops the connection without raising Disconnected, then offers the event to
		/// subscribers. An Error is thrown as a wrapped exception when nobody subscribes or when
		/// the subscriber returns false; Connected and Disconnected never throw.
		/// </summary>
		public void OnConnectionStateChanged(ILiveConnectionManager mgr, ConnectionManagerState state, ConnectionManagerWellKnownError wellKnownError, Exception e)
		{
			switch (state)
			{
				case (ConnectionManagerState.Error):

					if (wellKnownError == ConnectionManagerWellKnownError.LiveApplicationNotReachable || wellKnownError == ConnectionManagerWellKnownError.LiveApplicationStateChange)
					{
						// Disconnect with no state change notification
						TearDown(false);
					}

					break;
			}

			if (ConnectionStateChanged != null)
			{
				// A true return means the subscriber handled the error, so nothing is thrown and
				// the calling method continues down its own return path.
				if (!ConnectionStateChanged.Invoke(this, mgr, state, wellKnownError, e))
				{
					if (state == ConnectionManagerState.Error)
					{
						throw GetWellKnownException(wellKnownError, e);
					}
				}
			}
			else
			{
				if (state == ConnectionManagerState.Error)
				{
					throw GetWellKnownException(wellKnownError, e);
				}
			}
		}

		/// <summary>
		/// Wraps e in a new exception whose message depends on the error kind, keeping e as
		/// InnerException. None reuses e's message, the two connection errors use fixed text, and
		/// any other kind, such as LiveApplicationNotConnected, prefixes the enum name to e's
		/// message.
		/// </summary>
		public Exception GetWellKnownException(ConnectionManagerWellKnownError wellKnownError, Exception e)
		{
			string strMessage = "";

			switch (wellKnownError)
			{
				case (ConnectionManagerWellKnownError.None):
					strMessage = e.Message;
					break;

				case (ConnectionManagerWellKnownError.LiveApplicationStateChange):
					strMessage += "ERROR: The Application you are connected to has been changed by a third party. Before you can make any more changes, you must either disconnect and reconnect to the Application or download the modified Branch. ";
					break;
				case (ConnectionManagerWellKnownError.LiveApplicationNotReachable):
					strMessage += "ERROR: The Application you were connected to is no longer reachable. ";
					break;
				default:
					strMessage = "ERROR: " + wellKnownError + ". Internal Error: " + e.Message;
					break;
			}

			return new Exception(strMessage, e);
		}

		/// <summary>
		/// Classifies an exception from a late-bound call: it looks for a COMException first as the
		/// inner exception, then as e itself, so both a reflection TargetInvocationException
		/// wrapper and a direct COMException are recognized.
		/// </summary>
		public void OnConnectionStateChanged(Exception e)
		{
			System.Runtime.InteropServices.COMException ex = e.InnerException as System.Runtime.InteropServices.COMException;

			if (ex == null)
			{
				ex = e as System.Runtime.InteropServices.COMException;
			}

			if (ex != null)
			{
				// These two error codes map to the state-change and not-reachable kinds, which
				// also make the Error handling tear the connection down; anything else, COM or
				// not, is reported with kind None.
				if (ex.ErrorCode == -2147352573)
				{
					OnConnectionStateChanged(this, ConnectionManagerState.Error, ConnectionManagerWellKnownError.LiveApplicationStateChange, e);
					return;
				}
				else if (ex.ErrorCode == -2147023174)
				{
					OnConnectionStateChanged(this, ConnectionManagerState.Error, ConnectionManagerWellKnownError.LiveApplicationNotReachable, e);
					return;
				}
			}

			OnConnectionStateChanged(this, ConnectionManagerState.Error, ConnectionManagerWellKnownError.None, e);
		}

		/// <summary>
		/// Pushes one validated change to the agent. It does nothing while a bulk sync holds
		/// SuspendPropagationCount above zero or when the mode is not Automatic, so in Manual mode
		/// data moves only on explicit Upload or Download.
		/// </summary>
		private void TransactionManager_Validated(ValroTro.Aom.Transactions.Manager transactionManager, string path, string originalPath, Record transaction)
		{
			if (SuspendPropagationCount > 0)
			{
				return;
			}

			if (UpdateMode != ConnectionUpdateMode.Automatic)
			{
				return;
			}

			List<String> tokens;

			// The first path token is used as the branch name, that is the Branches key; an empty
			// path has nothing to send.
			AomPathParser.SplitPath(path, out tokens);

			if (tokens.Count == 0)
			{
				return;
			}

			// The value is read back from the live model at the new path but sent to the agent
			// under originalPath.
			string strValue = AomWalker.GetValueAtPath(path, LiveApplication);

			try
			{
				SetLiveValueAtPath(tokens[0], originalPath, strValue);
			}
			catch (Exception e)
			{
				// Failures during a rollback are swallowed so undoing a change is not interrupted
				// by the agent; outside rollback they propagate to whoever raised Validated.
				if (!transactionManager.IsInRollback)
				{
					throw e;
				}
			}
		}

		/// <summary>
		/// Sends one value together with the branch's current cookie and stores the cookie the
		/// agent returns, so consecutive pushes chain cookies. On an agent failure this method does
		/// not update the cookie; the failure is reported through OnConnectionStateChanged.
		/// </summary>
		protected void SetLiveValueAtPath(string branchName, string path, string strValue)
		{
			if (ConnectedObject == null)
			{
				// Return silently for now - computer can't be found, no point launching an exception but also don't want to necessarily
				// tear the comms down yet
				return;
			}

			object[] parameters = new object[4];

			parameters[0] = branchName;
			parameters[1] = path;
			parameters[2] = strValue;
			// The dictionary indexer throws KeyNotFoundException when the first path token is not
			// a known branch.
			parameters[3] = Branches[branchName].BranchCookie;

			object result = null;

			try
			{
				result = ConnectedObject.GetType().InvokeMember("DoSetProperty", System.Reflection.BindingFlags.InvokeMethod, null, ConnectedObject, parameters);
			}
			catch (Exception e)
			{
				OnConnectionStateChanged(e);

				return;
			}

			Branches[branchName].BranchCookie = result.ToString();
		}

		private void Connect(InitialSynchronizationMode syncMode, ConnectionUpdateMode updateMode)
		{
			Connect(null, syncMode, updateMode);
		}

		/// <summary>
		/// Checks the mode first, drops any existing connection (raising Disconnected if one was
		/// held), then creates the COM object and reads its Application property, which is the
		/// object every later agent call goes to.
		/// </summary>
		private void Connect(string connectionString, InitialSynchronizationMode syncMode, ConnectionUpdateMode updateMode)
		{
			if (updateMode == ConnectionUpdateMode.Unknown)
			{
				throw new AomApplicationException("ERROR: The UpdateMode was not valid. ");
			}

			// Automatic mode is only allowed when the LiveApplication declares that it supports
			// automatic propagation.
			if (!LiveApplication.SupportsAutomaticPropagation && updateMode == ConnectionUpdateMode.Automatic)
			{
				throw new AomApplicationException("ERROR: The UpdateMode parameter was set to 'Automatic' but the application does not support automatic propagation. You need to connect using 'Manual' and then call Upload/Download to propagate changes at your discretion. ");
			}

			Disconnect();

			object obj = null;

			try
			{
				// Creates the COM object on Windows and, under Mono, the class marked with this
				// ProgId in an assembly in the program's folder; a missing one throws here.
				obj = Microsoft.VisualBasic.Interaction.CreateObject(ComProgId, "");
			}
			catch (Exception e)
			{
				// If a subscriber absorbs this failure, Connect returns still disconnected with
				// UpdateMode unchanged.
				OnConnectionStateChanged(e);

				return;
			}

			try
			{
				ConnectedObject = obj.GetType().InvokeMember("Application", BindingFlags.GetProperty, null, obj, null);
			}
			catch (Exception e)
			{
				OnConnectionStateChanged(e);

				return;
			}

			// Announced before the initial sync, so subscribers see Connected even if a later
			// branch download fails.
			OnConnectionStateChanged(this, ConnectionManagerState.Connected, ConnectionManagerWellKnownError.None, null);

			switch (syncMode)
			{
				case (InitialSynchronizationMode.Download):

					try
					{
						// Raising the counter keeps TransactionManager_Validated from echoing
						// downloaded values back to the agent; finally restores it even when a
						// branch download throws.
						SuspendPropagationCount++;

						List<BranchRecord> branches = this.LiveApplication.Branches;

						foreach (BranchRecord branch in branches)
						{
							// Both provider and consumer branches are pulled down.
							if (branch.BranchType == BranchType.Consumer || branch.BranchType == BranchType.Provider)
							{
								Download(branch.BranchName);
							}
						}
					}
					finally
					{
						SuspendPropagationCount--;
					}

					// Continues into the None case so the update mode is stored only after the
					// sync has finished; C# needs an explicit goto case for this.
					goto case (InitialSynchronizationMode.None);

				case (InitialSynchronizationMode.Upload):

					try
					{
						SuspendPropagationCount++;

						List<BranchRecord> branches = LiveApplication.Branches;

						foreach (BranchRecord branch in branches)
						{
							// Only consumer branches are pushed, since Upload rejects provider
							// branches.
							if (branch.BranchType == BranchType.Consumer)
							{
								Upload(branch.BranchName);
							}
						}
					}
					finally
					{
						SuspendPropagationCount--;
					}

					goto case (InitialSynchronizationMode.None);

				case (InitialSynchronizationMode.None):

					// Stored only here, so a throw during the initial sync leaves the earlier mode
					// in place.
					UpdateMode = updateMode;

					break;

				default:

					throw new AomApplicationException("ERROR: The InitialSynchronizationMode was not recognized. ");
			}
		}

		private void Disconnect()
		{
			TearDown(true);
		}

		/// <summary>
		/// Forgets the COM object and every branch cookie, so the next Download or Upload starts
		/// without a cookie. Disconnected is raised only if an object was actually held and the
		/// caller asked for it; the error path passes false because the error is reported on its
		/// own.
		/// </summary>
		protected void TearDown(bool FireConnectionStateChanged)
		{
			bool wasConnected = false;

			if (ConnectedObject != null)
			{
				wasConnected = true;
			}

			ConnectedObject = null;

			foreach (KeyValuePair<string, ComLiveConnectionManagerBranchState> kvp in Branches)
			{
				kvp.Value.BranchCookie = null;
			}

			if (wasConnected == true)
			{
				if (FireConnectionStateChanged)
				{
					OnConnectionStateChanged(this, ConnectionManagerState.Disconnected, ConnectionManagerWellKnownError.None, null);
				}
			}
		}

		/// <summary>
		/// Replaces a branch's model with the agent's copy. The agent returns one string split on
		/// NUL: the first part is the branch XML, the second the new cookie. Handlers are removed
		/// before parsing and added back afterwards, so the parse does not trigger pushes,
		/// read-only checks or task scheduling, and each handler ends up attached once.
		/// </summary>
		public void Download(string branchName)
		{
			if (!IsConnected)
			{
				// Not being connected is reported as an error rather than thrown directly, so a
				// subscriber can absorb it.
				OnConnectionStateChanged(this, ConnectionManagerState.Error, ConnectionManagerWellKnownError.LiveApplicationNotConnected, new AomApplicationException("ERROR: You must be connected before you can call Download. "));

				return;
			}

			if (Branches.ContainsKey(branchName) == false)
			{
				throw new AomApplicationException("ERROR: '" + branchName + "' is not a known branch in the Application. Examine the Branches collection of the Application to determine what you can Upload and Download. ");
			}

			object[] parameters = new object[3];

			parameters[0] = Branches[branchName].BranchNameOnAgent;
			parameters[1] = Branches[branchName].BranchNameOnAgent;
			// The branch's agent name fills both of the first two arguments; the third is left
			// empty.
			parameters[2] = "";

			// Cleared first, so a failed download leaves the branch without a cookie.
			Branches[branchName].BranchCookie = null;

			object result = null;
			Exception parseError = null;

			try
			{
				result = ConnectedObject.GetType().InvokeMember("DoGetPropertyEx", System.Reflection.BindingFlags.InvokeMethod, null, ConnectedObject, parameters);
			}
			catch (Exception e)
			{
				OnConnectionStateChanged(e);

				return;
			}

			string strResult = result as string;

			// For example "<Branch/>\0abc" gives tokens[0] "<Branch/>" and tokens[1] "abc".
			string[] tokens = strResult.Split(new char[]{'\0'});

			if (Branches[branchName].BranchObject.TransactionManager != null)
			{
				Branches[branchName].BranchObject.TransactionManager.Validated -= new ValroTro.Aom.Transactions.Manager.onValidatedDelegate(TransactionManager_Validated);
			}

			if (Branches[branchName].BranchType == BranchType.Provider)
			{
				Branches[branchName].BranchObject.Changing -= new AomObjectBase.onChangeDelegate(BranchObject_Changing);
				Branches[branchName].BranchObject.InternalValidating -= new AomObjectBase.onChangeDelegate(BranchObject_InternalValidating);
			}

			try
			{
				Branches[branchName].BranchObject.ParseXml(tokens[0]);
			}
			catch (Exception e)
			{
				parseError = e;
			}

			if (Branches[branchName].BranchType == BranchType.Provider)
			{
				Branches[branchName].BranchObject.Changing += BranchObject_Changing;
				Branches[branchName].BranchObject.InternalValidating += BranchObject_InternalValidating;
			}

			if (Branches[branchName].BranchObject.TransactionManager != null)
			{
				Branches[branchName].BranchObject.TransactionManager.Validated += new ValroTro.Aom.Transactions.Manager.onValidatedDelegate(TransactionManager_Validated);
			}

			if (parseError != null)
			{
				OnConnectionStateChanged(parseError);

				return;
			}

			// Stored after parsing; later single-value pushes for this branch send this cookie.
			Branches[branchName].BranchCookie = tokens[1];
		}

		/// <summary>
		/// For provider branches, a change carrying MethodArgs is turned into an agent task, and
		/// the resulting monitor is handed back through the args so the caller can track it.
		/// Scheduling failures are routed to OnConnectionStateChanged.
		/// </summary>
		private void BranchObject_InternalValidating(AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			MethodArgs mArgs = eventArgs as MethodArgs;

			try
			{
				TaskMonitor taskMon = ScheduleTask(mArgs.Task);

				mArgs.TaskMonitor = taskMon;
			}
			catch (Exception e)
			{
				OnConnectionStateChanged(e);
			}
		}

		/// <summary>
		/// Sends a consumer branch's whole XML to the agent, after refusing provider branches and
		/// any branch whose transaction manager reports business rule violations.
		/// </summary>
		public void Upload(string branchName)
		{
			if (!IsConnected)
			{
				OnConnectionStateChanged(this, ConnectionManagerState.Error, ConnectionManagerWellKnownError.LiveApplicationNotConnected, new AomApplicationException("ERROR: You must be connected before you can call Upload. "));
				return;
			}

			if (Branches.ContainsKey(branchName) == false)
			{
				throw new AomApplicationException("ERROR: '" + branchName + "' is not a known branch in the Application. Examine the Branches collection of the Application to determine what you can Upload and Download. ");
			}

			if (Branches[branchName].BranchType == BranchType.Provider)
			{
				throw new AomApplicationException("ERROR: '" + branchName + "' can not be Uploaded - only Downloaded. ");
			}

			if (Branches[branchName].BranchObject.TransactionManager != null)
			{
				BusinessRuleViolations violations = Branches[branchName].BranchObject.TransactionManager.DetermineBusinessRuleViolations();

				if (violations.Count > 0)
				{
					throw new AomBusinessRuleViolationException("ERROR: " + "Unable to upload branch '" + branchName + "' because of Business Rule Violations: \r\n" + violations.ToString(), violations);
				}
			}

			Type targetType = this.LiveApplication.GetType();

			object[] parameters = new object[4];

			parameters[0] = Branches[branchName].BranchNameOnAgent;
			parameters[1] = Branches[branchName].BranchNameOnAgent;
			// The XML comes from the LiveApplication member named like the branch, read by
			// reflection; the Branches key is that member name.
			parameters[2] = (targetType.InvokeMember(branchName, BindingFlags.GetField | BindingFlags.GetProperty, null, this.LiveApplication, null) as AomObjectBase).Xml;
			// An empty cookie is sent here, unlike single-value pushes that send the stored one;
			// the cookie returned replaces the stored one.
			parameters[3] = "";

			object result = null;

			try
			{
				result = ConnectedObject.GetType().InvokeMember("DoSetProperty", System.Reflection.BindingFlags.InvokeMethod, null, ConnectedObject, parameters);
			}
			catch (Exception e)
			{
				OnConnectionStateChanged(e);

				return;
			}

			Branches[branchName].BranchCookie = result.ToString();
		}

		/// <summary>
		/// True only while a COM Application object is held; TearDown clears it.
		/// </summary>
		public bool IsConnected
		{
			get { return (ConnectedObject != null);} 
		}

		/// <summary>
		/// Sends the task object's XML to the agent's ScheduleTask and wraps the identifier string
		/// the agent returns in a TaskMonitor bound to this manager.
		/// </summary>
		public TaskMonitor ScheduleTask(AomObjectBase taskObject)
		{
			if (taskObject == null)
			{
				throw new ArgumentNullException("taskObject");
			}

			if (!IsConnected)
			{
				throw new InvalidOperationException("ERROR: You are not connected to an Agent. You must be connected to an Agent before you can schedule a task. ");
			}

			string strTaskGuid;

			// Any failure reading or normalizing the Identifier member becomes an
			// ArgumentException.
			try
			{
				strTaskGuid = taskObject.GetType().InvokeMember("Identifier", BindingFlags.GetField | BindingFlags.GetProperty, null, taskObject, null) as string;
				ValroTro.Aom.Schema.GUID.CreateGUIDStringFromString(strTaskGuid.ToString(), out strTaskGuid);
			}
			catch (Exception e)
			{
				throw new ArgumentException("ERROR: The taskObject does not implement the Identifier property or there was a problem retrieving it. ", e);
			}

			object[] parameters;

			try
			{
				parameters = new object[1];

				parameters[0] = taskObject.Xml;

				strTaskGuid = ConnectedObject.GetType().InvokeMember("ScheduleTask", System.Reflection.BindingFlags.InvokeMethod, null, ConnectedObject, parameters) as string;
			}
			catch (Exception e)
			{
				// The failure is reported and then rethrown, so the caller still gets the
				// exception even when a subscriber absorbed it.
				OnConnectionStateChanged(e);

				throw e;
			}

			return new TaskMonitor(strTaskGuid, this);
		}

		/// <summary>
		/// Asks the agent for a task's state and parses the returned context XML. Returns null when
		/// the agent call fails and a ConnectionStateChanged subscriber absorbs the failure.
		/// </summary>
		public ExecutingTaskContext QueryTask(string taskGuid)
		{
			if (taskGuid == null)
			{
				throw new ArgumentNullException("taskGuid");
			}

			if (!IsConnected)
			{
				throw new InvalidOperationException("ERROR: You are not connected to an Agent. You must be connected to an Agent before you can query a task. ");
			}

			string strContextXml = "";

			object[] parameters;

			try
			{
				parameters = new object[1];

				parameters[0] = taskGuid;

				strContextXml = ConnectedObject.GetType().InvokeMember("QueryTask", System.Reflection.BindingFlags.InvokeMethod, null, ConnectedObject, parameters) as string;
			}
			catch (Exception e)
			{
				OnConnectionStateChanged(e);

				return null;
			}

			return ExecutingTaskContext.ParseContextXml(strContextXml);
		}

		#endregion

		#region ILiveConnectionManager Interface Methods

		/// <summary>
		/// The parameterless form downloads all provider and consumer branches and then pushes
		/// changes automatically.
		/// </summary>
		void ILiveConnectionManager.Connect()
		{
			Connect(InitialSynchronizationMode.Download, ConnectionUpdateMode.Automatic);
		}

		void ILiveConnectionManager.Connect(InitialSynchronizationMode syncMode, ConnectionUpdateMode updateMode)
		{
			Connect(syncMode, updateMode);
		}

		void ILiveConnectionManager.Connect(string connectionString, InitialSynchronizationMode syncMode, ConnectionUpdateMode updateMode)
		{
			Connect(connectionString, syncMode, updateMode);
		}

		void ILiveConnectionManager.Disconnect()
		{
			Disconnect();
		}

		void ILiveConnectionManager.Download(string branchName)
		{
			Download(branchName);
		}

		void ILiveConnectionManager.Upload(string branchName)
		{
			Upload(branchName);
		}

		/// <summary>
		/// Must run before any connect or branch call: it creates the empty Branches map, which
		/// fills only as PropertyChanged fires for branch fields.
		/// </summary>
		void ILiveConnectionManager.Initialize(LiveApplication liveApplication)
		{
			LiveApplication = liveApplication;

			Branches = new Dictionary<string, ComLiveConnectionManagerBranchState>();

			LiveApplication.PropertyChanged += new PropertyChangedEventHandler(LiveApplication_PropertyChanged);
		}

		TaskMonitor ILiveConnectionManager.ScheduleTask(AomObjectBase taskObject)
		{
			return ScheduleTask(taskObject);
		}

		ExecutingTaskContext ILiveConnectionManager.QueryTask(string taskGuid)
		{
			return QueryTask(taskGuid);
		}

		/// <summary>
		/// Rebuilds the Branches entry when a LiveApplication branch field changes. The old
		/// object's handlers are removed first so the replaced object stops pushing, then a
		/// fresh entry with no cookie is made. The field's attribute decides the role: provider
		/// branches get read-only and task handlers, consumer branches none; every branch with a
		/// transaction manager pushes validated changes.
		/// </summary>
		void LiveApplication_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ComLiveConnectionManagerBranchState br;

			Branches.TryGetValue(e.PropertyName, out br);

			if (br != null && br.BranchObject != null && br.BranchObject.TransactionManager != null)
			{
				br.BranchObject.TransactionManager.Validated -= new ValroTro.Aom.Transactions.Manager.onValidatedDelegate(TransactionManager_Validated);
			}

			if (br != null && br.BranchObject != null)
			{
				br.BranchObject.Changing -= new AomObjectBase.onChangeDelegate(BranchObject_Changing);
				br.BranchObject.InternalValidating -= new AomObjectBase.onChangeDelegate(BranchObject_InternalValidating);
			}

			br = new ComLiveConnectionManagerBranchState();

			br.BranchCookie = null;
			// PropertyName must name a field of the LiveApplication, since both this read and the
			// attribute lookup below go through fields.
			br.BranchObject = this.LiveApplication.GetType().InvokeMember(e.PropertyName, BindingFlags.GetField, null, LiveApplication, null) as AomObjectBase;

			Branches[e.PropertyName] = br;

			FieldInfo fi = this.LiveApplication.GetType().GetField(e.PropertyName);

			Type pAttr = typeof(AomProviderBranchAttribute);

			object[] attributes = fi.GetCustomAttributes(pAttr, false);

			if (attributes.Length > 0)
			{
				AomProviderBranchAttribute pAttribute = attributes[0] as AomProviderBranchAttribute;

				Branches[e.PropertyName].BranchNameOnAgent = pAttribute.BranchNameOnAgent;
				Branches[e.PropertyName].BranchType = BranchType.Provider;

				Branches[e.PropertyName].BranchObject.Changing += BranchObject_Changing;
				Branches[e.PropertyName].BranchObject.InternalValidating += BranchObject_InternalValidating;
			}

			Type cAttr = typeof(AomConsumerBranchAttribute);

			attributes = fi.GetCustomAttributes(cAttr, false);

			// When both attributes are present the consumer one wins for name and type, while the
			// provider handlers stay attached.
			if (attributes.Length > 0)
			{
				AomConsumerBranchAttribute cAttribute = attributes[0] as AomConsumerBranchAttribute;

				Branches[e.PropertyName].BranchNameOnAgent = cAttribute.BranchNameOnAgent;
				Branches[e.PropertyName].BranchType = BranchType.Consumer;
			}

			if (Branches[e.PropertyName].BranchObject.TransactionManager != null)
			{
				Branches[e.PropertyName].BranchObject.TransactionManager.Validated += new ValroTro.Aom.Transactions.Manager.onValidatedDelegate(TransactionManager_Validated);
			}
		}

		/// <summary>
		/// Guards provider branches: any change whose args are not MethodArgs is rejected as
		/// read-only, and a method call is allowed only while connected because it will be
		/// scheduled as an agent task.
		/// </summary>
		void BranchObject_Changing(AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			MethodArgs mArgs = eventArgs as MethodArgs;

			if (mArgs == null)
			{
				throw new AomApplicationException("ERROR: You have tried to modify a read-only branch. This branch is read-only. ");
			}

			if (!IsConnected)
			{
				throw new AomApplicationException("ERROR: You have tried to schedule a task but you are not connected to an Agent. ");
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The handler's bool result decides whether an Error is absorbed (true) or thrown by
		/// OnConnectionStateChanged (false).
		/// </summary>
		public event onConnectionStateChangedDelegate ConnectionStateChanged;

		/// <summary>
		/// Keyed by the LiveApplication member name, which is also the first token of change paths.
		/// </summary>
		protected Dictionary<string, ComLiveConnectionManagerBranchState> Branches;

		/// <summary>
		/// A counter rather than a flag, so nested suspensions restore correctly; propagation
		/// happens only at zero.
		/// </summary>
		protected int SuspendPropagationCount;
		private ConnectionUpdateMode m_updateMode;

		public ConnectionUpdateMode UpdateMode
		{
			get { return m_updateMode; }
			set
			{
				// Unknown is rejected here just as in Connect.
				if (value == ConnectionUpdateMode.Unknown)
				{
					throw new AomApplicationException("ERROR: The UpdateMode was not valid. ");
				}

				m_updateMode = value;
			}
		}

		protected readonly string ComProgId;
		/// <summary>
		/// The agent's Application object, reached only through late-bound reflection calls; null
		/// means disconnected.
		/// </summary>
		protected object ConnectedObject;
		protected LiveApplication LiveApplication;

		#endregion
	}
}
