/*
 * Reports a disposed range data source for a worksheet; the source is kept as a Guard-checked
 * object reference.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class RangeDataSourceDisposedEventArgs : WorksheetsObjectChangedEventArgsBase {
		public RangeDataSourceDisposedEventArgs(Worksheet worksheet, object dataSource)
			: base(worksheet) {
			Guard.ArgumentNotNull(dataSource, "dataSource");
			DataSource = dataSource;
		}
		#region Properties
		public object DataSource { get; }
		#endregion
	}
}
