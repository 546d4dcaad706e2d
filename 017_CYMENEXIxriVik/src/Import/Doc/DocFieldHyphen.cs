/*
 * Represents hyphen characters read from a binary document. The abstract base sends every hyphen
 * to the visitor's DocHyphen overload and exposes a HyphenType. Each of the two subclasses pairs
 * its own DocObjectType with the nonbreaking or the optional kind.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocHyphen
	public abstract class DocHyphen : DocObjectBase {
		protected DocHyphen(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Overrides of DocObjectBase
		/// <summary>
		/// Both subclasses reach the same Visit overload, so a visitor tells them apart by
		/// HyphenType rather than by the overload it receives.
		/// </summary>
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
		#endregion
		#region Properties
		public abstract HyphenType HyphenType { get; }
		#endregion
	}
	#endregion
	#region DocNonBreakingHyphen
	public class DocNonBreakingHyphen : DocHyphen {
		public DocNonBreakingHyphen(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Overrides of DocHyphen
		public override DocObjectType DocObjectType { get { return DocObjectType.NonBreakingHyphen; } }
		public override HyphenType HyphenType { get { return HyphenType.NonBreaking; } }
		#endregion
	}
	#endregion
	#region DocOptionalHyphen
	public class DocOptionalHyphen : DocHyphen {
		public DocOptionalHyphen(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		#region Overrides of DocHyphen
		public override DocObjectType DocObjectType { get { return DocObjectType.OptionalHyphen; } }
		public override HyphenType HyphenType { get { return HyphenType.Optional; } }
		#endregion
	}
	#endregion
}
