/*
 * Writes a bool into the border box's StrikeBottomLeftTopRight flag through SetValue, and
 * CreateClone builds a new instance that shares only the importer.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxStrikeBLTRPropertyDestination
	public class BorderBoxStrikeBLTRPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxStrikeBLTRPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BorderBoxStrikeBLTRPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.StrikeBottomLeftTopRight = val;
		}
	}
	#endregion
}
