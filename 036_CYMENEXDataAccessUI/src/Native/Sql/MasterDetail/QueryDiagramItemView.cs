/*
 * Draws a query item in a diagram with the inherited column-container view, but leaves out its
 * check box.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.MasterDetail {
	using CYMENEX.Utils.Drawing;
	using System.Drawing;

	using CYMENEX.XtraDiagram;

	internal sealed class QueryDiagramItemView : ColumnsContainerDiagramItemView {
		public QueryDiagramItemView(QueryDiagramItem item, DiagramAppearanceObject appearance)
			: base(item, appearance) {
		}

		/// <summary>
		/// Draws nothing and returns the given text bounds unchanged.
		/// </summary>
		protected override Rectangle DrawCheckBox(GraphicsCache cache, Rectangle textBounds) {
			return textBounds;
		}
	}
}
