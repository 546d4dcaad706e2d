/*
 * What a size value represents: Area 0 or Width 1.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SizeRepresentsType
	public enum SizeRepresentsType {
		Area,
		Width
	}
	#endregion
}
