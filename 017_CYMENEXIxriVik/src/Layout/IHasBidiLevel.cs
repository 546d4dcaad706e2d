/*
 * Lets layout items carry a bidirectional level and an analyzer run index.
 */
namespace CYMENEX.IxriVik.Layout {
	internal interface IHasBidiLevel {
		int BidiLevel { get; set; }
		int AnalyzerRunIndex { get; set; }
	}
}
