/*
 * Drop-down styles and checkbox states, each numbered from zero, so the defaults are Combo and
 * Unchecked.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsDropDownStyle : int { // 0x000A
		Combo = 0,
		ComboEdit = 1,
		Simple = 2,
		Max = 3
	}
	public enum XlsCheckboxState : int { // 0x000F
		Unchecked = 0,
		Checked = 1,
		Mixed = 2
	}
}
