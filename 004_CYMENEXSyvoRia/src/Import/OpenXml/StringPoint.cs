/*
 * One cached chart point: its index in the series and its text value, set by constructor or
 * property.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class StringPoint {
		public StringPoint() { }
		public StringPoint(int idx) {
			Index = idx;
		}
		public StringPoint(int idx, string value) : this(idx) {
			Value = value;
		}
		#region Properties
		public int Index { get; set; }
		public string Value { get; set; }
		#endregion
	}
}
