// File: IndexRangeCollection.cs


using System.Collections.Generic;

namespace ValroTro.Aom
{
	public class IndexRangeCollection : List<IndexRange>
	{
		public IndexRangeCollection()
		{

		}

        /// <summary>
        /// Starts empty but reserves room for capacity entries, as the base list constructor does.
        /// </summary>
        public IndexRangeCollection(int capacity)
            : base(capacity)
		{
			
		}
	}
}
