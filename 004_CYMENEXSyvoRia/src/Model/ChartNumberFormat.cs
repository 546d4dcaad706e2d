/*
 * Holds a chart number format code together with its source-linked flag.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ChartNumberFormat
	public class ChartNumberFormat  { 
		public string FormatCode { get; set; }
		public bool SourceLinked { get; set; }
		/// <summary>
		/// Returns null for null input; otherwise returns a new instance with both properties
		/// copied.
		/// </summary>
		public static ChartNumberFormat Clone(ChartNumberFormat other) {
			if (other == null) return null;
			ChartNumberFormat num = new ChartNumberFormat();
			num.SourceLinked = other.SourceLinked;
			num.FormatCode = other.FormatCode;
			return num;
		}
	}
	#endregion
}
