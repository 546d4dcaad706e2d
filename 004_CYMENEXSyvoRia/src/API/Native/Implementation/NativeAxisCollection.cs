/*
 * Presents a model axis group as a public axis collection, wrapping each model axis in a native
 * axis built by a factory bound to the workbook. Lookups match only valid native wrappers already
 * held in the inner list.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet.Charts;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	using CYMENEX.Office;
	using CYMENEX.SyvoRia.API.Native;
	using CYMENEX.SyvoRia.Model;
	internal class NativeAxisCollection : NativeChartCollectionBase<CYMENEX.Spreadsheet.Charts.Axis, NativeAxisBase, CYMENEX.SyvoRia.Model.AxisBase>, CYMENEX.Spreadsheet.Charts.AxisCollection {
		readonly NativeAxisFactory factory;
		public NativeAxisCollection(AxisGroup modelCollection, NativeWorkbook nativeWorkbook) : base(modelCollection) {
			this.factory = new NativeAxisFactory(nativeWorkbook);
		}
		protected override NativeAxisBase CreateNativeObject(AxisBase modelItem) {
			return factory.Create(modelItem);
		}
		public bool Contains(CYMENEX.Spreadsheet.Charts.Axis item) {
			return IndexOf(item) != -1;
		}
		public int IndexOf(CYMENEX.Spreadsheet.Charts.Axis item) {
			CheckValid();
			NativeAxisBase chart = item as NativeAxisBase;
			// An axis from another implementation, or an invalidated wrapper, gives -1 instead of
			// an error, so Contains returns false for it.
			if (chart == null || !chart.IsValid)
				return -1;
			return this.InnerList.IndexOf(chart);
		}
	}
}
