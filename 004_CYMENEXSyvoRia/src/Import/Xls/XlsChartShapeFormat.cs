/*
 * Reads and writes a binary shape-format record made of an object context, a reserved word, a
 * checksum and a length-prefixed block of drawing property bytes. SetupShapeProperties imports
 * that block into a ShapeProperties. Content is never null, so callers can use its Length
 * directly.
 */
using CYMENEX.Data.Import.Xls;
using System.IO;
using CYMENEX.Office.Drawing;
using CYMENEX.Data;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsChartShapeFormat
	public class XlsChartShapeFormat {
		byte[] content = EmptyArray<byte>.Instance;
		public XlsChartShapeFormat() {
		}
		#region Properties
		public int ObjContext { get; set; }
		public int CheckSum { get; set; }
		public byte[] Content {
			get {
				return content;
			}
			// Null becomes the shared empty array.
			set {
				if (value == null)
					content = EmptyArray<byte>.Instance;
				else
					content = value;
			}
		}
		#endregion
		public static XlsChartShapeFormat FromStream(BinaryReader reader) {
			XlsChartShapeFormat result = new XlsChartShapeFormat();
			result.Read(reader);
			return result;
		}
		protected void Read(BinaryReader reader) {
			ObjContext = reader.ReadUInt16();
			reader.ReadUInt16();//reserved1
			CheckSum = reader.ReadInt32();
			int cbContinue = reader.ReadInt32();
			// A zero or negative length reads no further bytes and leaves Content empty.
			if (cbContinue > 0)
				Content = reader.ReadBytes(cbContinue);
			else
				Content = null;
		}
		public void Write(BinaryWriter writer) {
			writer.Write((ushort)ObjContext);
			writer.Write((ushort)0);//reserved
			writer.Write(CheckSum);
			int count = Content.Length;
			writer.Write(count);
			if (count > 0)
				writer.Write(Content);
		}
		public void SetupShapeProperties(ShapeProperties properties) {
			// Resetting first means properties absent from the stream keep style values. Empty
			// content leaves the properties only reset.
			properties.ResetToStyle();
			int count = Content.Length;
			if (count > 0) {
				using (MemoryStream stream = new MemoryStream(Content, false)) {
					XlsChartShapePropStreamImporter importer = new XlsChartShapePropStreamImporter(properties);
					importer.Import(stream);					
				}
				// An automatic-type fill left by the import is replaced with the shared
				// DrawingFill.Automatic instance.
				if (properties.Fill.FillType == DrawingFillType.Automatic)
					properties.Fill = DrawingFill.Automatic;
			}
		}
	}
	#endregion
}
