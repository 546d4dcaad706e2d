/*
 * Reads a short metafile header from a stream as consecutive 16-bit fields and turns its extents
 * into a picture size in model units. FromStream must start at the header, and the descriptor then
 * takes that header's EMU size.
 */
using System;
using System.Linq;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using System.IO;

namespace CYMENEX.IxriVik.Import.Doc {
	#region MetaStreamDocMetafileHeader
	public class MetaStreamDocMetafileHeader : DocMetafileHeader {
		public static MetaStreamDocMetafileHeader FromStream(Stream stream) {
			MetaStreamDocMetafileHeader res = new MetaStreamDocMetafileHeader();
			int mappingMode = ReadInt16(stream);
			System.Diagnostics.Debug.Assert(mappingMode == 8);
			int xExt = ReadInt16(stream);
			int yExt = ReadInt16(stream);
			System.Diagnostics.Debug.Assert(xExt != 0 || yExt != 0);
			// Extents below 1, including zero or negative values, are clamped to 1 so the size is
			// never empty; for example, xExt 0 gives width 1.
			res.WidthInHundredthsOfMillimeter = Math.Max(1, xExt);
			res.HeightInHundredthsOfMillimeter = Math.Max(1, yExt);
			int bitmapSize = ReadInt16(stream); 
			return res;
		}

		static short ReadInt16(Stream stream) {
			byte[] buffer = new byte[2];
			stream.Read(buffer, 0, buffer.Length);
			return BitConverter.ToInt16(buffer, 0);
		}
	}
	#endregion

	#region MetaStreamPictureDescriptor
	public class MetaStreamPictureDescriptor : PictureDescriptor {
		public MetaStreamPictureDescriptor(MetaStreamDocMetafileHeader header, DocumentModelUnitConverter unitConverter) {
			HorizontalScaleFactor = 1000;
			VerticalScaleFactor = 1000;
			Width = unitConverter.EmuToModelUnits(header.WidthInEmus);
			Height = unitConverter.EmuToModelUnits(header.HeightInEmus);
		}
	}
	#endregion
}
