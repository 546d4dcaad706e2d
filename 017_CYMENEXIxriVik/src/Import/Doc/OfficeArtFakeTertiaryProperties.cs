/*
 * Fills the inherited tertiary property list with one diagram boolean entry that marks the shape
 * as pseudo-inline.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import.Doc {
	public class OfficeArtFakeTertiaryProperties : OfficeArtTertiaryProperties {
		public override void CreateProperties() {
			DiagramBooleanProperties boolProps = new DiagramBooleanProperties();
			boolProps.PseudoInline = true;
			Properties.Add(boolProps);
		}
	}
}
