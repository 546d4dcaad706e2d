/*
 * Writes each character it receives into Delimiter.SepChar. The base calls SetValue only when a
 * Delimiter was found, and a later character replaces an earlier one.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region DelimiterSeparatorChrPropertyDestination
	public class DelimiterSeparatorChrPropertyDestination : DelimiterPropertiesDestinationBase {
		public DelimiterSeparatorChrPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new DelimiterSeparatorChrPropertyDestination(Importer);
		}
		protected override void SetValue(char val) {
			Delimiter.SepChar = val;
		}
	}
	#endregion
}
