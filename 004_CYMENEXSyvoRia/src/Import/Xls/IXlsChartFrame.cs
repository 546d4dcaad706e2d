/*
 * Chart frame settings: frame type, plain at 0 or with shadow at 4, plus automatic size and
 * automatic position flags.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartFrameType: int {
		Frame = 0x0000,
		FrameWithShadow = 0x0004
	}
	#region IXlsChartFrame
	public interface IXlsChartFrame {
		XlsChartFrameType FrameType { get; set; }
		bool AutoSize { get; set; }
		bool AutoPosition { get; set; }
	}
	#endregion
}
