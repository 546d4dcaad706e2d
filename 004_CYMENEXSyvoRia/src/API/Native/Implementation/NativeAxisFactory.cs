/*
 * Turns a model axis into its matching native wrapper by double dispatch: the axis calls back the
 * Visit overload for its own concrete type, and that overload stores the new wrapper for Create to
 * return.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	internal class NativeAxisFactory : IAxisVisitor {
		readonly NativeWorkbook nativeWorkbook;
		/// <summary>
		/// Result slot shared between Create and the Visit callbacks; each Create call overwrites
		/// it.
		/// </summary>
		NativeAxisBase nativeAxis;
		public NativeAxisFactory(NativeWorkbook nativeWorkbook) {
			this.nativeWorkbook = nativeWorkbook;
		}
		public NativeAxisBase Create(AxisBase axis) {
			axis.Visit(this);
			return nativeAxis;
		}
		public void Visit(CategoryAxis axis) {
			this.nativeAxis = new NativeCategoryAxis(axis, this.nativeWorkbook);
		}
		public void Visit(ValueAxis axis) {
			this.nativeAxis = new NativeValueAxis(axis, this.nativeWorkbook);
		}
		public void Visit(DateAxis axis) {
			this.nativeAxis = new NativeDateAxis(axis, this.nativeWorkbook);
		}
		public void Visit(SeriesAxis axis) {
			this.nativeAxis = new NativeSeriesAxis(axis, this.nativeWorkbook);
		}
	}
}
