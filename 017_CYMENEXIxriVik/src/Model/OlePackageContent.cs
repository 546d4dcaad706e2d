/*
 * Reads and writes the native payload stored in an Ole10Native stream. Read checks a leading
 * 32-bit size. For a prog id other than "Package" it takes the rest as data. For "Package" it
 * walks a header, a skipped null-terminated name, a null-terminated path, a separator, a
 * length-prefixed display name and a length-prefixed content block. Write emits that same layout,
 * and Pack wraps it in a new memory stream. Instances are created only through TryParse and Pack.
 */
using CYMENEX.Utils.Internal;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using System;
using System.IO;
using System.Text;

namespace CYMENEX.IxriVik.Model {
	public class OlePackageContent {
		#region Static
		static readonly byte[] HeaderBytes = new byte[] { 0x02, 0x00 };
		static readonly byte[] SeparatorBytes = new byte[] { 0, 0, 3, 0 };
		/// <summary>
		/// Any exception, such as an index past the end of a short array, becomes false; content is
		/// never null but may be partly filled after a failure.
		/// </summary>
		public static bool TryParse(string progId, byte[] rawData, out OlePackageContent content) {
			content = new OlePackageContent();
			try {
				return content.Read(progId, rawData);
			}
			catch {
				return false;
			}
		}
		public static Stream Pack(string dataPath, string displayName, byte[] data) {
			OlePackageContent content = new OlePackageContent() {
				DataPath = dataPath,
				DisplayName = displayName,
				Data = data
			};
			MemoryStream result = new MemoryStream();
			content.Write(result);
			// After Write the memory stream's position sits at its end.
			return result;
		}
		#endregion
		private OlePackageContent() { }
		public string DisplayName { get; set; }
		public string DataPath { get; set; }
		public byte[] Data { get; set; }
		bool Read(string progId, byte[] rawData) {
			Encoding enc = Encoding.ASCII;
			int index = 0;
			int dataLength = rawData.Length;
			int objectDataSize = BitConverter.ToInt32(rawData, index);
			// The size must equal the remaining length exactly: a 100-byte array needs a stored
			// value of 96.
			if(objectDataSize != dataLength - 4)
				return false;
			index += 4;
			if (progId != "Package") {
				Data = new byte[objectDataSize];
				Array.Copy(rawData, index, Data, 0, objectDataSize);
				return true;
			}
			// These header reads have no bounds check; an array that ends here throws, and
			// TryParse turns that into false.
			for(int i = 0; i < HeaderBytes.Length; i++) {
				if (rawData[index] != HeaderBytes[i])
					return false;
				index++;
			}
			// Skips the first null-terminated string, which Write fills with the file-name part of
			// the path.
			while (index < dataLength && rawData[index] != 0)
				index++;
			index++;
			var objectDataPathLength = 0;
			while (index < dataLength && rawData[index] != 0) {
				objectDataPathLength++;
				index++;
			}
			// The path is the ASCII text between the current index and its terminating zero; it is
			// empty if the array ends first.
			DataPath = enc.GetString(rawData, index - objectDataPathLength, objectDataPathLength);
			index++;
			// Steps over the path's zero and the four separator bytes without checking their
			// values.
			index += SeparatorBytes.Length;
			if (index < 0 || index > dataLength - 4)
				return false;
			// The stored length counts the trailing zero, hence the minus one; a stored 0 gives -1
			// and fails the next check.
			int objectDisplayNameLength = BitConverter.ToInt32(rawData, index) - 1;
			index += 4;
			if (objectDisplayNameLength < 0 || objectDisplayNameLength > dataLength - index)
				return false;
			DisplayName = enc.GetString(rawData, index, objectDisplayNameLength);
			index += objectDisplayNameLength;
			index++;
			if (index > dataLength - 4)
				return false;
			// The content length must fit in the bytes that remain, or the parse fails.
			int objectContentsLength = BitConverter.ToInt32(rawData, index);
			index += 4;
			if (objectContentsLength < 0 || objectContentsLength > dataLength - index)
				return false;
			Data = new byte[objectContentsLength];
			Array.Copy(rawData, index, Data, 0, objectContentsLength);
			return true;
		}
		public void Write(Stream stream) {
			Encoding enc = Encoding.ASCII;
			// DataPath and DisplayName must be non-null, since ASCII encoding rejects null;
			// "docs/a.txt" yields the file-name part "a.txt".
			byte[] objectDataFileName = enc.GetBytes(Path.GetFileName(DataPath));
			byte[] objectDataPath = enc.GetBytes(DataPath);
			byte[] objectDisplayName = enc.GetBytes(DisplayName);
			// Counts every byte after the size field itself: with path "a.txt", display name "a"
			// and 10 data bytes, the total is 2+6+6+4+6+14 = 38, matching Read's length minus 4
			// check.
			Int32 objectDataSize = HeaderBytes.Length +
				(objectDataFileName.Length + 1) +
				(objectDataPath.Length + 1) +
				SeparatorBytes.Length +
				(4 + objectDisplayName.Length + 1) +
				(4 + Data.Length);
			stream.Write(BitConverter.GetBytes(objectDataSize), 0, 4);
			stream.Write(HeaderBytes, 0, HeaderBytes.Length);
			stream.Write(objectDataFileName, 0, objectDataFileName.Length);
			stream.WriteByte(0);
			stream.Write(objectDataPath, 0, objectDataPath.Length);
			stream.WriteByte(0x00);
			stream.Write(SeparatorBytes, 0, SeparatorBytes.Length);
			stream.Write(BitConverter.GetBytes(objectDisplayName.Length + 1), 0, 4);
			stream.Write(objectDisplayName, 0, objectDisplayName.Length);
			stream.WriteByte(0);
			stream.Write(BitConverter.GetBytes(Data.Length), 0, 4);
			stream.Write(Data, 0, Data.Length);
		}
	}
}
