/*
 * Real-time data value kinds 0 to 4; the zero default is Double.
 */
using CYMENEX.SyvoRia.Forms;
using System;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsRTDValueType
	public enum XlsRTDValueType {
		Double = 0,
		String = 1,
		Boolean = 2,
		Error = 3,
		Integer = 4
	}
	#endregion
}
