/*
 * Sets whether a bar sits at the bottom from its property group's text.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class PropertyPositionDestination : PropertiesDestinationBase {
		readonly IBarPositionPr barObject;
		public PropertyPositionDestination(RtfImporter importer, IBarPositionPr barObject) : base(importer) {
			this.barObject = barObject;
		}
		protected internal override bool CanAppendText { get { return true; } }
		/// <summary>
		/// True only for exactly "bot"; any other text, including padded text, sets false.
		/// </summary>
		protected override void ProcessTextCore(string text) {
			barObject.BarPositionAtBottom = text == "bot";
		}
		protected override DestinationBase CreateClone() {
			return new PropertyPositionDestination(Importer, barObject);
		}
	}
}
