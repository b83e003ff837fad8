/*
 * Carries a path query from an object up its owner tree; handlers on the way are meant to build
 * the answer in CurrentPath, which the querying object reads back once dispatch ends.
 */
using System;

namespace ValroTro.Aom.Events
{
    /// <summary>
    /// Provides information when an object's path is queried.
    /// </summary>
    public class QueryPathArgs : AomEventArgsBase
    {
        /// <summary>
        /// Property to store the current path of objects queried at each hierarchical level.
        /// </summary>
        public string CurrentPath;

        /// <summary>
        /// Creates a new instance of the QueryPathArgs class.
        /// </summary>
        /// <param name="theSource"></param>
        /// <param name="thePath"></param>
        /// <param name="propagate"></param>
        public QueryPathArgs(Aom.AomObjectBase theSource, string thePath, bool propagate)
        {
            // CurrentPath is not assigned here, so it stays null unless a handler fills it.
            Source = theSource;
            Path = thePath;
            Type = Action.OnQueryPath;
            Propagate = propagate;
        }

        /// <summary>
        /// Returns a string describing the current QueryPathArgs object.
        /// </summary>
        /// <returns>A string describing the object.</returns>
        public override string Description()
        {
            // Adds nothing to the base text, so CurrentPath never appears in the description.
            string temp = "";
            temp += base.Description();
            return temp;
        }
    }
}
