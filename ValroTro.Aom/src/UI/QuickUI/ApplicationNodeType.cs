/*
 * Application node kinds: application, consumer, provider, or None.
 */
namespace ValroTro.Aom.UI.QuickUI
{
	public enum ApplicationNodeType 
	{
		None,
		Application,
		Consumer,
		Provider
	}
}
