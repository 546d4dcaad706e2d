/*
 * Writes a bool into the box object's Differential through SetValue, which
 * BoxPropertiesDestinationBase calls only when a BoxObject was found.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BoxDifferentialPropertyDestination
	public class BoxDifferentialPropertyDestination : BoxPropertiesDestinationBase {
		public BoxDifferentialPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BoxDifferentialPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Box.Differential = val;
		}
	}
	#endregion
}
