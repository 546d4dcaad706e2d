/*
 * Pairs a pivot area with a settable format action and a differential format.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IPivotFormat {
		PivotArea PivotArea { get; }
		FormatAction FormatAction { get; set; }
		IDifferentialFormat DifferentialFormat { get; }
	}
}
