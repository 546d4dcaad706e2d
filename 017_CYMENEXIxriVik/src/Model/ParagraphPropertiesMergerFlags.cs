/*
 * Bit flags for merging paragraph properties; None is 0 and IgnoreNumbering is bit 1.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	#region ParagraphPropertiesMergerFlags
	[Flags]
	public enum ParagraphPropertiesMergerFlags {
		None = 0,
		IgnoreNumbering = 1
	}
	#endregion
}
