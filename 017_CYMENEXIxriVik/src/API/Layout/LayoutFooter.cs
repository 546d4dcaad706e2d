/*
 * Represents a page's footer area as a layout element: Type reports Footer, Accept dispatches to
 * VisitFooter, and the base class gets a rule for recognising the footer's own floating tables.
 * The update members forward to the matching footer calls of the section that the base class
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
	public class LayoutFooter : LayoutHeaderFooterBase {
		internal LayoutFooter(FooterPageArea footer, LayoutPage parent) : base(footer, parent) {
		}
		public override LayoutType Type {
			get { return LayoutType.Footer; }
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitFooter(this);
		}
		/// <summary>
		/// Obsolete with error set to true, so any call site fails to compile. The override still
		/// exists because the base class declares the method abstract.
		/// </summary>
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)' where 'element' is LayoutFooter instance.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override SubDocument BeginUpdate() {
			return Section.BeginUpdateFooter();
		}
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)' where 'element' is LayoutFooter instance.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override SubDocument BeginUpdate(HeaderFooterType type) {
			return Section.BeginUpdateFooter(type);
		}
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.EndUpdateDocument(SubDocument document)' method instead.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void EndUpdate(SubDocument document) {
			Section.EndUpdateFooter(document);
		}
		/// <summary>
		/// A floating table belongs to the footer when its model piece table reports IsFooter;
		/// LayoutHeader tells its own tables apart in the same way with IsHeader.
		/// </summary>
		protected override bool IsOwnFloatingTable(LayoutFloatingTable floatingTable) {
			return floatingTable.ModelBox.PieceTable.IsFooter;
		}
	}
}
