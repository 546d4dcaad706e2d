/*
 * Protection info built on a 16-bit password verifier, where 0x0000 means no password is set and
 * makes IsEmpty true. Equality and the hash code use only that value; for example, a verifier of
 * 0x1234 hashes to 4660.
 */
using System;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{
	#region ProtectionByPasswordVerifier
	public class ProtectionByPasswordVerifier : IProtectionInfo
	{
		readonly ushort passwordVerifier;
		[CLSCompliant(false)]
		public const ushort PasswordNotSetted = 0x0000;
		[CLSCompliant(false)]
		public ProtectionByPasswordVerifier(ushort passwordVerifier)
		{
			this.passwordVerifier = passwordVerifier;
		}
		public bool IsEmpty { get { return this.passwordVerifier == PasswordNotSetted; } }
		[CLSCompliant(false)]
		public ushort Value { get { return this.passwordVerifier; } }
		public override bool Equals(object obj)
		{
			ProtectionByPasswordVerifier info = obj as ProtectionByPasswordVerifier;
			if (info == null)
				return false;
			return info.passwordVerifier == this.passwordVerifier;
		}
		public override int GetHashCode()
		{
			return this.passwordVerifier;
		}
		public override string ToString()
		{
			return this.passwordVerifier.ToString();
		}
		/// <summary>
		/// Computes the candidate's verifier with PasswordVerifierCalculator and matches it against
		/// the stored value.
		/// </summary>
		public bool CheckPassword(string testPassword)
		{
			PasswordVerifierCalculator calculator = new PasswordVerifierCalculator();
			ushort testHash = calculator.Calculate(testPassword);

			return this.Value == testHash;
		}
	}
	#endregion
}
