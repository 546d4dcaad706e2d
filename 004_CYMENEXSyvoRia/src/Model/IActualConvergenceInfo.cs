/*
 * Read-only float offsets for the four sides, returned by IActualGradientFillInfo.Convergence.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model
{
	public interface IActualConvergenceInfo {
		float Left { get; }
		float Right { get; }
		float Top { get; }
		float Bottom { get; }
	}
}
