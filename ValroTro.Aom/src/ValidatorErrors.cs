/*
 * Records and exceptions for schema checking. ValidatorErrorBase carries the path of a problem and
 * a Source telling which stage found it; each subclass adds the details of one kind of error and
 * sets Source to Validator or Parser. Constructors first run base(path), which sets Source to
 * None, and the subclass body then overwrites it, so that order decides the final Source.
 * AomChangingCancelledException carries the event arguments of a change that was cancelled
 * together with a reason.
 */
using System;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;

namespace ValroTro.Aom
{
	#region AomChangingCancelledException class

	/// <summary>
	/// Internal exception that pairs a text reason with the event arguments of the cancelled
	/// change; the reason is not passed to the base message, so read Reason rather than Message.
	/// </summary>
	internal class AomChangingCancelledException : ApplicationException
	{		
		public string					Reason;
		public Events.AomEventArgsBase	CancelledEventArgs;

		public AomChangingCancelledException(string strReason, Events.AomEventArgsBase eventArgs)
		{
            Reason = strReason;
			CancelledEventArgs = eventArgs;
		}
	}
	#endregion	
	
	# region Validation Error Classes
	/// <summary>
	/// Validator specific error work
	/// </summary>
	public class ValidatorErrorBase
	{
		/// <summary>
		/// Path stays null when the parameterless constructor is used.
		/// </summary>
		public string Path;
		public Source Source;

		public ValidatorErrorBase()
		{
			// None marks an error not yet tied to a stage; every subclass replaces it after this
			// runs.
			Source	= Source.None;
		}

		public ValidatorErrorBase(string path)
		{
			Path	= path;
			Source	= Source.None;
		}
	}

	public class AomSchemaValidateErrorInvalidObjectType : ValroTro.Aom.ValidatorErrorBase
	{
		public string				Id;
		public string				ElementType;
		public AomObject			ObjectDefinition;
		
		public AomSchemaValidateErrorInvalidObjectType()
		{
			// Parameterless constructors like this one set only Source; Path and the detail fields
			// stay null until assigned.
			Source	= Source.Validator;
		}
		
		public AomSchemaValidateErrorInvalidObjectType(string path, string id, string elementType, AomObject objectDefinition) : base(path)
		{
			// The constructor arguments are stored as given, with no checks.
			Id							= id;
			ElementType					= elementType;
			ObjectDefinition			= objectDefinition;
			Source						= Source.Validator;
		}
	}

	public class AomSchemaValidateErrorOnClashingObjectId : ValroTro.Aom.ValidatorErrorBase
	{
		public string			Id;
		public AomSchemaValidateErrorOnClashingObjectId()
		{
			Source	= Source.Validator;
		}

		public AomSchemaValidateErrorOnClashingObjectId(string path, string id) : base(path)
		{
			Id			= id;
			Source		= Source.Validator;
		}
	}

	public class AomSchemaValidateErrorOnInvalidAttribute : ValidatorErrorBase
	{
		public AomAttribute						AttributeDefinition;
		public string							AttributeValue;
		/// <summary>
		/// ViolationReason holds the kind of attribute rule broken, and CorrectValueToUse the value
		/// passed as correctedValueToUse, which may be null.
		/// </summary>
		public Schema.Validation.Errors.AttributeViolation	ViolationReason;
		public string							CorrectValueToUse;

		public AomSchemaValidateErrorOnInvalidAttribute()
		{
			Source	= Source.Validator;
		}
		
		public AomSchemaValidateErrorOnInvalidAttribute(	string									path, 
															AomAttribute							attributeDefinition, 
															string									attributeValue, 
															Schema.Validation.Errors.AttributeViolation violationReason,
															string									correctedValueToUse) : base(path)
		{
			AttributeDefinition		= attributeDefinition;
			AttributeValue			= attributeValue;
			ViolationReason			= violationReason;
			CorrectValueToUse		= correctedValueToUse;
			Source					= Source.Validator;
		}
	}

	public class AomSchemaValidateErrorOnInvalidEnum : ValidatorErrorBase
	{
		public AomEnum			EnumDefinition;
		public string			EnumValue;
		public AomEnumeration	EnumerationDefinition;
		public string			CorrectValueToUse;

		public AomSchemaValidateErrorOnInvalidEnum()
		{
			Source	= Source.Validator;
		}
		
		public AomSchemaValidateErrorOnInvalidEnum(	string			path, 
													AomEnum			enumDefinition, 
													string			enumValue, 
													AomEnumeration	enumerationDefinition, 
													string			correctedValue) : base(path)
		{
			EnumDefinition			= enumDefinition;
			EnumValue				= enumValue;
			EnumerationDefinition	= enumerationDefinition;
			// CorrectValueToUse is filled from the correctedValue argument.
			CorrectValueToUse		= correctedValue;
			Source					= Source.Validator;
		}
	}

	public class AomSchemaValidateErrorOnClashingKeyedItem : ValidatorErrorBase
	{
		public AomClass		ClassDefinition;
		public AomClass		ElementTypeClassDefinition;
		public string		KeyValue;

		public AomSchemaValidateErrorOnClashingKeyedItem()
		{
			Source	= Source.Validator;
		}
		
		public AomSchemaValidateErrorOnClashingKeyedItem(string path, AomClass classDefinition, AomClass elementTypeClassDefinition, string keyValue) : base(path)
		{
			// Both class definitions and the key text are stored as given, with no checks.
			ClassDefinition				= classDefinition;
			ElementTypeClassDefinition	= elementTypeClassDefinition;
			KeyValue					= keyValue;
			Source						= Source.Validator;
		}
	}
	
	public class AomSchemaParserErrorOnInvalidRootElementType : ValidatorErrorBase
	{		
		public string			ElementType;
		public string			ExpectedSchemaClassType;
		public Definition		Schema;
		
		/// <summary>
		/// Sets Path, Source, ElementType and ExpectedSchemaClassType; Schema stays null
		/// with this constructor.
		/// </summary>
		public AomSchemaParserErrorOnInvalidRootElementType(string path, string expectedType, string actualType) : base(path)
		{
			ElementType								= actualType;
			ExpectedSchemaClassType					= expectedType;
			Source									= Source.Parser;
		}
		
		public AomSchemaParserErrorOnInvalidRootElementType(	string path, 
															string elementType,
															string expectedSchemaClassType,
															Definition schema) : base(path)
		{
			ElementType								= elementType;
			ExpectedSchemaClassType					= expectedSchemaClassType;
			Schema									= schema;
			Source									= Source.Parser;
		}
	}

	public class AomSchemaParserErrorGeneric : ValidatorErrorBase
	{
        public Exception InnerException;

        /// <summary>
        /// Unlike the other errors, the stage comes from the caller and Path stays null, because
        /// the parameterless base constructor runs first and Source is then replaced.
        /// </summary>
        public AomSchemaParserErrorGeneric(Source source, Exception theException)
		{
			Source			= source;
			InnerException	= theException;
		}
	}
	# endregion
}
