/*
 * Contract and supporting types for a connection to a live application. A manager is initialized
 * with a LiveApplication and connects with an optional connection string, an initial
 * synchronization direction and an update mode. It moves named branches with Download and Upload,
 * and schedules tasks by object or queries them by GUID string. State changes go through
 * ConnectionStateChanged, whose handlers receive the manager, the new state, a well-known error
 * code and any exception, and return a bool.
 */
using System;
using System.Net.Sockets;
using System.Windows;

using ValroTro.Aom.Events;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Tasks;
using ValroTro.Aom.Transactions;

using ValroTro.Aom.Generic;

namespace ValroTro.Aom.BranchManagement
{
	public delegate bool onConnectionStateChangedDelegate(object sender, ILiveConnectionManager mgr, ConnectionManagerState state, ConnectionManagerWellKnownError wellKnownError, System.Exception e);

	public enum ConnectionManagerState
	{
		None,
		Connected,
		Disconnected,
		Error
	}

	public enum ConnectionManagerWellKnownError
	{
		None,
		LiveApplicationStateChange,
		LiveApplicationNotReachable,
		LiveApplicationNotConnected
	}

	public enum InitialSynchronizationMode
	{
		None,
		Download,
		Upload
	}

	public enum ConnectionUpdateMode
	{
		None,
		Automatic,
		Manual,
		Unknown
	}

	public interface ILiveConnectionManager
	{
		void Connect();
		void Connect(InitialSynchronizationMode syncMode, ConnectionUpdateMode updateMode);
		void Connect(string connectionString, InitialSynchronizationMode syncMode, ConnectionUpdateMode updateMode);
		void Disconnect();

		void Download(string branchName);
		void Upload(string branchName);

		void Initialize(LiveApplication liveApplication);

		ValroTro.Aom.Tasks.TaskMonitor ScheduleTask(AomObjectBase taskObject);
		ValroTro.Aom.Tasks.ExecutingTaskContext QueryTask(string taskGuid);

ConnectionUpdateMode UpdateMode					{ get; set; }

		event	onConnectionStateChangedDelegate	ConnectionStateChanged;
	}
}
