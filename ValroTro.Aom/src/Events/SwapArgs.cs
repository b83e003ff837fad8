/*
 * Event arguments for swapping two entries, carrying both indexes and both objects; the action
 * type is always set to OnBeforeSwap.
 */
using System;

namespace ValroTro.Aom.Events
{
	public class SwapArgs: AomEventArgsBase
	{
		public SwapArgs(
			AomObjectBase theSource, string thePath, 
			bool propagate,
			int firstIndex, 
			int secondIndex,
			AomObjectBase firstData,
			AomObjectBase secondData)
		{
			Source = theSource;
			Path = thePath;
			Propagate = propagate;
			FirstIndex = firstIndex;
			SecondIndex = secondIndex;
			FirstData = firstData;
			SecondData = secondData;
			Type = Action.OnBeforeSwap;
		}

		/// <summary>
		/// Appends the four swap fields, one per line, after the base description; a null object
		/// prints as an empty string.
		/// </summary>
		public override string Description()
		{
			string desc = "";

			desc += base.Description();

			desc += "FirstIndex: " + Convert.ToString(FirstIndex) + "\r\n";
			desc += "SecondIndex: " + Convert.ToString(SecondIndex) + "\r\n";
			desc += "FirstData: " + Convert.ToString(FirstData) + "\r\n";
			desc += "SecondData: " + Convert.ToString(SecondData) + "\r\n";

			return desc;
		}

		public int FirstIndex;
		public int SecondIndex;
		public AomObjectBase FirstData;
		public AomObjectBase SecondData;
	}
}
