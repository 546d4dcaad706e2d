/*
 * Stores a spreadsheet password hash together with the salt, spin count and algorithm used to make
 * it, and checks a candidate password by recomputing its hash with those same three values and
 * comparing the bytes. Hash and salt must be non-null, and IsEmpty is true when the hash array has
 * zero length. Two instances are equal when hash, salt, spin count and algorithm all match.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{
	public class CryptographicProtectionInfo : IProtectionInfo
	{
		readonly byte[] hashValue;
		readonly byte[] saltValue;
		readonly int spinCount;
		readonly HashAlgorithmType algorithmType;

		public CryptographicProtectionInfo(byte[] hashValue, byte[] saltValue, int spinCount, HashAlgorithmType algorithmType)
		{
			Guard.ArgumentNotNull(hashValue, "hashValue");
			Guard.ArgumentNotNull(saltValue, "saltValue");
			this.hashValue = hashValue;
			this.saltValue = saltValue;
			this.spinCount = spinCount;
			this.algorithmType = algorithmType;
		}

		public bool IsEmpty { get { return this.hashValue.Length == 0; } }
		public byte[] HashValue { get { return this.hashValue; } }
		public byte[] SaltValue { get { return this.saltValue; } }
		public int SpinCount { get { return this.spinCount; } }
		public HashAlgorithmType AlgorithmType { get { return this.algorithmType; } }

		public override bool Equals(object obj)
		{
			CryptographicProtectionInfo info = obj as CryptographicProtectionInfo;
			if (info == null)
				return false;
			return
				SpreadsheetPasswordHashCalculator.CompareByteArrays(this.hashValue, info.hashValue) &&
				SpreadsheetPasswordHashCalculator.CompareByteArrays(this.saltValue, info.saltValue) &&
				this.spinCount == info.spinCount &&
				this.algorithmType == info.algorithmType;
		}
		/// <summary>
		/// Only hash and salt feed the hash code. Spin count and algorithm are left out, but equal
		/// instances still get equal codes because Equals also compares hash and salt.
		/// </summary>
		public override int GetHashCode()
		{
			CombinedHashCode hashInfo = new CombinedHashCode(5381);
			hashInfo.AddByteArray(this.hashValue);
			hashInfo.AddByteArray(this.saltValue);
			return hashInfo.CombinedHash32;
		}

		public override string ToString()
		{
			// Shows the first five hash bytes as Base64, which is eight characters. A hash shorter
			// than five bytes falls back to the default object text.
			int demandedLength = 5;
			if (this.hashValue == null || this.hashValue.Length < demandedLength)
				return base.ToString();
			return Convert.ToBase64String(this.hashValue, 0, 5);
		}
		/// <summary>
		/// Uses the stored salt, spin count and algorithm, so a candidate matches only when it
		/// reproduces the stored hash bytes exactly.
		/// </summary>
		public bool CheckPassword(string testPassword)
		{
			SpreadsheetPasswordHashCalculator calculator = new SpreadsheetPasswordHashCalculator();
			byte[] testHashValue = calculator.CalculatePasswordHashSpreadsheet(testPassword, this.SaltValue, this.SpinCount, this.AlgorithmType);
			return SpreadsheetPasswordHashCalculator.CompareByteArrays(testHashValue, this.hashValue);
		}
	}
}
