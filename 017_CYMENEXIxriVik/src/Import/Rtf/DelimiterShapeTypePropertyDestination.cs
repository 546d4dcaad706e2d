/*
 * Sets the delimiter's shape type from the group's text rather than from characters. Exactly
 * "match" gives Match, and any other text, such as "centered", gives Decent.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region DelimiterShapeTypePropertyDestination
	public class DelimiterShapeTypePropertyDestination : DelimiterPropertiesDestinationBase {
		public DelimiterShapeTypePropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new DelimiterShapeTypePropertyDestination(Importer);
		}
		protected override void ProcessTextCore(string text) {
			Delimiter.ShapeType = text == "match" ? MathDelimiterShapeType.Match : MathDelimiterShapeType.Decent;
		}
	}
	#endregion
}
