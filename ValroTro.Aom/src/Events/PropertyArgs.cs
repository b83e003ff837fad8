/*
 * Event arguments for a change to a simple value, carrying the old and new values and adding both
 * to the text description built by the base class.
 */
using System;
using System.ComponentModel;

namespace ValroTro.Aom.Events
{	
	/// <summary>
	/// AOM event argument supplied when a simple type value is set or changed.  The event type can either be recieved during
	/// transaction manager operations (i.e. before or after state is committed), or during a values before or after they 
	/// are set at the time the value is set. Propagation is most useful when recieved during write value operations which 
	/// allows derived objects know that a simple type subordinate object's state is changing.
	/// </summary>	
	public class PropertyArgs : AomEventArgsBase
	{
		public object	OldData;
		public object	NewData;		

		public PropertyArgs(AomObjectBase theSource, string thePath, bool propagate, object newData, object oldData) : 
			base() 
		{
			// Source and Sender are both set to the object whose value changes.
			Source			= theSource;
			Sender			= theSource;
			Path			= thePath;
			NewData			= newData;
			OldData			= oldData;
			Propagate		= propagate;

			// Every new instance is typed as OnBeforePropertyChanged, whatever the caller passes.
			Type = Action.OnBeforePropertyChanged;
		}

		override public string Description()
		{
			string desc = "";
			desc += base.Description();
			// Convert.ToString turns a null value into an empty string, so a missing value prints
			// as ''.
			desc += "OldData: '" + Convert.ToString(OldData) + "'\r\n";
			desc += "NewData: '" + Convert.ToString(NewData) + "'\r\n";
			return desc;
		}
	}
}
