/*
 * Factory that picks a hover layout item by the box's runtime type and builds it through a
 * constructor taking the view, box, start position, piece table, mouse point and page index.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Native;

namespace CYMENEX.IxriVik.Layout {
	public class HoverLayoutItems : ObjectFactoryBase<LayoutItem, IHoverLayoutItem> {
		#region GetConstructorParameters
		protected override Type[] GetConstructorParameters<TKey, T>() {
			return new Type[] { typeof(RichEditView), typeof(TKey), typeof(DocumentLogPosition), typeof(PieceTable), typeof(Point), typeof(int) };
		}
		#endregion
		#region Get
		public IHoverLayoutItem Get(RichEditView view, Box box, DocumentLogPosition start, PieceTable pieceTable, Point mousePosition, int pageIndex) {
			// The argument array must follow the type order from GetConstructorParameters, since
			// the constructor is matched by those types.
			return Get(box.GetType(), new object[] { view, box, start, pieceTable, mousePosition, pageIndex });
		}
		#endregion
	}
}
