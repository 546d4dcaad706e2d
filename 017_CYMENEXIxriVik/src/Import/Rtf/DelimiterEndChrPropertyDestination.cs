/*
 * Writes each character it receives into Delimiter.EndChar. The base calls SetValue only when a
 * Delimiter was found, and a later character replaces an earlier one.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region DelimiterEndChrPropertyDestination
	public class DelimiterEndChrPropertyDestination : DelimiterPropertiesDestinationBase {
		public DelimiterEndChrPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new DelimiterEndChrPropertyDestination(Importer);
		}
		protected override void SetValue(char val) {
			Delimiter.EndChar = val;
		}
	}
	#endregion
}
