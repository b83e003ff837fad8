/*
 * The configuration program's root object: ElteTro's object model with its connection to the
 * agent (ProgId "ElteTro.Agent"), as the views' host hands it to them.
 */
namespace ElteTro.Frontend
{
	public class Application : ElteTro.Application
	{
	}
}
