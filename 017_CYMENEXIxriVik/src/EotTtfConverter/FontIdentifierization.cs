#region Using Directives

using System;
using System.Security.Cryptography;

#endregion


namespace CYMENEX.IxriVik.EotTtfConverter {
	internal struct SfntOffsetTable
	{
			public Int32  scalarType;        /* Fixed, 0x00010000 if based on v1.0 of the font
			                                      file format. */
			public Int32  numTables;        /* Number of tables. */
			/// <summary>
			/// For 10 tables: searchRange is 8 x 16 = 128, entrySelector is 3, and rangeShift is
			/// 160 - 128 = 32.
			/// </summary>
			public Int32  searchRange;      /* (Maximum power of 2 <= numTables) x 16. */
			public Int32   entrySelector;    /* Log2(maximum power of 2 <= numTables). */
			public Int32   rangeShift;       /* NumTables x 16-searchRange. */
	}

	internal struct Node {
		public Int32 Up;
		public Int32 Left;
		public Int32 Right;
		public Int32 Code;
		public Int32 Weight;
	}
}
