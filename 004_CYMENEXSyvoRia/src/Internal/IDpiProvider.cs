/*
 * DPI values as ints and a scale as a float; int division truncates, so 144 / 96 gives 1.
 */
namespace CYMENEX.SyvoRia.Internal {
	public interface IDpiProvider {
		int SystemDpi { get; }
		int DeviceDpi { get; }
	}
	public interface IDpiScaleProvider {
		float DpiScale { get; }
	}
}
