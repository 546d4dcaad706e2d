/*
 * Writes each character it receives into Delimiter.BeginChar. The base calls SetValue only when a
 * Delimiter was found, and a later character replaces an earlier one.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region DelimiterBeginChrPropertyDestination
	public class DelimiterBeginChrPropertyDestination : DelimiterPropertiesDestinationBase {
		public DelimiterBeginChrPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new DelimiterBeginChrPropertyDestination(Importer);
		}
		protected override void SetValue(char val) {
			Delimiter.BeginChar = val;
		}
	}
	#endregion
}
