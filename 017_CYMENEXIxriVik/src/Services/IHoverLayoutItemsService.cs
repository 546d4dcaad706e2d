/*
 * Registry that maps layout item types to hover layout types; it is queried for the hover item of
 * a box at a logical point on a page.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
namespace CYMENEX.IxriVik.Services {
	#region IHoverLayoutItemsService
	public interface IHoverLayoutItemsService {
		void Add<TLayoutItem, THoverLayout>() where TLayoutItem : LayoutItem where THoverLayout : IHoverLayoutItem;
		void AddIfNotPresent<TLayoutItem, THoverLayout>() where TLayoutItem : LayoutItem where THoverLayout : IHoverLayoutItem;
		/// <summary>
		/// Removal takes only the layout item type, so registrations are keyed by that type.
		/// </summary>
		void Remove<TLayoutItem>() where TLayoutItem : LayoutItem;
		void Clear();
		IHoverLayoutItem Get(RichEditView view, Layout.Box box, DocumentLogPosition start, PieceTable pieceTable, Point logicalPoint, int pageIndex);
	}
	#endregion
}
