/*
 * Sets a math object's grow flag from its property group's text.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class PropertyGrowDestination : PropertiesDestinationBase {
		readonly IGrowPr growObject;
		public PropertyGrowDestination(RtfImporter importer, IGrowPr growObject) : base(importer) {
			this.growObject = growObject;
		}
		protected override void ProcessTextCore(string text) {
			// True only for exactly "on"; unlike IsOn, padding is not trimmed.
			growObject.Grow = text == "on";
		}
		protected override DestinationBase CreateClone() {
			return new PropertyGrowDestination(Importer, growObject);
		}
	}
}
