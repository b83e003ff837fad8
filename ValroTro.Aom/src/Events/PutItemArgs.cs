/*
 * Event arguments for replacing the object at one index, typed OnBeforePutItem, carrying the
 * source, path, propagation flag, the index, and both the incoming and outgoing objects.
 */
using System;

namespace ValroTro.Aom.Events
{
	/// <summary>
	/// Summary description for PutItemArgs.
	/// </summary>
	public class PutItemArgs : AomEventArgsBase
	{
		public int				Index;

		public AomObjectBase	NewData;
		
		public AomObjectBase	OldData;

		public PutItemArgs(AomObjectBase theSource, string thePath, bool propagate, int index, AomObjectBase newObject, AomObjectBase oldObject) : base ()
		{
			// Track sender
			Source = theSource;

			// Track current path
			Path = thePath;

			Propagate = propagate;

			// Track new object
			Index = index;

			NewData = newObject;
			OldData = oldObject;

			Type = Action.OnBeforePutItem;
		}

		/// <summary>
		/// Appends the index, old object and new object, each on its own CRLF-terminated line,
		/// after the base description.
		/// </summary>
		public override string Description()
		{
			string description = "";

			description += base.Description();

			description += "Index: " + Convert.ToString(Index) + "\r\n";
			description += "OldData: " + Convert.ToString(OldData) + "\r\n";
			description += "NewData: " + Convert.ToString(NewData) + "\r\n";

			return description;
		}
	}
}
