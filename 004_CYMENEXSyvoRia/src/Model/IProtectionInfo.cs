/*
 * Protection data that reports whether it is empty and checks a password string.
 */
using CYMENEX.Data;
namespace CYMENEX.SyvoRia.Model {
	#region IProtectionInfo
	public interface IProtectionInfo {
		bool IsEmpty { get; }
		bool CheckPassword(string password);
	}
	#endregion
}
