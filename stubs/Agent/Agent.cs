/*
 * Stand-in for the sandboxing agent, the COM server "ElteTro.Agent" that can't be had here. It has
 * only the members 001's ComLiveConnectionManager calls. Each branch is kept as XML (made and read
 * with 005's classes) in a folder on disk, ELTETRO_AGENT_DIR or else ElteTro/Agent under the
 * user's local application data, with its cookie beside it, so every instance sees one agent.
 * Scheduled tasks run on a worker thread and are remembered by this instance for QueryTask.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using ValroTro.Aom;
using ValroTro.Aom.BranchManagement;
using ValroTro.Aom.Tasks;
using ElteTro.DataStructureManagers;
using ElteTro.Schema;
using ElteTro.Tasks;

namespace ElteTro.Agent
{
	[ComVisible(true)]
	[ProgId("ElteTro.Agent")]
	public class Agent
	{
		private readonly AgentApplication _application = new AgentApplication();

		public AgentApplication Application
		{
			get { return _application; }
		}
	}

	public class AgentApplication
	{
		/// <summary>
		/// Context XML of each task scheduled through this instance, by task id.
		/// </summary>
		private readonly Dictionary<Guid, string> _tasks = new Dictionary<Guid, string>();

		/// <summary>
		/// Guards the branch files against this process's own threads.
		/// </summary>
		private static readonly object FilesLock = new object();

		public string DoGetPropertyEx(string branch, string path, string options)
		{
			lock (FilesLock)
			{
				string cookie;
				AomObjectBase obj = Load(branch, out cookie);
				Runtime runtime = obj as Runtime;
				// Sandboxed processes are listed only while they run.
				if (runtime != null && Unlist(runtime, false))
				{
					cookie = Save(branch, runtime);
				}
				return obj.Xml + "\0" + cookie;
			}
		}

		/// <summary>
		/// Replaces a whole branch (path is the branch name) and returns its new cookie. An empty
		/// cookie sets unconditionally; any other that is not the branch's current one fails with
		/// 0x80020003, the branch having been changed by a third party.
		/// </summary>
		public string DoSetProperty(string branch, string path, string value, string cookie)
		{
			if (path != branch)
			{
				throw new NotSupportedException("ERROR: This agent sets whole branches only. ");
			}
			lock (FilesLock)
			{
				string current;
				Load(branch, out current);
				if (!string.IsNullOrEmpty(cookie) && cookie != current)
				{
					throw new COMException("ERROR: The branch '" + branch + "' was changed by a third party. ", unchecked((int)0x80020003));
				}
				return Save(branch, Parse(value));
			}
		}

		public string ScheduleTask(string taskXml)
		{
			AomObjectBase task = Parse(taskXml);
			Guid id = Guid.NewGuid();
			SetContext(id, SchedulingState.Queued, 0, "");
			ThreadPool.QueueUserWorkItem(delegate { Run(id, task); });
			return id.ToString("B");
		}

		public string QueryTask(string taskGuid)
		{
			lock (_tasks)
			{
				return _tasks[new Guid(taskGuid)];
			}
		}

		private void Run(Guid id, AomObjectBase task)
		{
			SetContext(id, SchedulingState.Executing, 0, "");
			string result;
			try
			{
				lock (FilesLock)
				{
					result = Execute(task);
				}
			}
			catch (Exception e)
			{
				result = "ERROR: " + e.Message;
			}
			SetContext(id, SchedulingState.Completed, 100, result);
		}

		private void SetContext(Guid id, SchedulingState state, int percent, string result)
		{
			XElement context = new XElement("TaskContext",
				new XAttribute("PercentCompleted", percent),
				new XAttribute("TaskSchedulingState", state),
				new XAttribute("Result", result));
			lock (_tasks)
			{
				_tasks[id] = context.ToString();
			}
		}

		/// <summary>
		/// Does what the task names and returns its result text.
		/// </summary>
		private static string Execute(AomObjectBase task)
		{
			if (task is SetUIProcessTask)
			{
				File.WriteAllText(Path.Combine(Folder, "UIProcess"), ((SetUIProcessTask)task).PID.ToString());
				return "";
			}
			if (task is LaunchProcessNativeTask)
			{
				return Process.Start(((LaunchProcessNativeTask)task).Path).Id.ToString();
			}

			string cookie;
			Runtime runtime = (Runtime)Load("Runtime", out cookie);
			string result = "";
			if (task is SetVirtualizationEnabledStatusTask)
			{
				runtime.VirtualizationEnabledStatus = ((SetVirtualizationEnabledStatusTask)task).Enabled;
				// Turning off ends the sandboxed programs, as the tray's question says.
				if (!runtime.VirtualizationEnabledStatus)
				{
					Unlist(runtime, true);
				}
			}
			else if (task is LaunchProcessTask)
			{
				// Restricted can't be had here: the program runs with this process's rights.
				string path = ((LaunchProcessTask)task).Path;
				Process process = Process.Start(path);
				RunningProcess listed = RunningProcess.ManufactureInstance();
				listed.PID = (uint)process.Id;
				listed.ImageFilename = path;
				runtime.RunningProcesses.Add(listed);
				result = process.Id.ToString();
			}
			else if (task is ResetAllSandboxesTask)
			{
				Unlist(runtime, true);
			}
			else if (task is ResetStatsTask)
			{
				WaveStats stats = WaveStats.ManufactureInstance();
				stats.LastResetTimeStamp = (ulong)DateTime.UtcNow.ToFileTimeUtc();
				runtime.Stats = stats;
			}
			else
			{
				throw new NotSupportedException("ERROR: Unknown task '" + task.AomSchemaClassName + "'. ");
			}
			Save("Runtime", runtime);
			return result;
		}

		/// <summary>
		/// Removes the sandboxed processes that have ended, or all of them, ending them, when
		/// kill is set. Returns whether any was removed.
		/// </summary>
		private static bool Unlist(Runtime runtime, bool kill)
		{
			bool removed = false;
			for (int i = runtime.RunningProcesses.Count - 1; i >= 0; i--)
			{
				RunningProcess listed = (RunningProcess)runtime.RunningProcesses[i];
				bool running;
				try
				{
					Process process = Process.GetProcessById((int)listed.PID);
					running = !process.HasExited;
					if (running && kill)
					{
						process.Kill();
						process.WaitForExit(5000);
					}
				}
				catch (ArgumentException)
				{
					running = false;
				}
				if (kill || !running)
				{
					runtime.RunningProcesses.Remove(i);
					removed = true;
				}
			}
			return removed;
		}

		private static string Folder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("ELTETRO_AGENT_DIR");
				if (string.IsNullOrEmpty(folder))
				{
					folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.Combine("ElteTro", "Agent"));
				}
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		private static AomObjectBase Load(string branch, out string cookie)
		{
			string file = Path.Combine(Folder, branch + ".xml");
			if (!File.Exists(file))
			{
				Save(branch, New(branch));
			}
			cookie = File.ReadAllText(Path.Combine(Folder, branch + ".cookie"));
			return Parse(File.ReadAllText(file));
		}

		/// <summary>
		/// Writes the branch and gives it a new cookie, which it returns. Runtime's count of running
		/// processes is set to the number of sandboxed programs it lists.
		/// </summary>
		private static string Save(string branch, AomObjectBase obj)
		{
			Runtime runtime = obj as Runtime;
			if (runtime != null)
			{
				runtime.Stats.Processes.Running = (ulong)runtime.RunningProcesses.Count;
			}
			string cookie = Guid.NewGuid().ToString();
			File.WriteAllText(Path.Combine(Folder, branch + ".xml"), obj.Xml);
			File.WriteAllText(Path.Combine(Folder, branch + ".cookie"), cookie);
			return cookie;
		}

		/// <summary>
		/// Makes the object that the XML's root element names and reads the XML into it.
		/// </summary>
		private static AomObjectBase Parse(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			AomObjectBase obj = ElteTroSchema.Definition.ManufactureInstance(document.DocumentElement.Name);
			obj.ParseXml(xml);
			return obj;
		}

		/// <summary>
		/// A branch as a new agent has it: empty configuration, sandboxing on, this build's names.
		/// </summary>
		private static AomObjectBase New(string branch)
		{
			switch (branch)
			{
				case "Configuration":
					return ((IBranchManager)new ConfigurationManager()).ManufactureInstance();
				case "BuildInformation":
					Assembly build = typeof(Agent).Assembly;
					BuildInformation info = BuildInformation.ManufactureInstance();
					info.Company = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(build, typeof(AssemblyCompanyAttribute))).Company;
					info.Product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(build, typeof(AssemblyProductAttribute))).Product;
					info.Version = build.GetName().Version.ToString();
					return info;
				case "Runtime":
					Runtime runtime = Runtime.ManufactureInstance();
					runtime.VirtualizationEnabledStatus = true;
					return runtime;
				case "SchedulingControl":
					return Scheduling.Debugging.SchedulingSnapshot.ManufactureInstance();
			}
			throw new ArgumentException("ERROR: Unknown branch '" + branch + "'. ", "branch");
		}
	}
}
