/*
 * Event arguments for inserting a list of items into a collection at Index, typed
 * OnBeforeInsertCollection, with the source object stored as both Source and Sender. Description
 * appends Index and the new list, rendered by Convert.ToString, after the base text.
 */
using System;
using System.Collections;

namespace ValroTro.Aom.Events
{
	/// <summary>
	/// Summary description for InsertCollectionArgs.
	/// </summary>
	public class InsertCollectionArgs : AomEventArgsBase
	{
		public System.Collections.IList NewItems;
		public int	Index;

		public InsertCollectionArgs(AomObjectBase theSource, string thePath, bool propagate, int index, System.Collections.IList newItems)
		{
			Index = index;
			Source = theSource;
			Sender = theSource;
			NewItems = newItems;
			Type = Action.OnBeforeInsertCollection;
			Propagate = propagate;
		}

		public override string Description()
		{
			string description = "";

			description += base.Description();
			
			description += "Index:  '" + Convert.ToString(Index) + "'\r\n";
			description += "NewItems: '" + Convert.ToString(NewItems) + "'\r\n";

			return description;
		}
	}
}
