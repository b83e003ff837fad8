/*
 * Event arguments for removing a run of collection items, typed OnBeforeRemoveCollection, with the
 * source object stored as both Source and Sender. Description appends the first index and the
 * removed list, rendered by Convert.ToString, after the base text.
 */
using System;

namespace ValroTro.Aom.Events
{
	/// <summary>
	/// Summary description for RemoveCollectionArgs.
	/// </summary>
	public class RemoveCollectionArgs : AomEventArgsBase
	{
		public System.Collections.IList OldItems;
		public int FirstIndex;

		public RemoveCollectionArgs(AomObjectBase theSource, string thePath, bool propagate, int firstIndex, System.Collections.IList oldItems)
		{
			FirstIndex = firstIndex;
			Source = theSource;
			Sender = theSource;
			OldItems = oldItems;
			Type = Action.OnBeforeRemoveCollection;
			Propagate = propagate;
		}

		public override string Description()
		{
			string description = "";

			description += base.Description();

			description += "FirstIndex:  '" + Convert.ToString(FirstIndex) + "'\r\n";
			description += "OldItems: '" + Convert.ToString(OldItems) + "'\r\n";

			return description;
		}
	}
}
