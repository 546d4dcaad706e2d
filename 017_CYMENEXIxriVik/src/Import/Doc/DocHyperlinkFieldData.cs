/*
 * Wraps already parsed hyperlink or form-field information as document objects so they travel
 * through the visitor with the rest of the content. Each class stores its info object once at
 * construction, exposes it read-only, and reports its own DocObjectType. Neither constructor
 * checks its info argument, so a null one is passed through unchanged.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocHyperlinkFieldData
	public class DocHyperlinkFieldData : DocObjectBase {
		readonly DocHyperlinkInfo hyperlinkInfo;
		public DocHyperlinkFieldData(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocHyperlinkInfo hyperlinkInfo)
			: base(objectInfo, propertyContainer) {
			this.hyperlinkInfo = hyperlinkInfo;
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.HyperlinkFieldData; } }
		public DocHyperlinkInfo HyperlinkInfo { get { return hyperlinkInfo; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region DocFormFieldData
	public class DocFormFieldData : DocObjectBase {
		readonly DocFormFieldInfo formFieldInfo;
		public DocFormFieldData(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocFormFieldInfo formFieldInfo)
			: base(objectInfo, propertyContainer) {
			this.formFieldInfo = formFieldInfo;
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.FormFieldData; } }
		public DocFormFieldInfo FormFieldInfo { get { return formFieldInfo; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
