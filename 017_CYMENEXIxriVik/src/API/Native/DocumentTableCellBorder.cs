/*
 * Element emitted in the document walk for a table cell border, holding the border's read-only
 * properties and handing itself to the matching Visit overload.
 */
using System;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region DocumentTableCellBorder
	public class DocumentTableCellBorder : DocumentElementBase {
		readonly ReadOnlyTableCellBorderProperties tableCellBorderProperties;
		protected internal DocumentTableCellBorder(int position, ReadOnlyTableCellBorderProperties tableCellBorderProperties) : base(position) {
			this.tableCellBorderProperties = tableCellBorderProperties;
		}
		public override DocumentElementType Type { get { return DocumentElementType.TableCellBorder; } }
		public ReadOnlyTableCellBorderProperties TableCellBorderProperties { get { return tableCellBorderProperties; } }
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
