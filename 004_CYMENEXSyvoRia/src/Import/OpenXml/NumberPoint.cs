/*
 * A cached chart point that also carries the number format code read with its value.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class NumberPoint : StringPoint {
		public NumberPoint() { }
		public NumberPoint(int idx, string value, string fmt_code) : base(idx, value) {
			FormatCode = fmt_code;
		}
		#region Properties
		public string FormatCode { get; set; }
		#endregion
	}
}
