/*
 * Client anchor carrying a width and a height, stored as two 32-bit integers in that order.
 */
using System.IO;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class OfficeArtClientAnchorHeaderFooter : OfficeArtClientAnchorBase {
		int width;
		int height;
		public static OfficeArtClientAnchorHeaderFooter FromStream(BinaryReader reader) {
			OfficeArtClientAnchorHeaderFooter header = new OfficeArtClientAnchorHeaderFooter();
			header.Read(reader);
			return header;
		}
		public int Width {
			get { return width; }
			set {
				Guard.ArgumentPositive(value, "Width");
				width = value;
			}
		}
		public int Height {
			get { return height; }
			set {
				Guard.ArgumentPositive(value, "Height");
				height = value;
			}
		}
		protected internal void Read(BinaryReader reader) {
			// Reading goes through the property setters, so Guard.ArgumentPositive also checks the
			// values coming from the stream.
			Width = reader.ReadInt32();
			Height = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Width);
			writer.Write(Height);
		}
		protected override int GetSize() {
			// Two 4-byte integers, matching what WriteCore emits.
			return 8;
		}
	}
}
