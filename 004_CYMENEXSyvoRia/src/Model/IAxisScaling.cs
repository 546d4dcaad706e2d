
/*
 * Read-only axis scale: minimum, maximum and major unit, each paired with a flag saying whether it
 * is fixed.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IAxisScaling {
		double Min { get; }
		double Max { get; }
		double MajorUnit { get; }
		bool FixedMin { get; }
		bool FixedMax { get; }
		bool FixedMajorUnit { get; }
	}
}
