/*
 * VML object kinds numbered from Button 0 to Rect 18.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VmlObjectType
	public enum VmlObjectType {
		Button,
		Checkbox,
		Dialog,
		Drop,
		Edit,
		GBox,
		Label,
		LineA,
		List,
		Movie,
		Note,
		Pict,
		Radio,
		RectA,
		Scroll,
		Spin,
		Shape,
		Group,
		Rect
	}
	#endregion
}
