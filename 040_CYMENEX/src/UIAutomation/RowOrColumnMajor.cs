namespace CYMENEX.UIAutomation
{
	using System;

	/// <summary>
	///	Retrieves a value that indicates whether a table structure
	/// is laid out in row-major or column-major order.
	/// </summary>
	[FlagsAttribute]
	public enum RowOrColumnMajor 
	{ 
		/// <summary>
		///	Table is laid out in row-major order.
		/// </summary>
		RowOrColumnMajor_RowMajor       =  0,

		/// <summary>
		///	Table is laid out in column-major order.
		/// </summary>
		RowOrColumnMajor_ColumnMajor    =  1,

		/// <summary>
		///	The backend provider cannot determine whether the
		/// table is laid out in row or column-major order.
		/// </summary>
		RowOrColumnMajor_Indeterminate  =  2
	}
}
