/*
 * Writes the workbook theme as a length-prefixed block. The inherited CreateInternalZipArchive
 * fills an in-memory stream, and that stream's bytes follow a 4-byte Int32 length.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Export.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export
{
	class SdmThemeExporter : XlsThemesExporter
	{
		/// <summary>
		/// The same writer is also handed to the base constructor, so the block lands in the stream
		/// the base class writes to.
		/// </summary>
		readonly BinaryWriter writer;

		public SdmThemeExporter(DocumentModel model, BinaryWriter writer)
			: base(writer, model)
		{
			this.writer = writer;
		}

		public override void Export()
		{
			using (MemoryStream archive = new MemoryStream())
			{
				CreateInternalZipArchive(archive);
				ExportTheme(archive.ToArray());
			}
		}

		/// <summary>
		/// An empty archive writes only the length 0 with no data bytes, so a reader must check the
		/// length before reading the block.
		/// </summary>
		void ExportTheme(Byte[] themeData)
		{
			Int32 themeDataLength = themeData.Length;
			writer.Write(themeDataLength);
			if (themeDataLength > 0)
				writer.Write(themeData);
		}
	}
}
