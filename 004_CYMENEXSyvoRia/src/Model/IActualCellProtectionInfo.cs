
/*
 * Read-only pair of cell protection flags, Locked and Hidden.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IActualCellProtectionInfo {
		bool Locked { get; }
		bool Hidden { get; }
	}
}
