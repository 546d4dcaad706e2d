/*
 * Three modes for when an item is selected: SelectItemOnHotTrack, SelectItemOnClick or
 * SelectItemOnHotTrackEx.
 */
namespace CYMENEX.XtraEditors {
	public enum HotTrackSelectMode { SelectItemOnHotTrack, SelectItemOnClick, SelectItemOnHotTrackEx };
}
