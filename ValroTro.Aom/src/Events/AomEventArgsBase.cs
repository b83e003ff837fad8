/*
 * Defines the shared event payload passed up the ownership tree. Handlers read and write its
 * public fields to learn the action, the sender, the originating object and the paths involved,
 * and to steer further handling through Handled, Propagate and ProvideOldData. Subclasses set
 * their own action Type and can extend Description.
 */
using System;

namespace ValroTro.Aom.Events
{
    /// <summary>
    /// Base class for providing event-related data.
    /// </summary>
    public class AomEventArgsBase : EventArgs
    {
        /// <summary>
        /// Provides information about the action being performed on a Aom object.
        /// </summary>
        public Action Type;

        /// <summary>
        /// Sender of the Aom event.
        /// </summary>
        public AomObjectBase Sender;

        /// <summary>
        /// Initiator of the Aom event.
        /// </summary>
        public AomObjectBase Source;

        /// <summary>
        /// Indicates the path of the attribute/object being modified relative to the Sender.
        /// The path is formed as follows: ObjectName.AttributeName
        /// </summary>
        public string Path;
        /// <summary>
        /// Indicates the fully qualified path (starting from the TransactionManager) of the attribute/object being modified relative to the TransactionManager.
        /// </summary>
        public string FullPath;
        /// <summary>
        /// Indicates the original fully qualified path (starting from the TransactionManager) of the attribute/object being modified relative to the TransactionManager.
        /// </summary>
        public string FullOriginalPath;
        /// <summary>
        /// Indicates the original scope of fully qualified path (starting from the TransactionManager) of the attribute/object being modified relative to the TransactionManager.
        /// </summary>
        public string FullOriginalScopePath;
        /// <summary>
        /// Indicates the scope of fully qualified path (starting from the TransactionManager) of the attribute/object being modified relative to the TransactionManager.
        /// </summary>
        public string FullScopePath;

        /// <summary>
        /// If set to true, Aom acknowledges the handling of the event and no further propagation is made.
        /// </summary>
        public bool Handled;

        /// <summary>
        /// If set to true, Aom provides the most recent set of data related to the event being handled ('old data').
        /// </summary>
        public bool ProvideOldData;

        /// <summary>
        /// If set to false, Aom will not propagate the event further through the AOM-object tree.
        /// </summary>
        public bool Propagate;

        /// <summary>
        /// Create a new instance of the AomEventArgsBase class.
        /// </summary>
        public AomEventArgsBase()
        {
            // Stays Undefined until a subclass constructor assigns its own action; QueryPathArgs,
            // for example, sets OnQueryPath.
            Type = Action.Undefined;
            Handled = false;
            // New events ask for old data and allow propagation by default; a handler must clear
            // Propagate or set Handled to change that.
            ProvideOldData = true;
            Propagate = true;
            // All path strings start empty rather than null, so handlers can compare or append to
            // them without null checks.
            Path = "";
            FullPath = "";
            FullOriginalPath = "";
            FullOriginalScopePath = "";
            FullScopePath = "";
        }

        /// <summary>
        /// Returns a string describing the current event args object.
        /// </summary>
        /// <returns>A string describing the object.</returns>
        public virtual string Description()
        {
            // Only Type, Path and Propagate are reported, one per line with CRLF endings; a fresh
            // instance gives "Type: 'Undefined'", "Path: ''" and "Propagate: 'True'".
            string temp = "";
            temp += "Type: '" + Type + "'\r\n";
            temp += "Path: '" + Path + "'\r\n";
            temp += "Propagate: '" + Propagate + "'\r\n";
            return temp;
        }
    }
}
