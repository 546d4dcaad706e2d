/*
 * Models the begin, separator and end markers that delimit a field in the imported character
 * stream. All three reach the visitor through the one DocFieldPart overload and are told apart by
 * FieldPartType. The separator also records whether the field it splits carries an embedded OLE
 * object, which it reads from the character properties at construction.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocFieldPart
	public abstract class DocFieldPart : DocObjectBase {
		protected DocFieldPart(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Properties
		public abstract FieldPartType FieldPartType { get; }
		#endregion
		#region Overrides of DocObjectBase
		/// <summary>
		/// A single Visit overload serves all three marker kinds; callers branch on FieldPartType.
		/// </summary>
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
		#endregion
	}
	#endregion
	#region DocFieldBegin
	public class DocFieldBegin : DocFieldPart {
		public DocFieldBegin(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Overrides of DocObjectBase
		public override DocObjectType DocObjectType { get { return DocObjectType.FieldBegin; } }
		public override FieldPartType FieldPartType { get { return FieldPartType.Begin; } }
		#endregion
	}
	#endregion
	#region DocFieldSeparator
	public class DocFieldSeparator : DocFieldPart {
		/// <summary>
		/// Fixed at construction; it stays false when the container has no character info.
		/// </summary>
		readonly bool oleObject;
		public DocFieldSeparator(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
			if (propertyContainer.CharacterInfo != null)
				oleObject = propertyContainer.CharacterInfo.EmbeddedObject && propertyContainer.CharacterInfo.Ole2Object;
		}
		#region Overrides of DocObjectBase
		public override DocObjectType DocObjectType { get { return DocObjectType.FieldSeparator; } }
		public override FieldPartType FieldPartType { get { return FieldPartType.Separator; } }
		#endregion
		public bool OleObject { get { return oleObject; } }
	}
	#endregion
	#region DocFieldEnd
	public class DocFieldEnd : DocFieldPart {
		public DocFieldEnd(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Overrides of DocObjectBase
		public override DocObjectType DocObjectType { get { return DocObjectType.FieldEnd; } }
		public override FieldPartType FieldPartType { get { return FieldPartType.End; } }
		#endregion
	}
	#endregion
}
