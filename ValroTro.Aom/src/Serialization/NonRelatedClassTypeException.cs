/*
 * Exception for parsed XML whose element names a class that cannot stand in for the expected
 * schema class. It keeps the element's type name, the expected class name and the schema in use as
 * public fields, so code that catches it can inspect them. The three-argument constructor fills
 * all three fields and builds the message from the two names. The parameterless and string
 * constructors leave all three fields null, so a catcher cannot rely on them being set.
 */
using System;

namespace ValroTro.Aom.Serialization
{
    /// <summary>
    /// This exception is thrown by the Validate procedure when a class was found
    /// as part of a transaction stream but it is not the correct class type. What
    /// we mean by this is if you do a Serializer.Read and instantiate some schema
    /// define class A, but the contents of the XmlTextReader contain a TagName that
    /// cannot be transformed into the class it is expecting (A).
    /// </summary>
    public class NonRelatedClassTypeException : ApplicationException
    {
        /// <summary>
        /// The name of the element (derived from the TagName in the xml
        /// file).
        /// </summary>
        public string ElementType;

        /// <summary>
        /// This is the name of the schema class that was expected. It is the
        /// class name that we are trying to read the transaction stream into.
        /// We are getting an exception because the TagName in the xml file that
        /// makes the class namespace isn't the name that we expected.
        /// </summary>
        public string ExpectedSchemaClassType;

        /// <summary>
        /// This is the schema definition we are using to do the instantiation. Not strictly
        /// needed, but provided for complete context in catching the error on the other side.
        /// </summary>
        public Schema.Definition Schema;

        /// <summary>
        /// Empty constructor for case where you want to write complicated code to initilize
        /// just the arguments you need.
        /// </summary>
        public NonRelatedClassTypeException() : base()
        {
        }	//end of default constructor

        /// <summary>
        /// Creates instance of NonRelatedClassTypeException based on a string.
        /// </summary>
        /// <param name="str">Details of what happened</param>
        public NonRelatedClassTypeException(string str) : base(str)
        {
        }	//end of constructor EXCEPTION

        /// <summary>
        /// This constructor is usually the one you would want to use use to new up an external
        /// NonRelatedClassTypeException instead of just using throw(); since this guy will supply some
        /// defaults for you and build a meaningful string out of what he knows. You can always write code
        /// to actually go back into the object and adjust things if you want different wording.
        /// </summary>
        /// <param name="elementType">This is the name of the element, this string is usually
        /// of TagName in the xml file, or you could derive it from a class name. It is used
        /// to supply diagnostic information. 
        /// </param>
        /// <param name="expectedSchemaClassType">This is the expected name of a schema
        /// class from the passed in schema. We supply a generated message from this as well 
        /// as the schema, even though this string and the schema class are both inherint in 
        /// the schema passed in as an argument to this constructor. We do this because it 
        /// allows us to provide a default generated message.
        /// </param>
        /// <param name="schema">This is the schema that defines schemaClassType. Also used
        /// to supply diagnostic information.
        /// </param>
        public NonRelatedClassTypeException(string elementType, string expectedSchemaClassType, Schema.Definition
            schema)
            :
            base("ERROR: The XML data being parsed is not of the expected type. The program is looking for a class related to '" + expectedSchemaClassType + "' but encountered an element of type '" + elementType + "' which is not related. ")
        {
            // The message is fixed by the base constructor before these fields are assigned, so
            // changing the fields later does not change Message. Example: elementType 'Ns.Other'
            // with expected class 'Ns.Base' gives a message saying a class related to 'Ns.Base'
            // was sought but an element of type 'Ns.Other' was found.
            ElementType = elementType;
            // The same expected class name that appears in the message, kept so code that catches
            // the exception can compare it without parsing the text.
            ExpectedSchemaClassType = expectedSchemaClassType;
            Schema = schema;
        }	//end of constructor NonRelatedClassTypeException()
    }	//end of class NonRelatedClassTypeException
}
