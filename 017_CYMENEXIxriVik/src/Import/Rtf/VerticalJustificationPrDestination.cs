/*
 * Sets a math object's vertical justification flag from its property group's text.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class VerticalJustificationPrDestination : PropertiesDestinationBase {
		readonly IVerticalJustificationPr vertJustPrObject;
		public VerticalJustificationPrDestination(RtfImporter importer, IVerticalJustificationPr vertJustPrObject) : base(importer) {
			this.vertJustPrObject = vertJustPrObject;
		}
		protected override void ProcessTextCore(string text) {
			// Only the exact text "bot" sets bottom. Anything else, including padded text, clears
			// the flag, and each call overwrites the last value.
			this.vertJustPrObject.IsVerticalJustificationBottom = text == "bot";
		}
		protected override DestinationBase CreateClone() {
			return new VerticalJustificationPrDestination(Importer, vertJustPrObject);
		}
	}
}
