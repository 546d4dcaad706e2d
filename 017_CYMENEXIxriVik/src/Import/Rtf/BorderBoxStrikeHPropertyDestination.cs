/*
 * Writes a bool into the border box's StrikeHorizontal flag through SetValue, and CreateClone
 * builds a new instance that shares only the importer.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxStrikeHPropertyDestination
	public class BorderBoxStrikeHPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxStrikeHPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BorderBoxStrikeHPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.StrikeHorizontal = val;
		}
	}
	#endregion
}
