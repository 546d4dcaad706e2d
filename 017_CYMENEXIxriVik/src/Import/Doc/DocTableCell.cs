/*
 * Marks a table cell boundary in the imported content; it only reports TableCell and sends itself
 * to the visitor.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocTableCell
	public class DocTableCell : DocObjectBase {
		public DocTableCell(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.TableCell; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
