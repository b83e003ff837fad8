/*
 * Carries the details of a removal event: the removed item's key value and its prior data, plus
 * the source, sender, propagation flag and action type held by the base class.
 */
using System;

namespace ValroTro.Aom.Events
{
    /// <summary>
    /// Provides event information for events raised by the AOM when an <see cref="AomObjectBase"/> object has been, or is about to be,
    /// removed from the aom object tree.
    /// </summary>
    public class RemoveArgs : AomEventArgsBase
    {
        /// <summary>
        /// If the AomObject or attribute is null, this field contains the prior value on changes and null on additions.
        /// </summary>
        public object OldData;
        /// <summary>
        /// This field contains the obect removed
        /// </summary>
        public object KeyValue;

        /// <summary>
        /// Initializes a new instance of the RemoveArgs class
        /// </summary>
        /// <param name="theSource">The <see cref="AomObjectBase"/> object that raise the event.</param>
        /// <param name="thePath">The path of the original calling AOM object (with key values for children).</param>
        /// <param name="propagate">Indicates whether the event is to be propagated up the object tree</param>
        /// <param name="keyValue">The KeyValue associated with the object being removed.</param>
        /// <param name="oldData">The old value of the attribute or Null if the <see cref="AomObjectBase"/> object has been removed.</param>
        public RemoveArgs(AomObjectBase theSource, string thePath, bool propagate, object keyValue, object oldData)
        {
            // Source and Sender get the same object, so the event starts at the object it
            // describes.
            KeyValue = keyValue;
            Source = theSource;
            Sender = theSource;
            OldData = oldData;
            // The action is fixed at OnBeforeRemove; no constructor argument changes it.
            Type = Action.OnBeforeRemove;
            Propagate = propagate;
        }

        /// <summary>
        /// Provides a string description of the of these event aguments.
        /// </summary>
        /// <returns></returns>
        public override string Description()
        {
            string result = "";

            // The base class's description comes first, and the two removal fields are appended,
            // each on its own CRLF-terminated line.
            result += base.Description();

            // Convert.ToString turns a null KeyValue or OldData into an empty string, so nulls
            // print as ''.
            result += "KeyValue:'" + Convert.ToString(KeyValue) + "'\r\n";
            result += "OldData: '" + Convert.ToString(OldData) + "'\r\n";

            return result;
        }
    }
}
