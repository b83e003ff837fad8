/*
 * Event arguments for clearing a simple value, typed as OnBeforeClear, with the previous value
 * added to the description.
 */
using System;
using System.ComponentModel;

namespace ValroTro.Aom.Events
{	
	/// <summary>
	/// AOM event argument supplied when the value of a extended by a simple type is cleared. 
	/// The event type can either be received during transaction manager operations (i.e. before or after state is 
	/// committed), or during a values before or after clear method is invoked. Propagation is most useful when recieved 
	/// during write value operations which allows derived objects know that a simple type subordinate object's state is 
	/// changing.
	/// </summary>
	public class ClearArgs : AomEventArgsBase
	{
		/// <summary>
		/// The constructor does not set this field; it stays null unless assigned afterwards, and
		/// then Description prints it as ''.
		/// </summary>
		public object	OldData;

		public ClearArgs(AomObjectBase theSource, string thePath, bool propagate) : 
			base() 
		{
			Source			= theSource;
			Path			= thePath;
			Type			= Action.OnBeforeClear;
			Propagate		= propagate;
		}

		override public string Description()
		{
			string desc = "";
			desc += base.Description();
			desc += "OldData: '" + Convert.ToString(OldData) + "'\r\n";
			return desc;
		}
	}
}
