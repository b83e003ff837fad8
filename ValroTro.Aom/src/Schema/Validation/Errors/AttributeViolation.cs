/*
 * Kinds of attribute check failure: overflow, type mismatch or constraint violation.
 */
namespace ValroTro.Aom.Schema.Validation.Errors
{
	public enum AttributeViolation
	{
		None,
		Overflow,
		TypeMismatch,
		ConstraintViolation
	}
}
