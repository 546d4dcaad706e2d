/*
 * View info for the context buttons of a tile item, treating its owner as a TileItemViewInfo and
 * exposing that tile item as DataItem. It asks the item for the SVG palette, using the base
 * palette when that is null, and for the default fore color, starting from the base color.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors {
	public class TileItemContextItemsCollectionViewInfo : ContextItemCollectionViewInfo {
		public TileItemContextItemsCollectionViewInfo(ContextItemCollection coll, ContextItemCollectionOptions options, ISupportContextItems owner)
			: base(coll, options, owner) {
		}
		TileItemViewInfo ItemInfo {
			get { return Owner as TileItemViewInfo; }
		}
		public override object DataItem {
			get { return ItemInfo?.Item; }
		}
		protected override ISvgPaletteProvider GetSvgPalleteCore(ObjectState state = ObjectState.Normal) {
			ISvgPaletteProvider itemSvgPalette = ItemInfo.GetContextButtonsSvgPalette(state);
			return itemSvgPalette ?? base.GetSvgPalleteCore(state);
		}
		protected override Color GetItemsDefaultForeColor() {
			Color foreColor = base.GetItemsDefaultForeColor();
			return ItemInfo.GetContextButtonsDefaultForeColor(foreColor);
		}
	}
}
