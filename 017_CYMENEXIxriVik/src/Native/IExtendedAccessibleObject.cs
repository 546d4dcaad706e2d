/*
 * Internal accessible object that also exposes a readable and writable PDF logical structure
 * element.
 */
using CYMENEX.XtraPrinting.Accessibility;
using CYMENEX.Pdf;
namespace CYMENEX.IxriVik.Native {
	interface IExtendedAccessibleObject : IAccessibleObject {
		PdfLogicalStructureElement LogicalStructureElement { get; set; }
	}
}
