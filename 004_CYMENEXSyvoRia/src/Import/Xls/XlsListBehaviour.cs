namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsListBehaviour
	/// <summary>
	/// Constants used in XlsListBehaviour.
	/// </summary>
	public enum XlsListBehaviour {
		/// <summary>
		/// Values skip 2, 4 and 8, and casts of those are unnamed.
		/// </summary>
		Regular = 0,
		PivotTablePage = 1,
		AutoFilter = 3,
		AutoComplete = 5,
		DataValidationList = 6,
		PivotTableRowColumn = 7,
		TotalRow = 9
	}
	#endregion
}
