/*
 * Models the agent's runtime as an AOM object. It has one boolean attribute for whether
 * virtualization is on, two lazily created child objects for running processes and statistics, and
 * six commands. Each command's Begin method packs its arguments into strings and hands them to a
 * static task-constructor delegate, which the host must register first. It then raises the
 * changing and changed events and returns the task monitor that the delegate left on the
 * arguments. The plain-named methods wrap these and block until the task finishes, while the
 * property setters raise the same events inside a transaction when a manager exists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Tasks;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.Attributes; 
using Action = ValroTro.Aom.Events.Action;
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace ElteTro
{
	[AomXmlClass(FullyQualifiedName = "ElteTro.Runtime")]
	public class Runtime : AomObject
	{
		#region Object Factory
		
		/// <summary>
		/// When both are set, ManufactureInstance builds the named type from this assembly instead
		/// of Runtime. They are static, so the choice applies to every later instance.
		/// </summary>
		public static System.Reflection.Assembly SubClassAssembly = null;
		public static string  SubClassName		= null;
		
		protected Runtime()	{}

		/// <summary>
		/// Through reflection it calls the subclass's own static ManufactureInstance with a null
		/// argument array, so that method must take no parameters and return a Runtime. An
		/// unresolved name makes the reflection call throw, and a result of another type leaves
		/// _rval null so Reset throws.
		/// </summary>
		public static Runtime ManufactureInstance()      
		{
			Runtime _rval = null;

			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
			  	System.Type type = SubClassAssembly.GetType(SubClassName, true);
				_rval = type.InvokeMember(
					"ManufactureInstance",  
					System.Reflection.BindingFlags.InvokeMethod,
				  	null, 
				  	null, 
				  	null) as Runtime;
			}
			else
			{
				// The constructor is protected, so code outside the class hierarchy gets instances
				// only through this factory.
				_rval = new Runtime();					
			}

			// Reset runs on both paths before the object is handed out, including for instances
			// built by a subclass factory.
			_rval.Reset();
			return _rval;
		}		
		#endregion			
		
		#region Public Properties
		
		#endregion
		#region Public Dirty Flag
		#endregion
		#region Attributes
				[System.ComponentModel.Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				return "ElteTro.Runtime";
			}
		}

		[System.ComponentModel.Category("Aom Schema Definition")]
		public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
		{
		    get
		    {
			return ElteTro.Schema.ElteTroSchema.Definition;
		    }
		}
        	/// <summary>
        	/// Stored values live in m_attributes under the short name, but schema defaults are
        	/// looked up under the qualified name "ElteTro.Runtime.VirtualizationEnabledStatus".
        	/// </summary>
        	[AomXmlAttribute()]
        	public Boolean VirtualizationEnabledStatus 
        	{
            	    get 
            	    {
	    	        Object _rval = null;
	    	        // Until the first set, the value comes from the static schema's default. For
	    	        // example, a default of "false" converts to false. Only a stored value skips
	    	        // this lookup.
	    	        if(!m_attributes.TryGetValue("VirtualizationEnabledStatus", out _rval))
	    	        {
		
			    AomAttribute aomattrib = null;
			    if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Runtime.VirtualizationEnabledStatus", out aomattrib))
			    {
                	        return Convert.ToBoolean(aomattrib.Default);
	        	    }
	        	    else
	        	    {
			        // The getter throws only when there is neither a stored value nor a schema
			        // entry; the setter tolerates that case.
			        throw new System.ApplicationException("ERROR: The attribute 'ElteTro.Runtime.VirtualizationEnabledStatus' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
	        	    }
        	        }
        	        return Convert.ToBoolean (_rval);
            	    }

            	    set 
            	    {
	    	        // The old value reported in the event uses the same fallback as the getter. If
	    	        // the schema has no entry, it stays null and nothing is thrown.
	    	        Object _oldvalue = null;
	    	        if(!m_attributes.TryGetValue("VirtualizationEnabledStatus", out _oldvalue))
	    	        {
			    AomAttribute aomattrib = null;
			    if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Runtime.VirtualizationEnabledStatus", out aomattrib))
			    {
                	        _oldvalue = Convert.ToBoolean(aomattrib.Default);
	        	    }
	        	
        	        }
        	        PropertyArgs _eventargs = new PropertyArgs(this, "VirtualizationEnabledStatus", true, value, _oldvalue);
        	        // OnChanging runs before the value is stored, so an exception from a changing
        	        // handler leaves the previous value in place.
        	        OnChanging(this, _eventargs);
        	        // The value is stored before the transaction starts. The catch below rolls
        	        // back the transaction and rethrows, but it does not itself restore the
        	        // previous value in m_attributes.
        	        m_attributes["VirtualizationEnabledStatus"] = value;

        	        // When a manager exists, the transaction spans only the changed notifications.
        	        // The order is BeginTransaction, then OnChanged and OnPropertyChanged, then
        	        // Commit; any exception leads to Rollback and a rethrow.
        	        Manager _transaction = TransactionManager;
        	        try
        	        {
	        	    if (_transaction != null)
	        	    {
	        	        _transaction.BeginTransaction();
	        	    }
	        	    // The same args object reaches both events, and its Type is set to Set only
	        	    // before OnChanged.
	        	    _eventargs.Type = Action.Set;
	        	    OnChanged(this, _eventargs);
	        	    OnPropertyChanged("VirtualizationEnabledStatus");
	        	    if (_transaction != null)
	        	    {
	        	        _transaction.Commit();
	        	    }
        	        }
        	        catch (Exception ex)
        	        {
		    	    if (_transaction != null)
		            {
		    	        _transaction.Rollback();
		    	    }
		    	    throw ex;
        	        }
            	    }
        	}
		#endregion
		#region Sub Objects
		[AomXmlObject()]
		[System.ComponentModel.Browsable(false)]
		public RunningProcessCollection RunningProcesses 
		{
		    get 
		    {
			// Reading never returns null. The first read creates an empty collection through its
			// factory, stores it and subscribes to it as a child, and every later read returns
			// that same instance.
			Object _rval = null;
			if(m_objects.TryGetValue("RunningProcesses", out _rval))
			{
			    return (RunningProcessCollection)_rval;
			}

			RunningProcessCollection runningprocesses =	RunningProcessCollection.ManufactureInstance();
			m_objects["RunningProcesses"] = runningprocesses;
			SubscribeToChildObject("RunningProcesses", runningprocesses);
			return runningprocesses;
		    }
		    set 
		    {

		    	// An object that is already owned cannot be attached here. Null is allowed and
		    	// detaches the current collection.
		    	if (value != null && value.IsOwned)
			{
			     throw new AomObjectAlreadyOwnedException();
			}
			
			Object _oldvalue = null;
			m_objects.TryGetValue("RunningProcesses", out _oldvalue);
			PropertyArgs _eventargs = new PropertyArgs(this, "RunningProcesses", true, value, _oldvalue);
			OnChanging(this, _eventargs);
			// Only an existing child is unsubscribed, so the first assignment skips this step.
			if (_oldvalue != null)
			{
			     UnsubscribeFromChildObject("RunningProcesses");
			}
			m_objects["RunningProcesses"] = value;
			// A null value removes the key instead of storing null, so the next read of the getter
			// builds a fresh empty collection.
			if (value == null)
			{
			    m_objects.Remove("RunningProcesses");
			}
			if (value != null)
			{
			     SubscribeToChildObject("RunningProcesses", value);
			}
			Manager _transaction = TransactionManager;
	        	try
	      		{
		    	    if (_transaction != null)
			        {
		    		_transaction.BeginTransaction();
		    	    }
		    	    _eventargs.Type = Action.Set;
		    	    OnChanged(this, _eventargs);
		    	    OnPropertyChanged("RunningProcesses");
		    	    if (_transaction != null)
		    	    {
		    		_transaction.Commit();
		    	    }
	        	}
	        	catch (Exception ex)
	        	{
		    	    if (_transaction != null)
		    	    {
		    		_transaction.Rollback();
		    	    }
		    	    throw ex;
	        	}
		    }
		}
		[AomXmlObject()]
		[System.ComponentModel.Browsable(false)]
		public WaveStats Stats 
		{
		    // Follows the same lazy-creation, ownership, null-removal and transaction rules as
		    // RunningProcesses, keyed by "Stats" in m_objects.
		    get 
		    {
			Object _rval = null;
			if(m_objects.TryGetValue("Stats", out _rval))
			{
			    return (WaveStats)_rval;
			}

			WaveStats stats =	WaveStats.ManufactureInstance();
			m_objects["Stats"] = stats;
			SubscribeToChildObject("Stats", stats);
			return stats;
		    }
		    set 
		    {

		    	if (value != null && value.IsOwned)
			{
			     throw new AomObjectAlreadyOwnedException();
			}
			
			Object _oldvalue = null;
			m_objects.TryGetValue("Stats", out _oldvalue);
			PropertyArgs _eventargs = new PropertyArgs(this, "Stats", true, value, _oldvalue);
			OnChanging(this, _eventargs);
			if (_oldvalue != null)
			{
			     UnsubscribeFromChildObject("Stats");
			}
			m_objects["Stats"] = value;
			if (value == null)
			{
			    m_objects.Remove("Stats");
			}
			if (value != null)
			{
			     SubscribeToChildObject("Stats", value);
			}
			Manager _transaction = TransactionManager;
	        	try
	      		{
		    	    if (_transaction != null)
			        {
		    		_transaction.BeginTransaction();
		    	    }
		    	    _eventargs.Type = Action.Set;
		    	    OnChanged(this, _eventargs);
		    	    OnPropertyChanged("Stats");
		    	    if (_transaction != null)
		    	    {
		    		_transaction.Commit();
		    	    }
	        	}
	        	catch (Exception ex)
	        	{
		    	    if (_transaction != null)
		    	    {
		    		_transaction.Rollback();
		    	    }
		    	    throw ex;
	        	}
		    }
		}
		#endregion
        #region LaunchProcess

	[AomMethod(Name = "LaunchProcess")]
        public ValroTro.Aom.Tasks.TaskMonitor BeginLaunchProcess(string ApplicationPath, bool Restricted)
	{
	    // Arguments go out in two forms, both as strings: a dictionary keyed by parameter name and
	    // a list in declaration order. For example, Restricted true becomes "True".
	    Dictionary<string, string> param = new Dictionary<string, string>();
            List<string> paramList = new List<string>();
	
	       	// A null ApplicationPath throws NullReferenceException here, before any delegate or
	       	// event runs.
	       	param.Add("ApplicationPath", ApplicationPath.ToString());
		paramList.Add(ApplicationPath.ToString());
	
		param.Add("Restricted", Restricted.ToString());
		paramList.Add(Restricted.ToString());
	

	    // A registered task constructor is required. Until the host subscribes to
	    // LaunchProcessTaskConstructor, every call fails here before any event is raised.
	    if (_launchProcessTaskConstructor == null)
	    {
		throw new System.InvalidOperationException("ERROR: Unable to construct task for LaunchProcess because programmer has not provided it. ");
	    }

	    MethodArgs _eventargs = new MethodArgs(this, true, param, paramList, "LaunchProcess");
	    // The delegate runs synchronously before the events. Whatever TaskMonitor it leaves on the
	    // args is what this method returns, possibly null.
	    _launchProcessTaskConstructor(this, _eventargs);

	    try
	    {
		// Listeners see OnChanging first, then Type switches to Invoke for OnChanged. An exception
		// from either reaches the caller after the task has already been constructed.
		OnChanging(this, _eventargs);
		_eventargs.Type = Action.Invoke;
		OnChanged(this, _eventargs);
	    }
	    catch (Exception ex)
	    {
		throw ex;
	    }

	    return _eventargs.TaskMonitor;
        }
        /// <summary>
        /// Blocking form. If the task constructor left no monitor, it returns null at once;
        /// otherwise it waits for completion and returns the same monitor, from which callers read
        /// the outcome.
        /// </summary>
        public ValroTro.Aom.Tasks.TaskMonitor LaunchProcess(string ApplicationPath, bool Restricted)
        {
	    ValroTro.Aom.Tasks.TaskMonitor taskMonitor = this.BeginLaunchProcess(ApplicationPath, Restricted);
	    if (taskMonitor == null)
	    {
		return null;
	    }
	    taskMonitor.WaitForCompletion();
	    return taskMonitor;
        }
        #endregion

        #region LaunchProcessNative

	/// <summary>
	/// Follows the same sequence as BeginLaunchProcess with only ApplicationPath. It uses its own
	/// task constructor, so registering one for LaunchProcess does not make this method work.
	/// </summary>
	[AomMethod(Name = "LaunchProcessNative")]
        public ValroTro.Aom.Tasks.TaskMonitor BeginLaunchProcessNative(string ApplicationPath)
	{
	    Dictionary<string, string> param = new Dictionary<string, string>();
            List<string> paramList = new List<string>();
	
	       	param.Add("ApplicationPath", ApplicationPath.ToString());
		paramList.Add(ApplicationPath.ToString());
	

	    if (_launchProcessNativeTaskConstructor == null)
	    {
		throw new System.InvalidOperationException("ERROR: Unable to construct task for LaunchProcessNative because programmer has not provided it. ");
	    }

	    MethodArgs _eventargs = new MethodArgs(this, true, param, paramList, "LaunchProcessNative");
	    _launchProcessNativeTaskConstructor(this, _eventargs);

	    try
	    {
		OnChanging(this, _eventargs);
		_eventargs.Type = Action.Invoke;
		OnChanged(this, _eventargs);
	    }
	    catch (Exception ex)
	    {
		throw ex;
	    }

	    return _eventargs.TaskMonitor;
        }
        /// <summary>
        /// Returns null without waiting when no monitor was produced; otherwise it blocks until the
        /// native launch task completes.
        /// </summary>
        public ValroTro.Aom.Tasks.TaskMonitor LaunchProcessNative(string ApplicationPath)
        {
	    ValroTro.Aom.Tasks.TaskMonitor taskMonitor = this.BeginLaunchProcessNative(ApplicationPath);
	    if (taskMonitor == null)
	    {
		return null;
	    }
	    taskMonitor.WaitForCompletion();
	    return taskMonitor;
        }
        #endregion

        #region SetUIProcess

	/// <summary>
	/// The process identifier is sent as its decimal string, so 4321 becomes "4321". The rest
	/// follows the BeginLaunchProcess sequence with its own task constructor.
	/// </summary>
	[AomMethod(Name = "SetUIProcess")]
        public ValroTro.Aom.Tasks.TaskMonitor BeginSetUIProcess(uint ProcessIdentifier)
	{
	    Dictionary<string, string> param = new Dictionary<string, string>();
            List<string> paramList = new List<string>();
	
	       	param.Add("ProcessIdentifier", ProcessIdentifier.ToString());
		paramList.Add(ProcessIdentifier.ToString());
	

	    if (_setUIProcessTaskConstructor == null)
	    {
		throw new System.InvalidOperationException("ERROR: Unable to construct task for SetUIProcess because programmer has not provided it. ");
	    }

	    MethodArgs _eventargs = new MethodArgs(this, true, param, paramList, "SetUIProcess");
	    _setUIProcessTaskConstructor(this, _eventargs);

	    try
	    {
		OnChanging(this, _eventargs);
		_eventargs.Type = Action.Invoke;
		OnChanged(this, _eventargs);
	    }
	    catch (Exception ex)
	    {
		throw ex;
	    }

	    return _eventargs.TaskMonitor;
        }
        /// <summary>
        /// Blocks until the task completes, or returns null when the task constructor supplied no
        /// monitor.
        /// </summary>
        public ValroTro.Aom.Tasks.TaskMonitor SetUIProcess(uint ProcessIdentifier)
        {
	    ValroTro.Aom.Tasks.TaskMonitor taskMonitor = this.BeginSetUIProcess(ProcessIdentifier);
	    if (taskMonitor == null)
	    {
		return null;
	    }
	    taskMonitor.WaitForCompletion();
	    return taskMonitor;
        }
        #endregion

        #region ResetStats

	/// <summary>
	/// Takes no arguments, so the dictionary and list go out empty, yet the task constructor and
	/// both events still run. The Stats child object is not touched here; only the task and the
	/// event handlers see the request.
	/// </summary>
	[AomMethod(Name = "ResetStats")]
        public ValroTro.Aom.Tasks.TaskMonitor BeginResetStats()
	{
	    Dictionary<string, string> param = new Dictionary<string, string>();
            List<string> paramList = new List<string>();
	
		
	    if (_resetStatsTaskConstructor == null)
	    {
		throw new System.InvalidOperationException("ERROR: Unable to construct task for ResetStats because programmer has not provided it. ");
	    }

	    MethodArgs _eventargs = new MethodArgs(this, true, param, paramList, "ResetStats");
	    _resetStatsTaskConstructor(this, _eventargs);

	    try
	    {
		OnChanging(this, _eventargs);
		_eventargs.Type = Action.Invoke;
		OnChanged(this, _eventargs);
	    }
	    catch (Exception ex)
	    {
		throw ex;
	    }

	    return _eventargs.TaskMonitor;
        }
        /// <summary>
        /// Returns null without waiting when no monitor exists; otherwise it waits for the reset
        /// task to finish.
        /// </summary>
        public ValroTro.Aom.Tasks.TaskMonitor ResetStats()
        {
	    ValroTro.Aom.Tasks.TaskMonitor taskMonitor = this.BeginResetStats();
	    if (taskMonitor == null)
	    {
		return null;
	    }
	    taskMonitor.WaitForCompletion();
	    return taskMonitor;
        }
        #endregion

        #region ResetAllSandboxes

	/// <summary>
	/// Takes no arguments, so it sends empty parameter collections, and it requires
	/// ResetAllSandboxesTaskConstructor to be registered.
	/// </summary>
	[AomMethod(Name = "ResetAllSandboxes")]
        public ValroTro.Aom.Tasks.TaskMonitor BeginResetAllSandboxes()
	{
	    Dictionary<string, string> param = new Dictionary<string, string>();
            List<string> paramList = new List<string>();
	
		
	    if (_resetAllSandboxesTaskConstructor == null)
	    {
		throw new System.InvalidOperationException("ERROR: Unable to construct task for ResetAllSandboxes because programmer has not provided it. ");
	    }

	    MethodArgs _eventargs = new MethodArgs(this, true, param, paramList, "ResetAllSandboxes");
	    _resetAllSandboxesTaskConstructor(this, _eventargs);

	    try
	    {
		OnChanging(this, _eventargs);
		_eventargs.Type = Action.Invoke;
		OnChanged(this, _eventargs);
	    }
	    catch (Exception ex)
	    {
		throw ex;
	    }

	    return _eventargs.TaskMonitor;
        }
        /// <summary>
        /// Blocks on the returned monitor unless it is null.
        /// </summary>
        public ValroTro.Aom.Tasks.TaskMonitor ResetAllSandboxes()
        {
	    ValroTro.Aom.Tasks.TaskMonitor taskMonitor = this.BeginResetAllSandboxes();
	    if (taskMonitor == null)
	    {
		return null;
	    }
	    taskMonitor.WaitForCompletion();
	    return taskMonitor;
        }
        #endregion

        #region SetVirtualizationEnabledStatus

	/// <summary>
	/// Enabled is sent as "True" or "False". This method does not write the
	/// VirtualizationEnabledStatus attribute; it only raises a method invocation, so the attribute
	/// changes only when something assigns that property.
	/// </summary>
	[AomMethod(Name = "SetVirtualizationEnabledStatus")]
        public ValroTro.Aom.Tasks.TaskMonitor BeginSetVirtualizationEnabledStatus(bool Enabled)
	{
	    Dictionary<string, string> param = new Dictionary<string, string>();
            List<string> paramList = new List<string>();
	
	       	param.Add("Enabled", Enabled.ToString());
		paramList.Add(Enabled.ToString());
	

	    if (_setVirtualizationEnabledStatusTaskConstructor == null)
	    {
		throw new System.InvalidOperationException("ERROR: Unable to construct task for SetVirtualizationEnabledStatus because programmer has not provided it. ");
	    }

	    MethodArgs _eventargs = new MethodArgs(this, true, param, paramList, "SetVirtualizationEnabledStatus");
	    _setVirtualizationEnabledStatusTaskConstructor(this, _eventargs);

	    try
	    {
		OnChanging(this, _eventargs);
		_eventargs.Type = Action.Invoke;
		OnChanged(this, _eventargs);
	    }
	    catch (Exception ex)
	    {
		throw ex;
	    }

	    return _eventargs.TaskMonitor;
        }
        /// <summary>
        /// Returns null when no monitor was produced; otherwise it waits for the task and returns
        /// the finished monitor.
        /// </summary>
        public ValroTro.Aom.Tasks.TaskMonitor SetVirtualizationEnabledStatus(bool Enabled)
        {
	    ValroTro.Aom.Tasks.TaskMonitor taskMonitor = this.BeginSetVirtualizationEnabledStatus(Enabled);
	    if (taskMonitor == null)
	    {
		return null;
	    }
	    taskMonitor.WaitForCompletion();
	    return taskMonitor;
        }
        #endregion


		#region onTaskConstructor events
		
		/// <summary>
		/// Task constructors are static, so one registration serves every Runtime instance. Add and
		/// remove are synchronized, which for static members locks on the Runtime type, so
		/// concurrent subscriptions do not lose each other. Several handlers combine into one
		/// multicast delegate that runs in subscription order.
		/// </summary>
		public static event onInvokeMethodDelegate LaunchProcessTaskConstructor
		{
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      add { _launchProcessTaskConstructor += value; }
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      remove { _launchProcessTaskConstructor -= value; }
		}

		/// <summary>
		/// Null until a handler is added. The matching Begin method throws
		/// InvalidOperationException while it is null, including again after the last handler is
		/// removed.
		/// </summary>
		private static onInvokeMethodDelegate _launchProcessTaskConstructor = null;
		public static event onInvokeMethodDelegate LaunchProcessNativeTaskConstructor
		{
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      add { _launchProcessNativeTaskConstructor += value; }
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      remove { _launchProcessNativeTaskConstructor -= value; }
		}

		private static onInvokeMethodDelegate _launchProcessNativeTaskConstructor = null;
		public static event onInvokeMethodDelegate SetUIProcessTaskConstructor
		{
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      add { _setUIProcessTaskConstructor += value; }
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      remove { _setUIProcessTaskConstructor -= value; }
		}

		private static onInvokeMethodDelegate _setUIProcessTaskConstructor = null;
		public static event onInvokeMethodDelegate ResetStatsTaskConstructor
		{
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      add { _resetStatsTaskConstructor += value; }
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      remove { _resetStatsTaskConstructor -= value; }
		}

		private static onInvokeMethodDelegate _resetStatsTaskConstructor = null;
		public static event onInvokeMethodDelegate ResetAllSandboxesTaskConstructor
		{
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      add { _resetAllSandboxesTaskConstructor += value; }
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      remove { _resetAllSandboxesTaskConstructor -= value; }
		}

		private static onInvokeMethodDelegate _resetAllSandboxesTaskConstructor = null;
		public static event onInvokeMethodDelegate SetVirtualizationEnabledStatusTaskConstructor
		{
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      add { _setVirtualizationEnabledStatusTaskConstructor += value; }
		      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		      remove { _setVirtualizationEnabledStatusTaskConstructor -= value; }
		}

		private static onInvokeMethodDelegate _setVirtualizationEnabledStatusTaskConstructor = null;
		
		#endregion
		
		
        /// <summary>
        /// Returns the object's serialized XML rather than a type name, so logging or debugging
        /// shows its state.
        /// </summary>
        public override string ToString()
        {
		return Xml;
        }

	}
}
