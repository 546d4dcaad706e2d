/*
 * Provides placeholder field markers whose reported DocObjectType begins as an "Expected" variant
 * and can later be switched to the real field type. Each subclass returns a constant pair of
 * expected and actual types and a fixed FieldPartType. A caller marks a placeholder as a real
 * field part by calling SetActualType, after which DocObjectType returns the actual type.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region ExpectedDocObject
	public abstract class ExpectedDocObject : DocTextObjectBase {
		/// <summary>
		/// Mutable: holds the expected type until SetActualType replaces it with the actual one.
		/// </summary>
		DocObjectType type;
		protected ExpectedDocObject(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
			// The abstract method runs from the base constructor before any subclass constructor
			// body, so overrides must not read subclass fields; here they return constants.
			this.type = GetExpectedType();
		}
		/// <summary>
		/// Stays the same before and after SetActualType; only DocObjectType changes.
		/// </summary>
		public abstract FieldPartType FieldPartType { get; }
		public override DocObjectType DocObjectType { get { return type; } }
		protected abstract DocObjectType GetActualType();
		protected abstract DocObjectType GetExpectedType();
		/// <summary>
		/// For ExpectedFieldEnd this turns DocObjectType from ExpectedFieldEnd into FieldEnd;
		/// calling it again sets the same value.
		/// </summary>
		public void SetActualType() {
			this.type = GetActualType();
		}
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region ExpectedFieldBegin
	public class ExpectedFieldBegin : ExpectedDocObject {
		public ExpectedFieldBegin(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		protected override DocObjectType GetActualType() {
			return DocObjectType.FieldBegin;
		}
		protected override DocObjectType GetExpectedType() {
			return DocObjectType.ExpectedFieldBegin;
		}
		public override FieldPartType FieldPartType { get { return FieldPartType.Begin; } }
	}
	#endregion
	#region ExpectedFieldSeparator
	public class ExpectedFieldSeparator : ExpectedDocObject {
		public ExpectedFieldSeparator(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		protected override DocObjectType GetActualType() {
			return DocObjectType.FieldSeparator;
		}
		protected override DocObjectType GetExpectedType() {
			return DocObjectType.ExpectedFieldSeparator;
		}
		public override FieldPartType FieldPartType { get { return FieldPartType.Separator; } }
	}
	#endregion
	#region ExpectedFieldEnd
	public class ExpectedFieldEnd : ExpectedDocObject {
		public ExpectedFieldEnd(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		protected override DocObjectType GetActualType() {
			return DocObjectType.FieldEnd;
		}
		protected override DocObjectType GetExpectedType() {
			return DocObjectType.ExpectedFieldEnd;
		}
		public override FieldPartType FieldPartType { get { return FieldPartType.End; } }
	}
	#endregion
}
