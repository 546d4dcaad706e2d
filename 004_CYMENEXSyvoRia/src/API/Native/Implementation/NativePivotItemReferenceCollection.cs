/*
 * A plain list of pivot item references that also serves as the API collection interface.
 */
using System.Collections.Generic;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	class NativePivotItemReferenceCollection : List<PivotItemReference>, PivotItemReferenceCollection {
	}
}
