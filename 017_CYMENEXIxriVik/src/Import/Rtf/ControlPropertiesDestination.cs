/*
 * Handles a math control properties group and drops any text it contains.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	public class ControlPropertiesDestination : PropertiesDestinationBase {
		public ControlPropertiesDestination(RtfImporter importer) : base(importer) {
		}
		/// <summary>
		/// Empty, so text in the group is discarded.
		/// </summary>
		protected override void ProcessTextCore(string text) {
		}
		protected override DestinationBase CreateClone() {
			return new ControlPropertiesDestination(Importer);
		}
	}
}
