/*
 * Represents the separator and continuation separator that appear in note text as document
 * objects. Each class only reports its own DocObjectType and sends itself to the visitor's
 * matching Visit overload, so any behavior tied to these markers sits in the visitor.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocNoteSeparator
	public class DocNoteSeparator : DocObjectBase {
		public DocNoteSeparator(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Overrides of DocObjectBase
		public override DocObjectType DocObjectType { get { return DocObjectType.NoteSeparator; } }
		#endregion
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region DocNoteContinuationSeparator
	public class DocNoteContinuationSeparator : DocObjectBase {
		public DocNoteContinuationSeparator(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Overrides of DocObjectBase
		public override DocObjectType DocObjectType { get { return DocObjectType.NoteContinuationSeparator; } }
		#endregion
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
