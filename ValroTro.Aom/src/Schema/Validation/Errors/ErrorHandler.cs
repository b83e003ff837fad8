/*
 * Validator callbacks for each kind of schema violation: a wrong object type, a duplicate id, a
 * bad attribute value, a bad enum value and a duplicate collection key. Each handler builds a
 * warning message, appends it to the context's ErrorDescriptionList, adds a matching typed error
 * object to Errors, and writes the message to trace. Because every handler adds exactly one entry
 * to each list, the messages and error objects pile up in the context's shared ContextResult for
 * the caller to read once validation is done. The attribute and enum handlers also return a
 * replacement value through their out parameter. Every handler throws ArgumentNullException on a
 * null argument and always returns true, which by the documented contract means the validator is
 * to abort.
 */
using System;
using System.Text;
using System.Collections.Generic;

using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;

namespace ValroTro.Aom.Schema.Validation.Errors {
  /// <summary>
  /// The stub error handler class
  /// </summary>
  /// <remarks>
  /// This class's virtual methods are called viw callbacks from the Validator. Meanings are documented in the base class
  /// </remarks>
  public class ErrorHandler : ErrorHandlerBase {

    #region Constructors (1)

    // Public Constructors (1) 

    /// <summary>
    /// Initializes a new instance of the ErrorHandler class.
    /// </summary>
    public ErrorHandler()
      : base() {
    }

    #endregion Constructors

    #region Methods (5)

    /// <summary>
    /// Object 'id' / schema target conflict
    /// </summary>
    /// <param name="context">Validator context object</param>
    /// <param name="objectDefinition">A reference to the schema class this object is to be related to</param>
    /// <param name="elementType">The XML element alias of the offending object</param>
    /// <param name="id">The supplied 'id' for the object</param>
    /// <returns><b>true</b> if parsing is to abort</returns>
    public override Boolean OnInvalidObjectType(ValidatorContext context, AomObject objectDefinition, String elementType, string id) {
      #region Guards
      // The guards run before any side effect, so nothing is recorded or traced when an argument
      // is null.
      if (context == null) {
        throw new ArgumentNullException("context");
      }

      if (objectDefinition == null) {
        throw new ArgumentNullException("objectDefinition");
      }

      if (elementType == null) {
        throw new ArgumentNullException("elementType");
      }

      if (id == null) {
        throw new ArgumentNullException("id");
      }
      #endregion Guards

      StringBuilder debugMessage = new StringBuilder("");
      debugMessage.AppendFormat(
        "WARNING: An object with an 'id' of '{0}' at '{1}' is not related to the schema type '{2}'. " +
          "An object with that 'id' must be related to the specified schema type. ",
          id, context.Path, objectDefinition.FullyQualifiedTypeName);

      // The readable message and the typed error are added as a pair, so the two lists stay in
      // step for this call.
      context.ContextResult.ErrorDescriptionList.Add(debugMessage.ToString());

      context.ContextResult.Errors.Add(new AomSchemaValidateErrorInvalidObjectType(context.Path, id, elementType, objectDefinition));

      // This traces the last description, which is the one added just above.
      System.Diagnostics.Trace.WriteLine(
        context.ContextResult.ErrorDescriptionList[
          context.ContextResult.ErrorDescriptionList.Count - 1]);

      // Always true, so under the documented contract this violation always asks the validator to
      // abort.
      return true;
    }

    /// <summary>
    /// Two (or more) objects with the same 'id'
    /// </summary>
    /// <param name="context">Validator context object</param>
    /// <param name="id">The conflicting 'id'</param>
    /// <returns><b>true</b> if parsing is to abort</returns>
    public override Boolean OnClashingObjectId(ValidatorContext context, string id) {
      #region Guards
      if (context == null) {
        throw new ArgumentNullException("context");
      }

      if (id == null) {
        throw new ArgumentNullException("id");
      }
      #endregion Guards

      // Example: id "7" at path "Root.Users" gives a warning that the later object with id '7' has
      // been discarded.
      StringBuilder debugMessage = new StringBuilder("");
      debugMessage.AppendFormat(
        "WARNING: There are two objects with the same 'id' of '{0}' in the object at '{1}'. The later object has been discared. ",
        id, context.Path);

      System.Diagnostics.Trace.WriteLine(debugMessage.ToString());

      context.ContextResult.ErrorDescriptionList.Add(debugMessage.ToString());

      context.ContextResult.Errors.Add(new AomSchemaValidateErrorOnClashingObjectId(context.Path, id));

      return true;
    }

    /// <summary>
    /// Attribute value violation
    /// </summary>
    /// <param name="context">Validator context object</param>
    /// <param name="attributeDefinition">The schema definition of the offending attribute</param>
    /// <param name="attributeValue">The supplied offending value</param>
    /// <param name="violationReason">The reason for rejecting the supplied value</param>
    /// <param name="valueToUse">This string should be transformed into the <paramref name="attributeDefinition"/>'s 
    /// <i>type</i> and used when creating the object</param>
    /// <returns><b>true</b> if parsing is to abort</returns>
    public override Boolean OnInvalidAttribute(ValidatorContext context, AomAttribute attributeDefinition, String attributeValue, AttributeViolation violationReason, out string valueToUse) {
      #region Guards

      if (context == null) {
        throw new ArgumentNullException("context");
      }

      if (attributeDefinition == null) {
        throw new ArgumentNullException("attributeDefinition");
      }

      if (attributeValue == null) {
        throw new ArgumentNullException("attributeValue");
      }

      #endregion Guards

      // Given a value early so the out parameter is defined; it is replaced by the schema default
      // further down.
      valueToUse = "";

      StringBuilder debugMessage = new StringBuilder("");
      // The reason only picks the message wording; the recorded error and the replacement value
      // are the same in every case. Example: value "70000" for an "integer16" attribute Port whose
      // default is "80", reason Overflow, gives "...'70000' ... out of range for its 'integer16'
      // datatype. Using the default value '80' instead."
      switch (violationReason) {
        case AttributeViolation.Overflow:
          debugMessage.AppendFormat(
           "WARNING: The value '{0}' specified for attribute '{1}.{2}' is out of range for its '{3}' datatype. Using the default value '{4}' instead. ",
                  attributeValue, context.Path, attributeDefinition.Name, attributeDefinition.Type, attributeDefinition.Default);
          break;

        case AttributeViolation.TypeMismatch:
          debugMessage.AppendFormat(
               "WARNING: The value '{0}' specified for attribute '{1}.{2}' is invalid for its '{3}' datatype. Using the default value '{4}' instead. ",
                     attributeValue, context.Path, attributeDefinition.Name, attributeDefinition.Type, attributeDefinition.Default);
          break;

        // RecognizedProperties is filled only by AomAttribute.Sanitize; if it is null,
        // String.Format writes it as an empty string, so the constraint list comes out blank.
        case AttributeViolation.ConstraintViolation:
          debugMessage.AppendFormat(
               "WARNING: The value '{0}' specified for attribute '{1}.{2}' of datatype '{3}' violates a constraint specified in the schema. Using the default value '{4}' instead. Constraints are: {5}",
                  attributeValue, context.Path, attributeDefinition.Name, attributeDefinition.Type, attributeDefinition.Default, attributeDefinition.RecognizedProperties);
          break;

        // Reached for any AttributeViolation value not listed above; the message says the reason
        // could not be found but still records an error.
        default:
          // framework error
          debugMessage.AppendFormat(
            "FRAMEWORK ERROR: Unable to determine why the attribute at path '{0}.{1}' is not valid. ",
            context.Path, attributeDefinition.Name);
          break;
      }

      System.Diagnostics.Trace.WriteLine(debugMessage.ToString());

      context.ContextResult.ErrorDescriptionList.Add(debugMessage.ToString());

      // The typed error records the path, the definition, the rejected value, the reason and the
      // default that replaces it.
      context.ContextResult.Errors.Add(new AomSchemaValidateErrorOnInvalidAttribute(context.Path, attributeDefinition, attributeValue, violationReason, attributeDefinition.Default));

      // The caller gets the schema default for every reason, including the unknown case; if
      // Default was never set, this is null.
      valueToUse = attributeDefinition.Default;

      return true;
    }

    /// <summary>
    /// Enumeration specification violation
    /// </summary>
    /// <param name="context">Validator context object</param>
    /// <param name="classDefinition">The schema definition of the class with the offending enum value</param>
    /// <param name="enumDefinition">The schema definition of the offending enum value</param>
    /// <param name="enumValue">The supplied value to map to one of the <paramref name="enumDefinition"/>'s identifiers</param>
    /// <param name="valueToUse">This string should be transformed into the <paramref name="enumDefinition"/> 's <i>type</i> 
    /// and used when creating the object</param>
    /// <returns><b>true</b> if parsing is to abort</returns>
    /// <remarks>
    /// If this method returns <b>false</b>, the contents of <paramref name="valueToUse"/> will be replaced by the {<i>identifier</i>, <i>value</i>} pair
    /// referenced by the enum's <i>default</i> property (if it is assigned one). If the value referenced by the <i>default</i> property is wrong, the
    /// Validator will abort, so be sure to choose a default if you're going to use this method to disregard this error.
    /// </remarks>
    public override Boolean OnInvalidEnum(ValidatorContext context, AomClass classDefinition, AomEnum enumDefinition, String enumValue, out string valueToUse) {
      #region Guards
      if (context == null) {
        throw new ArgumentNullException("context");
      }

      if (classDefinition == null) {
        throw new ArgumentNullException("classDefinition");
      }

      if (enumDefinition == null) {
        throw new ArgumentNullException("enumDefinition");
      }

      if (enumValue == null) {
        throw new ArgumentNullException("enumValue");
      }
      #endregion Guards

      valueToUse = "";

      StringBuilder debugMessage = new StringBuilder("");

      AomEnumeration enumeration;
      // The bool that TryGetValue returns is not checked, so if the key is missing, enumeration
      // stays null and reading its Type below throws NullReferenceException.
      context.Schema.GetStaticSchema().Enumerations.TryGetValue(enumDefinition.FullyQualifiedTypeName, out enumeration);

      // For integer enumerations, the replacement is the identifier name whose numeric value
      // matches enumDefinition.Value, compared as strings. Example: identifiers {Low:1, High:2}
      // with Value 2 give "High"; if nothing matches, valueToUse stays an empty string.
      if (enumeration.Type == AomEnumerationType.Integer) {
        // we believe this to be a valid numeric enum reference, so we set the
        // enumValue to the enum name
        foreach (KeyValuePair<string, AomEnumerationIdentifier> pair in enumeration.Identifiers) {
          if (System.Convert.ToString(pair.Value.Value) == System.Convert.ToString(enumDefinition.Value)) {
            // found it in this enum family, set the value to it's corresponding string
            // ID
            valueToUse = pair.Key;
            break;
          }
        }
      }
      else {
        // For other enumeration types, the definition's value is used directly as its string form.
        valueToUse = Convert.ToString(enumDefinition.Value);
      }

      // The message reports valueToUse as the default identifier and lists enumeration.NameValues
      // as the valid choices.
      debugMessage.AppendFormat(
          "WARNING: The value '{0}' specified for enum '{1}.{2}' is not a valid identifier for the '{3}' enumeration. Using the default identifier '{4}' instead. Valid identifiers are: {5}",
              enumValue, context.Path, enumDefinition.Name, enumDefinition.FullyQualifiedTypeName, valueToUse, enumeration.NameValues);

      context.ContextResult.ErrorDescriptionList.Add(debugMessage.ToString());

      context.ContextResult.Errors.Add(new AomSchemaValidateErrorOnInvalidEnum(context.Path, enumDefinition, enumValue, enumeration, valueToUse));

      System.Diagnostics.Trace.WriteLine(debugMessage.ToString());

      return true;
    }

    /// <summary>
    /// Collection keyed item conflict
    /// </summary>
    /// <param name="context">Validator context object</param>
    /// <param name="classDefinition">The schema definition of the class being keyed</param>
    /// <param name="keyValue">The conflicting key</param>
    /// <returns><b>true</b> if parsing is to abort</returns>
    public override Boolean OnClashingKeyedItem(ValidatorContext context, AomClass classDefinition, AomClass elementTypeClassDefinition, string keyValue) {
      #region Guards
      if (context == null) {
        throw new ArgumentNullException("context");
      }

      if (classDefinition == null) {
        throw new ArgumentNullException("classDefinition");
      }

      if (elementTypeClassDefinition == null) {
        throw new ArgumentNullException("elementTypeClassDefinition");
      }

      if (keyValue == null) {
        throw new ArgumentNullException("keyValue");
      }
      #endregion Guards

      StringBuilder debugMessage = new StringBuilder("");
      // The message names classDefinition.Key, the key property; elementTypeClassDefinition is
      // recorded only in the typed error object.
      debugMessage.AppendFormat(
        "WARNING: The key property ('{0}') of an object in a keyed collection at '{1}' has a value of '{2}' but an object with that key already exists. The second object will be discarded. ",
        classDefinition.Key, context.Path, keyValue);

      context.ContextResult.ErrorDescriptionList.Add(debugMessage.ToString());

      context.ContextResult.Errors.Add(new AomSchemaValidateErrorOnClashingKeyedItem(context.Path, classDefinition, elementTypeClassDefinition, keyValue));

      System.Diagnostics.Trace.WriteLine(debugMessage.ToString());

      return true;
    }
    #endregion Methods
  }
}
