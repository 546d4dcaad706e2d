/*
 * Represents a page's header area as a layout element: Type reports Header, Accept dispatches to
 * VisitHeader, and the base class gets a rule for recognising the header's own floating tables.
 * The update members forward to the matching header calls of the section that the base class
 * finds. They are marked obsolete as errors and hidden from editors.
 */
using System;

#region Using Directives
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using System.ComponentModel;
#endregion
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutHeader : LayoutHeaderFooterBase {
		internal LayoutHeader(HeaderPageArea header, LayoutPage parent) : base(header, parent) {
		}
		public override LayoutType Type {
			get { return LayoutType.Header; }
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitHeader(this);
		}
		/// <summary>
		/// Obsolete with error set to true, so any call site fails to compile. The override still
		/// exists because the base class declares the method abstract.
		/// </summary>
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)' where 'element' is LayoutHeader instance.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override SubDocument BeginUpdate() {
			return Section.BeginUpdateHeader();
		}
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)' where 'element' is LayoutHeader instance.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override SubDocument BeginUpdate(HeaderFooterType type) {
			return Section.BeginUpdateHeader(type);
		}
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.EndUpdateDocument(SubDocument document)' method instead.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void EndUpdate(SubDocument document) {
			Section.EndUpdateHeader(document);
		}
		/// <summary>
		/// A floating table belongs to the header when its model piece table reports IsHeader;
		/// LayoutFooter uses IsFooter in the same place.
		/// </summary>
		protected override bool IsOwnFloatingTable(LayoutFloatingTable floatingTable) {
			return floatingTable.ModelBox.PieceTable.IsHeader;
		}
	}
}
