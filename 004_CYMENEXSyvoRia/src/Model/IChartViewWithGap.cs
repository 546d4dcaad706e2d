/*
 * Declares gap width and gap depth, each as a property plus a separate Core setter.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IChartViewWithGapWidth {
		int GapWidth { get; set; }		
		void SetGapWidthCore(int value);
	}
	public interface IChartViewWithGapDepth {
		int GapDepth { get; set; }
		void SetGapDepthCore(int value);
	}
}
