/*
 * Draws table boxes as a background and checkbox, then a header line and a greyed source-name
 * line, centred together vertically. It also holds the column-row item types, which all use the
 * shared column view.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraDiagram.Base;
using CYMENEX.XtraDiagram.ViewInfo;
using CYMENEX.XtraDiagram;
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.UI.Native.DataFederation;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
	internal sealed class TableDiagramItemView : TableDiagramItemViewBase, IDiagramItemView {
		/// <summary>
		/// Equal to TableDiagramItem.TextSpacing, which the content height is computed from; if one
		/// changes without the other, the drawn text no longer matches the measured height.
		/// </summary>
		const int TextHeightSeparator = 3;
		new TableDiagramItem Item { get { return (TableDiagramItem)base.Item; } }
		public TableDiagramItemView(TableDiagramItem item, SelectionItemData node, DiagramAppearanceObject appearance)
			: base(item, node, appearance) {
		}
		void IDiagramItemView.Draw(GraphicsCache cache, DiagramItemDrawArgs args) {
			var rect = DrawBackgroundAndCheckBox(cache);
			// A zero width from the background step means there is no room left for text.
			if(rect.Width == 0) return;
			int headerHeight = Item.HeaderHeight;
			int sourceNameHeight = Item.SourceNameHeight;
			int totalTextHeight = headerHeight + TextHeightSeparator + sourceNameHeight;
			// Example: rect height 40, header 13, source 13 gives a total of 29, so headerY = 11 /
			// 2 = 5 in integer division. The header is drawn at Y+5 and the source name at Y+21.
			int headerY = (rect.Height - totalTextHeight) / 2;
			rect.Y += headerY;
			rect.Height = headerHeight;
			DrawHeaderText(cache, rect);
			rect.Y += headerHeight + TextHeightSeparator;
			rect.Height = sourceNameHeight;
			// Right-to-left is taken from the root diagram control so that the source name follows
			// the control's reading direction.
			bool rightToLeft = ((System.Windows.Forms.Control)((IDiagramItem)Item).GetRootDiagram()).RightToLeft == System.Windows.Forms.RightToLeft.Yes;
			// The source colour blends a fixed grey with the item's fore colour; the brush is
			// disposed once the text is drawn.
			using(var brush = new SolidBrush(DXColor.Blend(System.Drawing.Color.FromArgb(255, 120, 120, 120), ItemAppearance.ForeColor)))
				ImageHelper.DrawText(cache, Item.Font, brush, rect, rightToLeft, Item.SourceName ?? string.Empty);
		}
	}
    abstract class TableColumnBaseDiagramItem : TableColumnDiagramItemBase {
		public new SelectionItemData Node { get { return (SelectionItemData)base.Node; } }
        protected TableColumnBaseDiagramItem(TableDiagramItem parent, SelectionItemData node) : base(parent, node) {
        }
		/// <summary>
		/// All column rows, named or all-columns, are drawn by TableColumnDiagramItemView.
		/// </summary>
		protected override IDiagramItemView CreateView(DiagramControlViewInfo viewInfo, DiagramAppearanceObject appearance) {
			return new TableColumnDiagramItemView(Node, appearance, this);
		}
    }
    class TableAllColumnsDiagramItem : TableColumnBaseDiagramItem {
		public TableAllColumnsDiagramItem(TableDiagramItem parent, SelectionItemData node) : base(parent, node) {
		}
		/// <summary>
		/// The all-columns row shows localized fixed text instead of a column name.
		/// </summary>
		public override string FullText {
			get {
				return CYMENEX.DataAccess.Localization.DataAccessLocalizer.GetString(CYMENEX.DataAccess.Localization.DataAccessStringId.AllColumnsNodeName);
			}
		}
    }
	internal sealed class TableColumnDiagramItemView : TableColumnDiagramItemViewBase {
		public TableColumnDiagramItemView(CYMENEX.DataAccess.Native.Sql.QueryBuilder.SelectionItemDataBase node, DiagramAppearanceObject appearance, TableColumnDiagramItemBase item) 
			: base(node, appearance, item) {
		}
	}
}
