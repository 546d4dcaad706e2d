/*
 * Image accessible object, with an optional rectangle, that also holds the PDF logical structure
 * element set through the shared interface.
 */
using System.Drawing;
using CYMENEX.Pdf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Native {
	class ExtendedImageAccessibleObject : XtraPrinting.Accessibility.ImageAccessibleObject, IExtendedAccessibleObject {
		public PdfLogicalStructureElement LogicalStructureElement { get; set; }
		public ExtendedImageAccessibleObject(string description, RectangleF? rectangle, XtraPrinting.Accessibility.IAccessibleLink link = null)
			: base(description, rectangle, link) {
		}
	}
}
