/*
 * Receives notice that a tile item element's properties changed, and exposes the tile control.
 */
namespace CYMENEX.XtraEditors {
	public interface INotifyElementPropertiesChanged {
		void OnElementPropertiesChanged(TileItemElement element);
		ITileControl TileControl { get; }
	}
}
