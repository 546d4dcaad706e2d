/*
 * BIFF5 line weights numbered 0 to 3, with Hairline at 0.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum BIFF5LineWeight {
		Hairline, // Default
		Single,
		Double,
		Thick
	}
}
