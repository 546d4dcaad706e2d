/*
 * Numeric constants for workbook-level Xls import, one enum per concept; every enum here names a
 * zero value except XlsSharedFeatureType, so the defaults of the others are named members.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsContentType
	public enum XlsContentType { // 0x0809
		None = 0,
		WorkbookGlobals = 1,
		Sheet = 2,
		Chart = 3,
		ChartSheet = 4,
		MacroSheet = 5,
		VisualBasicModule = 6,
		Workspace = 7,
		SheetCustomView = 8,
		ChartCustomView = 9,
		ChartSheetCustomView = 10,
		MacroSheetCustomView = 11,
		VisualBasicModuleCustomView = 12,
		PivotCache = 13
	}
	#endregion
	#region XlsSupportingLinkType
	public enum XlsSupportingLinkType { // 0x0818
		Self = 0,
		SameSheet = 1,
		AddIn = 2,
		ExternalWorkbook = 3,
		DataSource = 4,
		Unused = 5,
	}
	#endregion
	public enum XlsSortParent { // 0x0840
		Worksheet = 0,
		Table = 1,
		AutoFilter = 2,
		QueryTable = 3
	}
	/// <summary>
	/// Each step adds one date part, so the value plus one is the number of parts: YearMonthDay at
	/// 2 uses three.
	/// </summary>
	public enum XlsDateFilterBy { // 0x0861
		Year = 0,
		YearMonth = 1,
		YearMonthDay = 2,
		YearMonthDayHour = 3,
		YearMonthDayHourMinute = 4,
		YearMonthDayHourMinuteSecond = 5
	}
	#region XlsFilterDataType
	/// <summary>
	/// Values 3 to 7 are unnamed; from Tomorrow at 8 to Month12 at 39 the numbers match
	/// XlsPivotCustomFilterType name for name.
	/// </summary>
	public enum XlsCustomFilterType { // 0x0862
		None = 0,
		AboveAverage = 1,
		BelowAverage = 2,
		Tomorrow = 8,
		Today = 9,
		Yesterday = 10,
		NextWeek = 11,
		ThisWeek = 12,
		LastWeek = 13,
		NextMonth = 14,
		ThisMonth = 15,
		LastMonth = 16,
		NextQuarter = 17,
		ThisQuarter = 18,
		LastQuarter = 19,
		NextYear = 20,
		ThisYear = 21,
		LastYear = 22,
		YearToDate = 23,

		/// <summary>
		/// Quarter n is 23 plus n, so Quarter3 is 26.
		/// </summary>
		Quarter1 = 24,
		Quarter2 = 25,
		Quarter3 = 26,
		Quarter4 = 27,
		/// <summary>
		/// Month n is 27 plus n, so Month12 is 39.
		/// </summary>
		Month1 = 28,
		Month2 = 29,
		Month3 = 30,
		Month4 = 31,
		Month5 = 32,
		Month6 = 33,
		Month7 = 34,
		Month8 = 35,
		Month9 = 36,
		Month10 = 37,
		Month11 = 38,
		Month12 = 39
	}
	#endregion
	#region XlSharedFeatureType
	/// <summary>
	/// There is no zero member, so default(XlsSharedFeatureType) has no name.
	/// </summary>
	public enum XlsSharedFeatureType {    // Shared Feature Records
		Protection = 0x0002,
		Fec2 = 0x0003,
		Factoid = 0x0004,
		List = 0x0005
	}
	#endregion
	#region XlsListSelectionType
	/// <summary>
	/// Selection Types used in the XlsListBehaviour section.
	/// </summary>
	public enum XlsListSelectionType {
		Single = 0,
		Multiple = 1,
		MultipleWithCtrl = 2
	}
	#endregion
}
