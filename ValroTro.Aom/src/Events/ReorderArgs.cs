/*
 * Event arguments for reordering items, carrying the moved indices as one string and the index
 * they move to, and adding both to the base description.
 */
using System;
using System.ComponentModel;

namespace ValroTro.Aom.Events
{	
	/// <summary>
	/// AOM event argument supplied when a value returned by an indexer property is set or changed.  In addition to the name
	/// and value data supplied by the base class, the index of the item changed is also returned.  The event type can 
	/// either be propagate during transaction manager operations (i.e. before or after state is committed), or during a 
	/// values before or after they are set at the time the value is set. Propagation is most useful when recieved during 
	/// write value operations which allows derived objects know that a simple type subordinate object's state is changing
	/// at a certain index, for example when listening to a string reference collection to be be used in a macine UI.
	/// </summary>
	public class ReorderArgs : AomEventArgsBase
	{
		/// <summary>
		/// Stored exactly as the caller gives it; this class does not parse the index list.
		/// </summary>
		public string Indices;
		public int TargetIndex;		

		public ReorderArgs(AomObjectBase theSource, string thePath, bool propagate, string indices, int targetIndex) : 
			base() 
		{
			Source			= theSource;
			Path			= thePath;
			// Propagate is taken from the caller's argument.
			Propagate		= propagate;
			Indices			= indices;
            TargetIndex     = targetIndex;            
			Type			= Action.OnBeforeReorder;			
		}

		override public string Description()
		{
			string desc = "";
			desc += base.Description();
            // Both values are printed without quotes, one per line ending in CRLF; a null Indices
            // prints as an empty value.
            desc += "Indices: " + Convert.ToString(Indices) + "\r\n";
            desc += "TargetIndex: " + Convert.ToString(TargetIndex) + "\r\n";
			return desc;
		}
	}
}
