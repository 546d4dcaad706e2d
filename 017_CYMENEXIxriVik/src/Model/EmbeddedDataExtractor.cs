/*
 * Reads an entire stream into a byte array, rewinding seekable streams first and closing the
 * stream afterward unless leaveOpen is set.
 */
using CYMENEX.Utils;
using System.IO;

namespace CYMENEX.IxriVik.Model {
	public static class EmbeddedDataExtractor {
		public static byte[] GetRawData(Stream stream, bool leaveOpen) {
			Guard.ArgumentNotNull(stream, "stream");
			if (stream.CanSeek)
				stream.Seek(0, SeekOrigin.Begin);
			BinaryReader reader = new BinaryReader(stream);
			byte[] rawData = reader.ReadBytes((int)stream.Length);
			if (!leaveOpen)
				stream.Close();
			return rawData;
		}
	}
}
