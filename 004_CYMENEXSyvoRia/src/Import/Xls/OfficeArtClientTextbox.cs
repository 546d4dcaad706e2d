/*
 * Drawing record for a client text box whose content is an XlsTextObjData, read from the stream
 * with the help of a content builder.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class OfficeArtClientTextbox : OfficeDrawingPartBase {
		readonly XlsTextObjData data = new XlsTextObjData();
		public static OfficeArtClientTextbox FromStream(BinaryReader reader, XlsContentBuilder contentBuilder) {
			OfficeArtClientTextbox textbox = new OfficeArtClientTextbox();
			textbox.Data.Read(reader, contentBuilder);
			return textbox;
		}
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF00D; } }
		public override int HeaderVersion { get { return 0x0000; } }
		public XlsTextObjData Data { get { return data; } }
		protected override void WriteCore(BinaryWriter writer) {
			// The text goes into its own text-object chunk, after which the writer switches back
			// to a drawing chunk for the records that follow. With a writer that is not an
			// XlsChunkWriter, nothing is written.
			XlsChunkWriter xlsWriter = writer as XlsChunkWriter;
			if(xlsWriter != null) {
				xlsWriter.Flush();
				xlsWriter.SetNextChunk(new XlsCommandTextObject());
				data.Write(xlsWriter);
				xlsWriter.Flush();
				xlsWriter.SetNextChunk(new XlsCommandMsoDrawing());
			}
		}
		protected override int GetSize() {
			return 0;
		}
	}
}
