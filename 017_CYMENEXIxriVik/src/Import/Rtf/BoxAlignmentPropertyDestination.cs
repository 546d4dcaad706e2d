/*
 * Writes a bool into the box object's Alignment through SetValue, which
 * BoxPropertiesDestinationBase calls only when a BoxObject was found.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BoxAlignmentPropertyDestination
	public class BoxAlignmentPropertyDestination : BoxPropertiesDestinationBase {
		public BoxAlignmentPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BoxAlignmentPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Box.Alignment = val;
		}
	}
	#endregion
}
