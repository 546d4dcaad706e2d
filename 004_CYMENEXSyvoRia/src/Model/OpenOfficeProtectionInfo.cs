/*
 * Protection info that holds only a raw password hash. IsEmpty is true when that array has zero
 * length.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class OpenOfficeProtectionInfo : IProtectionInfo
	{
		byte[] passwordHash;
		public OpenOfficeProtectionInfo(byte[] passwordHash)
		{
			this.passwordHash = passwordHash;
		}
		public bool IsEmpty { get { return this.passwordHash.Length == 0; } }

		public bool CheckPassword(string testPassword)
		{
			return false;
		}
	}
}
