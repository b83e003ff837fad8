/*
 * Event arguments for XML parsing, typed OnBeforeParseXml, carrying source, path and propagation.
 * SourceString is left unset and SourceType starts at None until a caller fills them.
 */
using System;

namespace ValroTro.Aom.Events
{
/// <summary>
/// Summary description for ParseXmlArgs.
/// </summary>
public class ParseXmlArgs : AomEventArgsBase
{
	public ParseXmlSourceType SourceType;
	public string SourceString;

	public ParseXmlArgs(AomObjectBase theSource, string thePath, bool propagate)
	{
		// Track sender
		Source = theSource;

		// Track current path
		Path = thePath;

		Propagate = propagate;

		Type = Action.OnBeforeParseXml;

		// No additional context by default
		SourceType = ParseXmlSourceType.None;
	}
}
}
