namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	/// Several names share one value; such names compare equal, and ToString may return either
	/// name.
	/// </summary>
	public enum SxDataType {
		Id = 0x0000, // Identifier
		VerUpdInv = 0x0001, // Username of User that Updated Pivot Cache
		Ver10Info = 0x0002, // Username of User that Created Pivot Cache
		CalcMember = 0x0003, // Pivot Table Calculated Member
		XMLSource = 0x0004, // XML Source Information
		/// <summary>
		/// SrcDataFile and Property are both 5, so a switch may list only one of them.
		/// </summary>
		SrcDataFile = 0x0005, // Source File Name
		Property = 0x0005, // Pivot Cache/Table Property Data
		/// <summary>
		/// SrcCommFile and GroupLevelInfo share the value 6.
		/// </summary>
		SrcCommFile = 0x0006, // Web query/Connection File Name
		GroupLevelInfo = 0x0006, // Pivot Field Group Level Information
		/// <summary>
		/// ReconnCond and GroupInfo share the value 7.
		/// </summary>
		ReconnCond = 0x0007, // Reconnect Conditions
		GroupInfo = 0x0007, // Pivot Field Group Information
		Member = 0x0008, // Pivot Table Cached OLAP Unique Member Property
		FilterMember = 0x0009, // Pivot Table Filter Member
		CalcMemString = 0x000A, // Pivot Table Calculated Member String
		/// <summary>
		/// Values jump from 0x000A to 0x0011, so 0x000B through 0x0010 have no name.
		/// </summary>
		MemberCaption = 0x0011, // Pivot Table Member Caption in OLAP Source
		/// <summary>
		/// 0x0012 is skipped between MemberCaption and Rule.
		/// </summary>
		Rule = 0x0013, // Pivot Table Reference Display Rule
		Filter = 0x0014, // Pivot Table Filter Information
		FilterItem = 0x0015, // Pivot Table Filter Information Item
		VerSXMacro = 0x0018, // Pivot Table Formula Version Information
		Ver12Info = 0x0019, // Version Saved By and Last Updated By
		OLAPDimensionsMapping = 0x001A, // OLAP Dimension Uniqueness
		/// <summary>
		/// 0x001B is unnamed between OLAPDimensionsMapping and Hierarchy.
		/// </summary>
		Hierarchy = 0x001C, // Pivot Table Field Hierarchies
		SetParentUnique = 0x001D, // Pivot Table Unique Set Parents
		TableStyleClient = 0x001E, // Pivot Table Style Information
		UserCaption = 0x001F, // Pivot Table User Defined Caption
		IconSet = 0x0020, // Pivot Table Conditional Formatting Icon Set
		CompactRowHdr = 0x0021, // Pivot Table Outline Attribute on Row Axis
		CompactColumnHdr = 0x0022, // Pivot Table Outline Attribute on Column Axis
		OLAPMeasureGroupMapping = 0x0023, // Mapping between OLAP Fields and Dimensions/Measure Groups
		MeasureGroup = 0x0024, // Measure Group Name
		DisplayFolder = 0x0025, // OLAP Display Folder Name for this Field/Group
		/// <summary>
		/// ParentKPI and ValueMetadataMapping share 0x0026, so they cannot be told apart at
		/// runtime.
		/// </summary>
		ParentKPI = 0x0026, // OLAP KPI Parent Measure
		ValueMetadataMapping = 0x0026, // Mapping from Cache to a value in an OLAP engine.
		KPIValue = 0x0027, // KPI: Value to Graphical Representation Mapping
		KPIGoal = 0x0028, // KPI: Goal to Graphical Representation Mapping
		KPIStatus = 0x0029, // KPI: Status to Graphical Representation Mapping
		KPITrend = 0x002A, // KPI: Trend to Graphical Representation Mapping
		KPIWeight = 0x002B, // KPI: Weight to Graphical Representation Mapping
		KPITime = 0x002C, // KPI: Time Intelligence to Graphical Representation Mapping
		ItemCount = 0x002D, // Count of Items in Hierarchy
		DisplayName = 0x002E, // Display Name
		Caption = 0x002F, // Hierarchy Caption
		MemberPropMap = 0x0030, // Mapping between SXVIEWCACHE->sxitmOLAP and MDX
		MemberPropMapCount = 0x0031, // Count of member props
		ItemMemberPropMap = 0x0032, // Mapping between SXVIEWFIELD->sxitmOLAP and MDX
		ItemMemberPropMapCount = 0x0033, // Count of item member props
		InvRefreshReal = 0x0034, // Real time data Refresh
		CondFmtRule = 0x0035, // Conditional Formatting Rule
		/// <summary>
		/// 0x0036 is unnamed, leaving a gap between CondFmtRule and AutoShow.
		/// </summary>
		AutoShow = 0x0037, // Top 10 Auto Show Settings
		SxFilter = 0x0038, // 12 Pivot Table Filter Information
		SxFilterDesc = 0x0039, // 12 Pivot Table Filter Description
		SxFilterValue1 = 0x003A, // 12 Pivot Table Filter First Value
		SxFilterValue2 = 0x003B, // 12 Pivot Table Filter Second Value
		XlsFilter = 0x003C, // Pivot Table Filter Information
		XlsFilterValue1 = 0x003D, // Pivot Table Filter First Value
		XlsFilterValue2 = 0x003E, // Pivot Table Filter Second Value
		FilterMember12 = 0x003F, // Pivot Table Filter Member
		PropName = 0x0040, // Property Name
		Info12 = 0x0041, // Pivot Table Information Version
		/// <summary>
		/// 0x00FF, well above the last other value, 0x0041.
		/// </summary>
		End = 0x00FF // Terminator
	}
}
