/*
 * Exposes a page's main content area as a layout element, clipping its size to the page and
 * reading columns, line numbers and piece table from the model page area. Floating objects and
 * frames are kept when their piece table matches the area's. Floating tables are kept only when
 * they belong to the main document and to the area's section.
 */
namespace CYMENEX.IxriVik.API.Layout {
	#region Using Directives
	using System;
	using System.Drawing;
	using Model;
    using CYMENEX.IxriVik.API.Native;
    #endregion
    #region LayoutPageArea
    public class LayoutPageArea : LayoutPageAreaBase {
		internal LayoutPageArea(CYMENEX.IxriVik.Layout.PageArea pageArea, LayoutPage parent)
			: base(pageArea, parent) {
		}
		public override LayoutType Type { get { return LayoutType.PageArea; } }
        internal CYMENEX.IxriVik.Layout.LineNumberBoxCollection ModelLineNumberBoxes { get { return ModelPageArea.LineNumbers; } }
		protected override CYMENEX.IxriVik.Layout.ColumnCollection ModelColumns { get { return ModelPageArea.Columns; } }
		/// <summary>
		/// Only the size is clipped and the location is kept. For example, a page of 800x1000 and
		/// an area of 850x900 give 800x900.
		/// </summary>
		protected override Rectangle GetBounds() {
			Rectangle pageBounds = Parent.Bounds;
			int width = Math.Min(pageBounds.Width, ModelPageArea.Bounds.Width);
			int height = Math.Min(pageBounds.Height, ModelPageArea.Bounds.Height);
			return new Rectangle(ModelPageArea.Bounds.Location, new Size(width, height));
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitPageArea(this);
		}
		protected override PieceTable GetPieceTable()
		{
			return ModelPageArea.PieceTable;
		}
		/// <summary>
		/// Each of the three getters passes a different page collection through the same
		/// piece-table filter.
		/// </summary>
		public LayoutFloatingObjectCollection GetBackgroundFloatingObjects()
		{
			LayoutPage page = Parent;
			return GetFloatingObjectsCore(page.BackgroundFloatingObjects);
		}
		public LayoutFloatingObjectCollection GetFloatingObjects()
		{
			LayoutPage page = Parent;
			return GetFloatingObjectsCore(page.FloatingObjects);
		}
		public LayoutFloatingObjectCollection GetForegroundFloatingObjects()
		{
			LayoutPage page = Parent;
			return GetFloatingObjectsCore(page.ForegroundFloatingObjects);
		}
		public LayoutFrameCollection GetFrames() {
			return GetFramesCore();
		}
		protected override bool IsOwnFloatingTable(LayoutFloatingTable floatingTable) {
			// Tables from a piece table that is not the main one never belong here. Otherwise the
			// section must be the very same object, not merely an equal one.
			if (!floatingTable.ModelBox.PieceTable.IsMain)
				return false;
			return object.ReferenceEquals(floatingTable.ModelBox.Section, ModelPageArea.Section);
		}
		#region Obsolete
		/// <summary>
		/// Passing true to Obsolete turns any use of this property into a compile error.
		/// </summary>
		[Obsolete("This property has become obsolete. Use a pair of methods - 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)', where 'element' is the LayoutPageArea instance, and the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.EndUpdateDocument(SubDocument document)' method.", true)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public Document Document {
			get {
				LayoutPage page = this.GetParentByType<LayoutPage>();
				return page.MainDocument;
			}
		}
		#endregion
	}
	#endregion
}
