/*
 * Holds an immutable snapshot of a running task: percent done, scheduling state and a free-form
 * result string. ParseContextXml builds one from the attributes of the first element in an XML
 * snippet and uses defaults for any attribute that is missing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace ValroTro.Aom.Tasks
{
    /// <summary>
    /// Provides information to tasks that they are executing via dispatch
    /// </summary>
    public class ExecutingTaskContext
    {
        /// <summary>
        /// The percentage of the task execution process that has been completed
        /// </summary>
        public readonly int PercentCompleted;
        /// <summary>
        /// Provides information concerning how the task is being authorised to carry out the operation
        /// </summary>
        public readonly SchedulingState SchedulingState;
        /// <summary>
        /// Provides the task an opportunity to store some result of the operation
        /// </summary>
        public readonly string Result;

        /// <summary>
        /// Creates a new <see cref="ExecutingTaskContext"/> object.
        /// </summary>
        /// <param name="percentCompleted">Task process completion metric</param>
        /// <param name="ss">How much authorisation the task has to carry out the task</param>
        /// <param name="result">A general purpose result</param>
        public ExecutingTaskContext(int percentCompleted, SchedulingState ss, string result)
        {
            this.PercentCompleted = percentCompleted;
            this.SchedulingState = ss;
            this.Result = result;
        }

        /// <summary>
        /// Parse a string of XML into an <see cref="ExecutingTaskContext"/> object
        /// </summary>
        /// <param name="xmlContext">An XML snippet to parse</param>
        public static ExecutingTaskContext ParseContextXml(string xmlContext)
        {
            // Sanity check
            if (xmlContext == null)
            {
                // A null input is rejected at once; any other string goes to the XML reader.
                throw new ArgumentNullException("xmlContext");
            }

            // Collects attribute name/value pairs from the first element only.
            Dictionary<String, String> attributes = new Dictionary<string, string>();
            ExecutingTaskContext retVal = null;

            try
            {
                XmlTextReader reader = new XmlTextReader(new StringReader(xmlContext));
                // Clearing the resolver stops the reader from loading external entities or DTDs
                // while it parses the snippet.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // The loop stops at the first element whether or not it has attributes, so
                        // later and nested elements are never read.
                        if (!reader.HasAttributes)
                        {
                            break;
                        }
                        // Each attribute is stored under its own name, which must match exactly,
                        // for example "PercentCompleted", to be used below.
                        while (reader.MoveToNextAttribute())
                        {
                            attributes[reader.Name] = reader.Value;
                        }
                        break;
                    }
                }
                //some defaults for missing variables
                int percentCompleted = 0;
                SchedulingState ss = SchedulingState.None;
                string result = "";

                //set the defaults if required
                if (attributes.ContainsKey("PercentCompleted"))
                {
                    // A value that is not an integer makes Convert.ToInt32 throw, and that
                    // exception reaches the caller.
                    percentCompleted = Convert.ToInt32(attributes["PercentCompleted"]);
                }
                if (attributes.ContainsKey("TaskSchedulingState"))
                {
                    // Enum.Parse is case-sensitive and throws when the name is not a member of
                    // SchedulingState; a numeric string is also accepted.
                    ss = (SchedulingState)Enum.Parse(Type.GetType("ValroTro.Aom.Tasks.SchedulingState"), attributes["TaskSchedulingState"]);
                }
                if (attributes.ContainsKey("Result"))
                {
                    result = attributes["Result"];
                }

                // Example: an element with PercentCompleted="40" and Result="ok" but no
                // TaskSchedulingState attribute yields 40, SchedulingState.None and "ok".
                retVal = new ExecutingTaskContext(percentCompleted, ss, result);
            }
            catch (Exception e)
            {
                // Reader, conversion and enum errors are all passed on to the caller; none of them
                // is turned into a default value.
                throw e;
            }

            return retVal;
        }
    }
}
