namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	/// Values have gaps; for example, 0x000A, 0x000B, 0x000E and 0x0011 are unnamed. Unnamed ints
	/// can still be cast. SxDataType values repeat across classes, so an item needs both its class
	/// and its type.
	/// </summary>
	public enum SxDataClass {
		View = 0x0000, // Pivot Table View Definition
		Field = 0x0001, // Pivot Table Field Definition
		Hierarchy = 0x0002, // Pivot Cache Hierarchy Definition
		Cache = 0x0003, // Pivot Cache Definition
		CacheField = 0x0004, // Pivot Cache Field Definition
		Qsi = 0x0005, // Pivot Query/Cache Type
		Query = 0x0006, // Pivot Cache External Data Query
		GroupLevel = 0x0007, // Pivot Field Group Level Definition
		Group = 0x0008, // Pivot Field Group Definition
		CacheItem = 0x0009, // Pivot Cache Item Definition
		Rule = 0x000C, // Pivot Table Display Rule
		Filter = 0x000D, // Pivot Table Filter Definition
		OLAPDimensions = 0x0010, // Pivot Cache Dimension Definition
		AutoSort = 0x0012, // Pivot Table AutoSort Definition
		OLAPMeasureGroups = 0x0013, // Pivot Cache Measure Group Definitions
		OLAPMeasureGroup = 0x0014, // Measure Group Definition
		Field12 = 0x0017, // Pivot Table Field Definition
		ConditionalFormattings = 0x001A, // Pivot Table Conditional Formattings Definition
		ConditionalFormattingRule = 0x001B, // Conditional Formatting Rule
		Filters12 = 0x001C, // Pivot table filters definition group
		Filter12 = 0x001D // Pivot Table Filter Definition
	}
}
