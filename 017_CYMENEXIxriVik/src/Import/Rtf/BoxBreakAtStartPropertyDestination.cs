/*
 * Writes a bool into the box object's BreakAtStart through SetValue, which
 * BoxPropertiesDestinationBase calls only when a BoxObject was found.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BoxBreakAtStartPropertyDestination
	public class BoxBreakAtStartPropertyDestination : BoxPropertiesDestinationBase {
		public BoxBreakAtStartPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BoxBreakAtStartPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Box.BreakAtStart = val;
		}
	}
	#endregion
}
