/*
 * Writes a bool into the box object's OperatorEmulator through SetValue, which
 * BoxPropertiesDestinationBase calls only when a BoxObject was found.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BoxOperatorEmulatorPropertyDestination
	public class BoxOperatorEmulatorPropertyDestination : BoxPropertiesDestinationBase {
		public BoxOperatorEmulatorPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BoxOperatorEmulatorPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Box.OperatorEmulator = val;
		}
	}
	#endregion
}
