/*
 * Tracks one agent task by its identifier and holds the latest ExecutingTaskContext, which starts
 * as an empty None state with zero percent. Refresh asks the connection manager for a fresh
 * context and replaces the stored one under a lock. The state, percent and result properties all
 * read from whichever context was last stored.
 */
using System;
using ValroTro.Aom.BranchManagement;
using System.ComponentModel;
using System.Threading;
using ValroTro.Aom.Schema;

namespace ValroTro.Aom.Tasks
{
	public class TaskMonitor
	{
		public TaskMonitor(string strGuid, ILiveConnectionManager manager)
		{
			if (strGuid == null)
			{
				throw new ArgumentNullException("The GUID passed into the constructor is not known. ");
			}

			if (manager == null)
			{
				throw new ArgumentNullException("The manager passed to the constructor is null. ");
			}

			string strTaskGuid;

			// The identifier is normalized before storing, so every later query uses the
			// normalized form.
			GUID.CreateGUIDStringFromString(strGuid, out strTaskGuid);

			TaskGuid = strTaskGuid;

			ConnectionManager = manager;

			TaskContext = new ExecutingTaskContext(0, SchedulingState.None, "");
		}

		[Category("Task Monitor")]
		public readonly string TaskGuid;

		[Category("Task Monitor")]
		public readonly ILiveConnectionManager ConnectionManager;

		/// <summary>
		/// Read by WaitForCompletion and IsInError; WaitForCompletion sets it when a query throws.
		/// </summary>
		[Category("Task Monitor")]
		public Exception Exception;

		protected ExecutingTaskContext m_taskContext;

		[Category("Task Monitor")]
		public SchedulingState SchedulingState
		{
			get
			{
				return TaskContext.SchedulingState;
			}
		}

		[Category("Task Monitor")]
		public int PercentCompleted
		{
			get
			{
				return TaskContext.PercentCompleted;
			}
		}

		[Category("Task Monitor")]
		public string Result
		{
			get
			{
				return TaskContext.Result;
			}
		}

		public ExecutingTaskContext Refresh()
		{
			ExecutingTaskContext tokenContext = ConnectionManager.QueryTask(TaskGuid);

			TaskContext = tokenContext;

			return tokenContext;
		}

		/// <summary>
		/// Polls once a second until the task is Completed or NeverExecuted (true), or until
		/// Exception is set or a query throws (false).
		/// </summary>
		public bool WaitForCompletion()
		{
			try
			{
				while (true == true)
				{
					if (Exception != null)
					{
						return false;
					}

					if (SchedulingState == SchedulingState.Completed || SchedulingState == SchedulingState.NeverExecuted)
					{
						return true;
					}

					Refresh();

					Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Exception = e;
			}

			return false;
		}

		[Category("Task Monitor")]
		public bool IsCompleted
		{
			get
			{
				if (TaskContext.SchedulingState == SchedulingState.Completed ||
					TaskContext.SchedulingState == SchedulingState.NeverExecuted)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		[Category("Task Monitor")]
		public bool IsInError
		{
			get
			{
				if (Exception == null)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		[Category("Task Monitor")]
		public ExecutingTaskContext TaskContext
		{
			get
			{
				// Reads and writes both lock on this instance, so a polling thread and readers
				// share one stored context.
				Monitor.Enter(this);
				ExecutingTaskContext temp = m_taskContext;

				Monitor.Exit(this);

				return temp;
			}
			set
			{
				Monitor.Enter(this);
				m_taskContext = value;
				Monitor.Exit(this);
			}
		}
	}
}
