/*
 * Declares two settable cell protection flags, Locked and Hidden.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface ICellProtectionInfo {
		bool Locked { get; set; }
		bool Hidden { get; set; }
	}
}
