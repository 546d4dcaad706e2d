/*
 * Helpers for the image byte format. They choose an encoder for an image and convert a length to
 * four little-endian bytes and back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils {
	public static class ImageStreamerTools {
		public static ImageCodecInfo GetCodec(Image image) {
			ImageCodecInfo res = FindCodec(GetFormat(image));
			if(res == null)
				res = FindCodec(ImageFormat.Png);
			return res;
		}
		/// <summary>
		/// Lowest byte first. For example, 300 (0x12C) becomes {0x2C, 0x01, 0x00, 0x00}.
		/// </summary>
		public static byte[] GetSize(int size) {
			return new  byte[]{(byte)(size & 0xff), (byte)(((uint)size >> 8) & 0xff), 
				(byte)(((uint)size >> 16) & 0xff),(byte)(((uint)size >> 24) & 0xff)};
		}
		public static int GetSize(byte[] size, int position) {
			return (int)(size[position] | (size[position + 1] << 8) | (size[position + 2] << 16) | (size[position + 3] << 24));
		}
		static ImageFormat GetFormat(Image image) {
			ImageFormat format = image.RawFormat;
			// JPEG images and in-memory bitmaps are re-encoded as PNG. Any format with no
			// installed encoder also falls back to PNG in GetCodec.
			if(format.Equals(ImageFormat.Jpeg) || format.Equals(ImageFormat.MemoryBmp))
				format = ImageFormat.Png;
			return format;
		}
		static ImageCodecInfo FindCodec(ImageFormat format) {
			foreach(ImageCodecInfo ici in ImageCodecInfo.GetImageEncoders()) {
				if(ici.FormatID.Equals(format.Guid))
					return ici;
			}
			return null;
		}
	}
}
