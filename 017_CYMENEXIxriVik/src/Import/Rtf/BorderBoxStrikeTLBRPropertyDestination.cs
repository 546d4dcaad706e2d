/*
 * Writes a bool into the border box's StrikeTopLeftBottomRight flag through SetValue, and
 * CreateClone builds a new instance that shares only the importer.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxStrikeTLBRPropertyDestination
	public class BorderBoxStrikeTLBRPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxStrikeTLBRPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BorderBoxStrikeTLBRPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.StrikeTopLeftBottomRight = val;
		}
	}
	#endregion
}
