/*
 * Carries the details of a method invocation event: the method name, its named and positional
 * parameters, and fields for an associated task and its monitor.
 */
using System;
using System.Collections.Generic;
using ValroTro.Aom.Tasks;

namespace ValroTro.Aom.Events
{
    /// <summary>
    /// Provides event information for events raised by the AOM when an <see cref="AomObjectBase"/> object has has a method invoked on it -
    /// or attempt is about to be made to invoke a method on it.
    /// </summary>
    public class MethodArgs : AomEventArgsBase
    {
        /// <summary>
        /// These three fields are set only by the constructor; readonly fixes the references, not
        /// the contents of the dictionary and the list.
        /// </summary>
        public readonly Dictionary<string, string> NamedParameters;
        public readonly List<string> ParameterList;
        public readonly string MethodName;

        /// <summary>
        /// Task and TaskMonitor are not set by the constructor and stay null until something
        /// assigns them.
        /// </summary>
        public AomObjectBase Task;
        public TaskMonitor TaskMonitor;        

        /// <summary>
        /// Initializes a new instance of the MethodArgs class
        /// </summary>
        /// <param name="theSource">The <see cref="AomObjectBase"/> object that raise the event.</param>
        /// <param name="propagate">Indicates whether the event is to be propagated up the object tree</param>
        /// <param name="namedParameters">The named parameters (if any).</param>
        /// <param name="parameterList">The list of unnamed (formal) parameters (if any).</param>
        /// <param name="methodName">The method name.</param>
        public MethodArgs(AomObjectBase theSource, bool propagate, Dictionary<string, string> namedParameters, List<string> parameterList, string methodName)
        {
            // Source and Sender are the same object.
            Source = theSource;
            Sender = theSource;
            NamedParameters = namedParameters;
            ParameterList = parameterList;
            MethodName = methodName;
            // The action is fixed at OnBeforeInvokeMethod.
            Type = Action.OnBeforeInvokeMethod;
            Propagate = propagate;
        }
    }
}
