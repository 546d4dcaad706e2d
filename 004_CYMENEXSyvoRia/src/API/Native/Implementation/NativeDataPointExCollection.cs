/*
 * Exposes a model collection of extended chart data points through the spreadsheet chart
 * DataPointCollection interface, wrapping each model item in a native object bound to the
 * workbook.
 */
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	using CYMENEX.Spreadsheet.Charts;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office;

	#region NativeDataPointExCollection
	class NativeDataPointExCollection : NativeChartExIndexedCollectionBase<CYMENEX.Spreadsheet.Charts.DataPoint, NativeDataPointEx, CYMENEX.SyvoRia.Model.DataPointEx, CYMENEX.SyvoRia.Model.DataPointExCollection>, CYMENEX.Spreadsheet.Charts.DataPointCollection {
		public NativeDataPointExCollection(CYMENEX.SyvoRia.Model.DataPointExCollection modelCollection, NativeWorkbook nativeWorkbook)
			: base(modelCollection, nativeWorkbook) {
		}

		protected override NativeDataPointEx CreateNativeObject(CYMENEX.SyvoRia.Model.DataPointEx modelItem) {
			// Each wrapper gets the same workbook as this collection.
			return new NativeDataPointEx(modelItem, NativeWorkbook);
		}

		protected override CYMENEX.SyvoRia.Model.DataPointEx CreateModelObject(int modelItemIndex) {
			// A new model point takes the model collection's parent, and its index is set to the
			// requested position before it is returned.
			CYMENEX.SyvoRia.Model.DataPointEx modelItem = new CYMENEX.SyvoRia.Model.DataPointEx(ModelChartCollection.Parent);
			modelItem.SetIdxCore(modelItemIndex);
			return modelItem;
		}
	}
	#endregion
}
