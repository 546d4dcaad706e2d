/*
 * Marks the start of a section in the document walk and exposes that section's read-only
 * properties to visitors through a dedicated Visit overload.
 */
using System;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region DocumentSectionStart
	public class DocumentSectionStart : DocumentElementBase {
		readonly ReadOnlySectionsProperties sectionProperties;
		protected internal DocumentSectionStart(int position, ReadOnlySectionsProperties sectionProperties) : base(position) {
			this.sectionProperties = sectionProperties;
		}
		public override DocumentElementType Type { get { return DocumentElementType.SectionStart; } }
		public ReadOnlySectionsProperties SectionProperties { get { return sectionProperties; } }
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
