/*
 * Writes a bool into the border box's StrikeVertical flag through SetValue, and CreateClone builds
 * a new instance that shares only the importer.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxStrikeVPropertyDestination
	public class BorderBoxStrikeVPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxStrikeVPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BorderBoxStrikeVPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.StrikeVertical = val;
		}
	}
	#endregion
}
