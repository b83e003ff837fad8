/*
 * Builds the agent's root object. The constructor creates the configuration, build-information,
 * scheduling-snapshot and runtime branches, then attaches a handler to each of six Runtime
 * task-constructor events. Each handler checks that the sender is a Runtime, makes a fresh task
 * through that task's factory, copies any named call parameters onto it and passes it back through
 * eventArgs.Task. The branch fields are readonly, so they are set once here and cannot be replaced
 * later. Property-change notices go out only after every branch exists and every handler is
 * attached.
 */
using ValroTro.Aom.BranchManagement;
using ValroTro.Aom.BranchManagement.Attributes;
using ElteTro.DataStructureManagers;

namespace ElteTro
{
    public class Application : LiveApplication
    {
        #region === Public Variables ==============================================
        /// <summary>
        /// Configuration is the only branch tagged as a consumer, and its instance comes from
        /// ConfigurationManager rather than from a factory of its own.
        /// </summary>
        [AomConsumerBranch( AomSchemaClassName="ElteTro.Configuration" , BranchNameOnAgent="Configuration" )]
        public readonly Configuration Configuration = null;
        
        [AomProviderBranch( AomSchemaClassName="ElteTro.BuildInformation" , BranchNameOnAgent="BuildInformation" )]
        public readonly BuildInformation BuildInformation = null;
        
        [AomProviderBranch( AomSchemaClassName="ElteTro.Runtime" , BranchNameOnAgent="Runtime" )]
        public readonly Runtime Runtime = null;
        
        [ AomProviderBranch( AomSchemaClassName="Scheduling.Debugging.SchedulingSnapshot" , BranchNameOnAgent="SchedulingControl" ) ]
        public readonly Scheduling.Debugging.SchedulingSnapshot SchedulingControl = null;
        
        /// <summary>
        /// Typed as IBranchManager and created first in the constructor, because the Configuration
        /// branch is taken from it.
        /// </summary>
        public readonly IBranchManager ConfigurationManager = null;
        #endregion === Public Variables =========================================
        
        #region === Public Constructor ============================================
        public Application()
            : base("ElteTro.Agent") 
        {
            // Must come before the next line. The 'as' cast leaves Configuration null if the
            // manager returns an instance of any other type.
            ConfigurationManager = new ConfigurationManager();
            Configuration = (ConfigurationManager.ManufactureInstance() as Configuration);
            BuildInformation = BuildInformation.ManufactureInstance();
            SchedulingControl = Scheduling.Debugging.SchedulingSnapshot.ManufactureInstance();
            Runtime = Runtime.ManufactureInstance();


            // Each handler answers its event by building one task and placing it in
            // eventArgs.Task. The handlers are attached only here, once per Runtime instance.
            Runtime.LaunchProcessTaskConstructor += new ValroTro.Aom.Tasks.onInvokeMethodDelegate(Runtime_LaunchProcessTaskConstructor);
            Runtime.SetUIProcessTaskConstructor += new ValroTro.Aom.Tasks.onInvokeMethodDelegate(Runtime_SetUIProcessTaskConstructor);
            Runtime.ResetStatsTaskConstructor += new ValroTro.Aom.Tasks.onInvokeMethodDelegate(Runtime_ResetStatsTaskConstructor);
            Runtime.ResetAllSandboxesTaskConstructor += new ValroTro.Aom.Tasks.onInvokeMethodDelegate(Runtime_ResetAllSandboxesTaskConstructor);
            Runtime.LaunchProcessNativeTaskConstructor += new ValroTro.Aom.Tasks.onInvokeMethodDelegate(Runtime_LaunchProcessNativeTaskConstructor);
            Runtime.SetVirtualizationEnabledStatusTaskConstructor += new ValroTro.Aom.Tasks.onInvokeMethodDelegate(Runtime_SetVirtualizationEnabledStatusTaskConstructor);

            // Raised only after all four branches are assigned and the handlers are attached, so a
            // listener reacting to these notices sees a complete object.
            this.OnPropertyChanged("Configuration");
            this.OnPropertyChanged("BuildInformation");
            this.OnPropertyChanged("SchedulingControl");
            this.OnPropertyChanged("Runtime");
        }

        void Runtime_SetVirtualizationEnabledStatusTaskConstructor(ValroTro.Aom.AomObjectBase sender, ValroTro.Aom.Events.MethodArgs eventArgs)
        {
            // Only the sender's type is checked. Anything that is not a Runtime, null included,
            // throws ArgumentException before a task is created.
            Runtime r = (sender as Runtime);
            
            if (r == null)
            {
                throw new System.ArgumentException("ERROR: 'sender' is exposed to be a ElteTro.ElteTroRuntimeInformation object. It is not. ");
            }

            Tasks.SetVirtualizationEnabledStatusTask t = Tasks.SetVirtualizationEnabledStatusTask.ManufactureInstance();
            // Convert.ToBoolean accepts the text 'true' or 'False' in any case, and a null value
            // gives false. Text such as '1' throws FormatException.
            t.Enabled = System.Convert.ToBoolean(eventArgs.NamedParameters["Enabled"]);
            // The handler returns nothing. The built task reaches the caller only through
            // eventArgs.Task.
            eventArgs.Task = t;
        }

        void Runtime_LaunchProcessNativeTaskConstructor(ValroTro.Aom.AomObjectBase sender, ValroTro.Aom.Events.MethodArgs eventArgs)
        {
            Runtime r = (sender as Runtime);
            
            if (r == null)
            {
                throw new System.ArgumentException("ERROR: 'sender' is exposed to be a ElteTro.ElteTroRuntimeInformation object. It is not. ");
            }

            Tasks.LaunchProcessNativeTask t = Tasks.LaunchProcessNativeTask.ManufactureInstance();
            // The path is copied unchanged. Unlike LaunchProcessTask, this task is given no
            // Restricted flag.
            t.Path = eventArgs.NamedParameters["ApplicationPath"];
            eventArgs.Task = t;
        }

        void Runtime_ResetAllSandboxesTaskConstructor(ValroTro.Aom.AomObjectBase sender, ValroTro.Aom.Events.MethodArgs eventArgs)
        {
            Runtime r = (sender as Runtime);
            
            if (r == null)
            {
                throw new System.ArgumentException("ERROR: 'sender' is exposed to be a ElteTro.ElteTroRuntimeInformation object. It is not. ");
            }

            // No named parameters are read, so the task goes back exactly as its factory reset it.
            eventArgs.Task = Tasks.ResetAllSandboxesTask.ManufactureInstance();
        }

        void Runtime_ResetStatsTaskConstructor(ValroTro.Aom.AomObjectBase sender, ValroTro.Aom.Events.MethodArgs eventArgs)
        {
            Runtime r = (sender as Runtime);
            
            if (r == null)
            {
                throw new System.ArgumentException("ERROR: 'sender' is exposed to be a ElteTro.ElteTroRuntimeInformation object. It is not. ");
            }

            eventArgs.Task = Tasks.ResetStatsTask.ManufactureInstance();
        }

        void Runtime_SetUIProcessTaskConstructor(ValroTro.Aom.AomObjectBase sender, ValroTro.Aom.Events.MethodArgs eventArgs)
        {
            Runtime r = (sender as Runtime);
            
            if (r == null)
            {
                throw new System.ArgumentException("ERROR: 'sender' is exposed to be a ElteTro.ElteTroRuntimeInformation object. It is not. ");
            }

            Tasks.SetUIProcessTask t = Tasks.SetUIProcessTask.ManufactureInstance();
            // Convert.ToUInt32 turns the text '1234' into 1234. A negative value such as '-5'
            // throws OverflowException, non-numeric text throws FormatException, and a null value
            // gives 0.
            t.PID = System.Convert.ToUInt32(eventArgs.NamedParameters["ProcessIdentifier"]);
            eventArgs.Task = t;
        }

        void Runtime_LaunchProcessTaskConstructor(ValroTro.Aom.AomObjectBase sender, ValroTro.Aom.Events.MethodArgs eventArgs)
        {
            Runtime r = (sender as Runtime);
            
            if (r == null)
            {
                throw new System.ArgumentException("ERROR: 'sender' is exposed to be a ElteTro.ElteTroRuntimeInformation object. It is not. ");
            }

            Tasks.LaunchProcessTask t = Tasks.LaunchProcessTask.ManufactureInstance();
            t.Path = eventArgs.NamedParameters["ApplicationPath"];
            // Converted the same way as Enabled in the virtualization handler, so a null
            // Restricted value sets Restricted to false.
            t.Restricted = System.Convert.ToBoolean(eventArgs.NamedParameters["Restricted"]);
            eventArgs.Task = t;
        }
        #endregion === Public Constructors ========================================
    }
}
