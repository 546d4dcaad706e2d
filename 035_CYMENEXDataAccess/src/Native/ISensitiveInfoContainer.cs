/*
 * A contract that exposes one flag telling whether sensitive info is present.
 */
namespace CYMENEX.DataAccess.Native {
	public interface ISensitiveInfoContainer {
		bool HasSensitiveInfo { get; }
	}
}
