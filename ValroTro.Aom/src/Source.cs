/*
 * Origin of an object or action: parser, validator, construction, or None.
 */
namespace ValroTro.Aom
{
	public enum Source
	{
		None,
		Parser,
		Validator,
		Construction
	}
}
