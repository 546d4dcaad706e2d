/*
 * Marks a table row boundary in the imported content; it only reports TableRow and sends itself to
 * the visitor.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocTableRow
	public class DocTableRow : DocObjectBase {
		public DocTableRow(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.TableRow; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
