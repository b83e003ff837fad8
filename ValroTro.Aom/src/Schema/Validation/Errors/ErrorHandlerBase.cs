/*
 * Abstract callbacks that a validator calls on invalid object types, clashing ids or keys, and
 * invalid attribute or enum values; each returns a bool.
 */
using ValroTro.Aom.Schema.Structures;


namespace ValroTro.Aom.Schema.Validation.Errors
{
    public abstract class ErrorHandlerBase
    {
        public abstract bool OnInvalidObjectType(ValidatorContext context, AomObject objectDefinition, string elementType, string id);

        public abstract bool OnClashingObjectId(ValidatorContext context, string id);

        /// <summary>
        /// Overrides must assign valueToUse on every return path, as C# requires for out
        /// parameters.
        /// </summary>
        public abstract bool OnInvalidAttribute(ValidatorContext context, AomAttribute attributeDefinition, string attributeValue, AttributeViolation violationReason, out string valueToUse);

        public abstract bool OnInvalidEnum(ValidatorContext context, AomClass classDefinition, AomEnum enumDefinition, string enumValue, out string valueToUse);

        public abstract bool OnClashingKeyedItem(ValidatorContext context, AomClass classDefinition, AomClass elementTypeClassDefinition, string keyValue);
    }
}
