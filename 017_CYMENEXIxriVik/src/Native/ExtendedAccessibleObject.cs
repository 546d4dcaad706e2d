/*
 * Accessible object that also holds a PDF logical structure element, so the element made for it
 * can be kept beside its role, description and link.
 */
using CYMENEX.Pdf;
using CYMENEX.XtraPrinting.Accessibility;

namespace CYMENEX.IxriVik.Native {
	interface IExtendedAccessibleObject {
		PdfLogicalStructureElement LogicalStructureElement { get; set; }
	}
	class ExtendedAccessibleObject : AccessibleObject, IExtendedAccessibleObject {
		public PdfLogicalStructureElement LogicalStructureElement { get; set; }
		public ExtendedAccessibleObject(AccessibleRole role, string description, IAccessibleLink link = null) : base(role, description, link) {
		}
	}
}
