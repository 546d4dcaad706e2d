/*
 * Holds a checksum plus a serialized blob of chart text properties. Read and Write share one
 * layout: a 32-bit checksum, a 32-bit length, then that many bytes. FromTextProperties fills the
 * blob through the exporter, and SetupTextProperties replays it through the importer.
 * IsValidCheckSum recomputes a checksum from the text properties and the chosen font, then
 * compares it with the stored value.
 */
using System.IO;
using CYMENEX.SyvoRia.Export.Xls;
using CYMENEX.SyvoRia.Model;
using System;
namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsChartTextFormat
	public class XlsChartTextFormat {
		#region Fields
		byte[] content = EmptyArray<byte>.Instance;
		#endregion
		public int CheckSum { get; set; }
		public byte[] Content {
			get { return content; }
			// Null becomes the shared empty array, so Write and SetupTextProperties can read
			// Content.Length without a null check.
			set { if (value == null) content = EmptyArray<byte>.Instance; else content = value; }
		}
		public static XlsChartTextFormat FromStream(BinaryReader reader) {
			XlsChartTextFormat result = new XlsChartTextFormat();
			result.Read(reader);
			return result;
		}
		public static XlsChartTextFormat FromTextProperties(TextProperties textProperties, int checksum) {
			XlsChartTextFormat result = new XlsChartTextFormat();
			result.CheckSum = checksum;
			using(MemoryStream stream = new MemoryStream()) {
				XlsChartTextPropStreamExporter exporter = new XlsChartTextPropStreamExporter(textProperties);
				exporter.Export(stream);
				result.Content = stream.ToArray();
			}
			return result;
		}
		protected void Read(BinaryReader reader) {
			CheckSum = reader.ReadInt32();
			int size = reader.ReadInt32();
			// A zero or negative length reads no bytes and leaves Content empty.
			if(size > 0)
				Content = reader.ReadBytes(size);
			else
				Content = null;
		}
		public void Write(BinaryWriter writer) {
			writer.Write(CheckSum);
			int size = Content.Length;
			writer.Write(size);
			if(size > 0)
				writer.Write(Content);
		}
		public void SetupTextProperties(TextProperties properties) {
			// The reset runs even when the blob is empty, so empty content leaves only the style
			// defaults.
			properties.ResetToStyle();
			int contentSize = this.Content.Length;
			if (contentSize > 0) {
				using (MemoryStream stream = new MemoryStream(Content, false)) {
					XlsChartTextPropStreamImporter importer = new XlsChartTextPropStreamImporter(properties);
					importer.Import(stream);
				}
			}
		}
		public bool IsValidCheckSum(XlsContentBuilder contentBuilder, XlsChartTextBuilder textBuilder, TextContainerType textContainerType) {
			textBuilder = GetTextBuilder(contentBuilder, textBuilder);
			if (textBuilder == null)
				return true;
			return IsValidCheckSum(contentBuilder, textBuilder, textBuilder.FontX, textContainerType);
		}
		public bool IsValidCheckSum(XlsContentBuilder contentBuilder, IXlsTextPropertiesContainer properties, XlsChartFontX fontX, TextContainerType containerType) {
			// An applied font index past the end of the style sheet's font list counts as valid
			// instead of indexing out of range; for example, Index 5 with 3 fonts returns true.
			if (fontX.Apply && fontX.Index >= contentBuilder.StyleSheet.Fonts.Count)
				return true;
			CYMENEX.SyvoRia.Model.IFontInfo fontInfo  = fontX.Apply ? contentBuilder.StyleSheet.Fonts[fontX.Index] : null;
			int calculatedCheckSum = XlsTextPropertiesCheckSumCalculator.Calculate(properties, fontInfo, contentBuilder.DocumentModel.StyleSheet, containerType);
			return calculatedCheckSum == CheckSum;
		}
		XlsChartTextBuilder GetTextBuilder(XlsContentBuilder contentBuilder, XlsChartTextBuilder textBuilder) {
			if(textBuilder == null)
				textBuilder = ((XlsChartRootBuilder)(object)(contentBuilder.ChartRootBuilder)).DefaultText.FindBy(2);
			return textBuilder;
		}
	}
	#endregion
}
