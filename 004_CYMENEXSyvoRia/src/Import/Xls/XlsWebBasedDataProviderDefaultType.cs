/*
 * Default value types for web data providers; zero is Undefined.
 */
using System;

namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsWebBasedDataProviderDefaultType { // 0x0884
		Undefined = 0,
		String = 1,
		Boolean = 2,
		Number = 3
	}
}
