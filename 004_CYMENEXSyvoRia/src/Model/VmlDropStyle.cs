/*
 * VML drop styles: Combo, ComboEdit and Simple.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VmlDropStyle
	public enum VmlDropStyle {
		Combo,
		ComboEdit,
		Simple
	}
	#endregion
}
