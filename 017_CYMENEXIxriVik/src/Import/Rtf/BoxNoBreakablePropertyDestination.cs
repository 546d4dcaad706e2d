/*
 * Writes a bool into the box object's NoBreakable through SetValue, which
 * BoxPropertiesDestinationBase calls only when a BoxObject was found.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BoxNoBreakablePropertyDestination
	public class BoxNoBreakablePropertyDestination : BoxPropertiesDestinationBase {
		public BoxNoBreakablePropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BoxNoBreakablePropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Box.NoBreakable = val;
		}
	}
	#endregion
}
