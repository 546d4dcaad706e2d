/*
 * Table style categories numbered 0 to 3, Custom first.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableStyleCategory
	public enum TableStyleCategory {
		Custom,
		Light,
		Medium,
		Dark
	}
	#endregion
}
