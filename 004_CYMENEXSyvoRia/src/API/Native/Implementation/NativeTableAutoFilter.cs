/*
 * Table autofilter wrapper whose Apply turns on the table headers when the filter is disabled.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeTableAutoFilter
	internal class NativeTableAutoFilter : NativeAutoFilterBase, TableAutoFilter {
		readonly Table modelTable;
		public NativeTableAutoFilter(Table modelTable, NativeWorksheet nativeWorksheet)
			: base(modelTable.AutoFilter, nativeWorksheet) {
			this.modelTable = modelTable;
		}
		public void Apply() {
			CheckValid();
			// When the filter is already enabled, Apply does nothing.
			if (!Enabled)
				modelTable.ChangeHeaders(true, true, true, ApiErrorHandler.Instance);
		}
	}
	#endregion
}
