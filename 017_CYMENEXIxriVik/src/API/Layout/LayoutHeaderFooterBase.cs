/*
 * Shared base for header and footer page areas, which reads columns, bounds and piece table
 * through the model HeaderFooterPageAreaBase. It finds and caches the native section of the main
 * document whose inner section is the model area's section, and derived classes use it for their
 * update members. The floating object and frame getters take the parent page's collections and
 * pass them to the base class's core helpers.
 */
#region Using Directives
using System;
using System.Drawing;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using System.ComponentModel;

#endregion
namespace CYMENEX.IxriVik.API.Layout {
	public abstract class LayoutHeaderFooterBase : LayoutPageAreaBase {
		/// <summary>
		/// Filled on the first successful lookup through Section. A null result is not cached, so
		/// the search repeats on each access until a section matches.
		/// </summary>
		NativeSection section;
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)' where 'element' is the LayoutHeader or LayoutFooter instance.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract SubDocument BeginUpdate();
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)' where 'element' is the LayoutHeader or LayoutFooter instance.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract SubDocument BeginUpdate(HeaderFooterType type);
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.EndUpdateDocument(SubDocument document)' method instead.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract void EndUpdate(SubDocument document);
		internal LayoutHeaderFooterBase(HeaderFooterPageAreaBase modelHeaderFooter, LayoutPage parent)
			: base(modelHeaderFooter, parent) {
		}
		internal HeaderFooterPageAreaBase ModelHeaderFooter { get { return (HeaderFooterPageAreaBase)ModelPageArea; } }
		protected override IxriVik.Layout.ColumnCollection ModelColumns { get { return ModelHeaderFooter.Columns; } }
		internal NativeSection Section { get { if (section == null) section = GetSection(); return section; } }
		protected override Rectangle GetBounds() {
			return ModelHeaderFooter.Bounds;
		}
		protected override PieceTable GetPieceTable() {
			return ModelHeaderFooter.PieceTable;
		}
		/// <summary>
		/// Scans the main document's sections from the first one and returns the first whose
		/// InnerSection equals the model area's section by ==, or null when none matches.
		/// </summary>
		NativeSection GetSection() {
			LayoutPage page = GetParentByType<LayoutPage>();
			for (int i = 0; i < page.MainDocument.Sections.Count; i++) {
				NativeSection sect = (NativeSection)page.MainDocument.Sections[i];
				if (sect.InnerSection == ModelHeaderFooter.Section)
					return sect;
			}
			return null;
		}
		public LayoutFloatingObjectCollection GetBackgroundFloatingObjects() {
			// The cast holds because the constructor only accepts a LayoutPage as parent.
			LayoutPage page = (LayoutPage)Parent;
			return GetFloatingObjectsCore(page.BackgroundFloatingObjects);
		}
		public LayoutFloatingObjectCollection GetFloatingObjects() {
			LayoutPage page = (LayoutPage)Parent;
			return GetFloatingObjectsCore(page.FloatingObjects);
		}
		public LayoutFloatingObjectCollection GetForegroundFloatingObjects() {
			LayoutPage page = (LayoutPage)Parent;
			return GetFloatingObjectsCore(page.ForegroundFloatingObjects);
		}
		public LayoutFrameCollection GetFrames() {
			return GetFramesCore();
		}
	}
}
