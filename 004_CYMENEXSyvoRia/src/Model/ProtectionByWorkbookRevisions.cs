/*
 * Holds the 16-bit verifier of the workbook revisions password, with 0x0000 meaning not set and
 * making IsEmpty true. Equals accepts only another ProtectionByWorkbookRevisions, so a
 * ProtectionByPasswordVerifier carrying the same number is never equal to it.
 */
using System;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{
	#region ProtectionByWorkbookRevisions
	public class ProtectionByWorkbookRevisions : IProtectionInfo
	{
		readonly ushort revisionsPasswordVerifier;
		[CLSCompliant(false)]
		public const ushort RevisionsPasswordNotSetted = 0x0000;
		[CLSCompliant(false)]
		public ProtectionByWorkbookRevisions(ushort revisionsPasswordVerifier)
		{
			this.revisionsPasswordVerifier = revisionsPasswordVerifier;
		}
		public bool IsEmpty { get { return this.revisionsPasswordVerifier == RevisionsPasswordNotSetted; } }
		[CLSCompliant(false)]
		public ushort Value { get { return this.revisionsPasswordVerifier; } }
		public override bool Equals(object obj)
		{
			ProtectionByWorkbookRevisions info = obj as ProtectionByWorkbookRevisions;
			if (info == null)
				return false;
			return info.revisionsPasswordVerifier == this.revisionsPasswordVerifier;
		}
		/// <summary>
		/// The hash code is the verifier widened to int, so equal instances always share it.
		/// </summary>
		public override int GetHashCode()
		{
			return this.revisionsPasswordVerifier;
		}
		public override string ToString()
		{
			return this.revisionsPasswordVerifier.ToString();
		}
		/// <summary>
		/// Checks a candidate by computing its verifier with the same calculator the document
		/// verifier uses and comparing the two numbers.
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
