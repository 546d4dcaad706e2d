/*
 * Ribbon drop-down kind: plain popup or gallery drop-down.
 */
namespace CYMENEX.Diagram.Core.Native.Ribbon {
	public enum DropDownType {
		Popup,
		GalleryDropDown
	}
}
