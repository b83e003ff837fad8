/*
 * Event arguments for inserting a single value, typed OnBeforeInsert. The new data, old data and
 * key value are held as untyped objects, and the source object fills both Source and Sender.
 */
using System;

namespace ValroTro.Aom.Events
{
	/// <summary>
	/// Summary description for InsertArgs.
	/// </summary>
	public class InsertArgs : AomEventArgsBase
	{
		public object OldData;
		public object NewData;
		public object KeyValue;

		public InsertArgs(AomObjectBase theSource, string thePath, bool propagate, object newData, object oldData, object keyValue)
		{
			KeyValue = keyValue;
			Source = theSource;
			Sender = theSource;
			NewData = newData;
			OldData = oldData;
			Type = Action.OnBeforeInsert;
			Propagate = propagate;
		}

		/// <summary>
		/// Lists the key, old data and new data, each in quotes on its own line, after the base
		/// text.
		/// </summary>
		public override string Description()
		{
			string description = "";

			description += base.Description();
			
			description += "KeyValue:'" + Convert.ToString(KeyValue) + "'\r\n";
			description += "OldData: '" + Convert.ToString(OldData) + "'\r\n";
			description += "NewData: '" + Convert.ToString(NewData) + "'\r\n";

			return description;
		}
	}
}
