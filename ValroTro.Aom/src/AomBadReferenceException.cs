/*
 * An exception that describes a reference attribute set to a value that does not name a valid
 * object of the referenced type. It records the path, the reference definition and the offending
 * value.
 */
using System;
using ValroTro.Aom.Schema.Structures;

namespace ValroTro.Aom
{
    public class AomBadReferenceException : ApplicationException
    {
        public readonly string Path;
        public readonly AomReference Reference;
        public readonly object PropertyValue;

        /// <summary>
        /// The base constructor is called without a message, so Message keeps the default
        /// ApplicationException text and the descriptive text is only available from ToString.
        /// </summary>
        public AomBadReferenceException(string path, AomReference reference, object propertyValue)
        {
            Reference = reference;
            Path = path;
            PropertyValue = propertyValue;
        }

        /// <summary>
        /// Builds the text from the stored fields. For example, attribute Owner at path
        /// Root.Item(2) with value x gives "ERROR: The 'Owner' at 'Root.Item(2)' was set to an
        /// invalid value ('x'). " followed by the sentence naming the required reference type.
        /// </summary>
        public override string ToString()
        {
            string errorString = "";
            errorString = "ERROR: The '" + Reference.AttributeName + "' at '" + Path + "' was set to an invalid value ('" + PropertyValue + "'). ";
            errorString += "You must reference a valid '" + Reference.ReferenceType + "' object instance. ";
            return errorString;
        }
    }
}
