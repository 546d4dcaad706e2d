/*
 * Source, parameter kind and parameter data type constants for query tables.
 */
using System;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsDbQuerySourceType
	/// <summary>
	/// Values 0 and 3 have no name.
	/// </summary>
	public enum XlsDbQuerySourceType {
		ODBC = 1,
		DAO = 2,
		Web = 4,
		OLEDB = 5,
		Text = 6,
		ADO = 7
	}
	#endregion
	#region XlsParamQueryParamType
	public enum XlsParamQueryParamType {
		Prompt = 0,
		Value = 1,
		Reference = 2
	}
	#endregion
	#region XlsParamQueryDataType
	/// <summary>
	/// Powers of two without [Flags], so Double | String gives 3, which has no name.
	/// </summary>
	public enum XlsParamQueryDataType { // 0x0865
		Double = 1,
		String = 2,
		Boolean = 4,
		Integer = 2048
	}
	#endregion
	public enum XlsFrtFontListType { // 0x0868
		YMult = 9,
		DataLabExt = 10
	}
}
