/*
 * Writes a Word document as one flat XML package rather than a zip archive.
 * OfficeFlatOpcPackageBuilder makes the builder create an OfficeFlatOpcPackage, which writes the
 * XML prolog and an opening package element on construction. Each added part then goes out as a
 * part element holding either inline XML or base64 text, and disposal closes the package.
 * FlatOpcExporter plugs this builder into the OpenXML exporter, keeps part content uncompressed,
 * writes parts without their own XML declaration, and skips the content-types part.
 */
using System;
using System.Text;
using System.Xml;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.XtraExport.Xlsx;
using System.IO;
using CYMENEX.XtraExport;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.Drawing;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region DOCX Exporters
	#region FlatOpcExporter
	/// <summary>
	/// Only the package factory is overridden, so every part the base builder adds ends up in the
	/// flat XML stream.
	/// </summary>
	public class OfficeFlatOpcPackageBuilder : OfficePackageBuilder {
		public OfficeFlatOpcPackageBuilder(Stream outputStream)
			: base(outputStream) {
		}
		protected override CYMENEX.Office.Utils.OfficePackage CreateDocumentPackage(Stream stream) {
			return new OfficeFlatOpcPackage(stream);
		}
	}
	/// <summary>
	/// The output stream is written in order as parts arrive, so part order in the file follows the
	/// order of Add calls.
	/// </summary>
	public class OfficeFlatOpcPackage : CYMENEX.Office.Utils.OfficePackage {
		readonly Stream outputStream;
		public OfficeFlatOpcPackage(Stream stream) {
			Guard.ArgumentNotNull(stream, "stream");
			outputStream = stream;
			// The prolog is written at once, so nothing may reach the stream before this
			// constructor runs.
			WriteString("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
			WriteString("<?mso-application progid=\"Word.Document\"?>\r\n");
			WriteString("<pkg:package xmlns:pkg=\"http://schemas.microsoft.com/office/2006/xmlPackage\">\r\n");
		}
		/// <summary>
		/// The closing tag is written only on an explicit dispose, and base disposal runs in
		/// finally even if that write throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				if (disposing) {
					WriteString("</pkg:package>");
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		/// <summary>
		/// fileTime is not used, as a flat package stores no per-part timestamps.
		/// </summary>
		public override void Add(string name, string contentType, DateTime fileTime, Stream stream) {
			string dataTag = BeginPackage(name, contentType);
			StreamHelper.WriteTo(TryEncodeStream(stream, contentType), outputStream);
			EndPackage(dataTag);
		}
		public override void Add(string name, string contentType, DateTime fileTime, byte[] content) {
			string dataTag = BeginPackage(name, contentType);
			content = TryEncodeBytes(content, contentType);
			outputStream.Write(content, 0, content.Length);
			EndPackage(dataTag);
		}
		/// <summary>
		/// The compressed stream's Stream is copied as is; FlatOpcExporter fills it with
		/// uncompressed XML, so no inflation is needed.
		/// </summary>
		public override void AddCompressed(string name, string contentType, DateTime fileTime, CompressedStream compressedStream) {
			string dataTag = BeginPackage(name, contentType);
			StreamHelper.WriteTo(TryEncodeStream(compressedStream.Stream, contentType), outputStream);
			EndPackage(dataTag);
		}
		string BeginPackage(string name, string contentType) {
			string dataTag = GetDataTag(contentType);
			BeginPackageCore(name, contentType, dataTag);
			return dataTag;
		}
		void BeginPackageCore(string name, string contentType, string dataTag) {
			// Backslashes become slashes and a leading slash is added, so "word\document.xml"
			// becomes "/word/document.xml"; an empty name is left unchanged.
			name = name.Replace('\\', '/');
			if (!String.IsNullOrEmpty(name) && name[0] != '/')
				name = '/' + name;
			// The data tag opened here must match the one EndPackage closes, which is why
			// BeginPackage returns it to each caller.
			WriteString(String.Concat("<pkg:part pkg:name=\"", name, "\" pkg:contentType=\"", contentType, "\">\r\n", "<", dataTag, ">\r\n"));
		}
		void EndPackage(string dataTag) {
			WriteString(String.Concat("</", dataTag, ">\r\n" + "</pkg:part>\r\n"));
		}
		string GetDataTag(string contentType) {
			if (IsBinaryContentType(contentType))
				return "pkg:binaryData";
			return "pkg:xmlData";
		}
		/// <summary>
		/// Content types are matched by case-insensitive substring, so any "image/..." type is
		/// treated as binary.
		/// </summary>
		bool IsBinaryContentType(string contentType) {
			return contentType.Contains("image/", StringComparison.InvariantCultureIgnoreCase)
				|| contentType.Contains("vbaProject", StringComparison.InvariantCultureIgnoreCase)
				|| contentType.Contains("application/vnd.openxmlformats-officedocument.obfuscatedFont", StringComparison.InvariantCultureIgnoreCase)
				|| contentType.Contains("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", StringComparison.InvariantCultureIgnoreCase)
				|| contentType.Contains("application/vnd.openxmlformats-officedocument.oleObject", StringComparison.InvariantCultureIgnoreCase);
		}
		/// <summary>
		/// Non-binary parts pass through untouched and are embedded as raw XML.
		/// </summary>
		Stream TryEncodeStream(Stream stream, string contentType) {
			if (!IsBinaryContentType(contentType))
				return stream;
			// Output size is four characters per started group of three bytes: for 10 bytes, (10 +
			// 2) / 3 * 4 = 16.
			int length = (((int)stream.Length) + 2) / 3 * 4;
			byte[] encodedBytes = new byte[length];
			// 768 is a multiple of 3, so only the final chunk can produce padding, and each full
			// chunk fills the 1024-character buffer exactly.
			byte[] inputBytes = new byte[768];
			char[] inputBytesChars = new char[1024];
			int encodedBytesLength = 0;
			// Reading restarts at the beginning, so a stream left at its end after writing is
			// still encoded in full.
			stream.Seek(0, SeekOrigin.Begin);
			while (true) {
				int bytesRead = stream.Read(inputBytes, 0, inputBytes.Length);
				if (bytesRead <= 0) {
					break;
				}
				int charsCount = Convert.ToBase64CharArray(inputBytes, 0, bytesRead, inputBytesChars, 0);
				int bytesCount = System.Text.Encoding.ASCII.GetBytes(inputBytesChars, 0, charsCount, encodedBytes, encodedBytesLength);
				encodedBytesLength += bytesCount;
			}
			// The stream wraps only the bytes actually produced, not any unused tail of the
			// buffer.
			return new MemoryStream(encodedBytes, 0, encodedBytesLength);
		}
		byte[] TryEncodeBytes(byte[] stream, string contentType) {
			if (!IsBinaryContentType(contentType))
				return stream;
			int length = (stream.Length + 2) / 3 * 4;
			byte[] encodedBytes = new byte[length];
			byte[] inputBytes = new byte[768];
			char[] inputBytesChars = new char[1024];
			int encodedBytesLength = 0;
			int idx = 0;
			while (true) {
				// Chunks are taken by index, so an empty array ends the loop at once and returns
				// an empty result.
				int bytesRead = Math.Min(stream.Length - idx, inputBytes.Length);
				if (bytesRead <= 0) {
					break;
				}
				Array.Copy(stream, idx, inputBytes, 0, bytesRead);
				idx += bytesRead;
				int charsCount = Convert.ToBase64CharArray(inputBytes, 0, bytesRead, inputBytesChars, 0);
				int bytesCount = System.Text.Encoding.ASCII.GetBytes(inputBytesChars, 0, charsCount, encodedBytes, encodedBytesLength);
				encodedBytesLength += bytesCount;
			}
			// The whole buffer is returned, since chunked encoding fills exactly the precomputed
			// length.
			return encodedBytes;
		}
		/// <summary>
		/// Markup is written as UTF-8 without a byte-order mark, matching the encoding named in the
		/// prolog.
		/// </summary>
		void WriteString(string value) {
			byte[] chars = System.Text.Encoding.UTF8.GetBytes(value);
			outputStream.Write(chars, 0, chars.Length);
		}
	}
	public class FlatOpcExporter : OpenXmlExporter, IFlatOpcExporter {
		public FlatOpcExporter(DocumentModel documentModel, FlatOpcDocumentExporterOptions options, CustomProperties customProperties)
			: base(documentModel, options, customProperties) {
		}
		public FlatOpcExporter(DocumentModel documentModel, FlatOpcDocumentExporterOptions options)
			: base(documentModel, options) {
		}
		public FlatOpcExporter(DocumentModel documentModel, FlatOpcDocumentExporterOptions options, DateTime fileDates)
			: base(documentModel, options, fileDates) {
		}
		/// <summary>
		/// Charts are embedded in the package, as one flat file cannot refer to separate chart
		/// packages.
		/// </summary>
		protected override ChartModelPackageFormat ChartModelPackageFormat { get { return ChartModelPackageFormat.Embedded; } }
		protected override OfficePackageBuilder CreatePackageBuilder(Stream stream) {
			return new OfficeFlatOpcPackageBuilder(stream);
		}
		/// <summary>
		/// No compression happens: the XML is written plainly and its length is recorded as the
		/// uncompressed size.
		/// </summary>
		protected override CompressedStream CreateCompressedXmlContent(Action<XmlWriter> action, XmlWriterSettings xmlSettings) {
			Stream uncompressedStream = XmlBasedExporterUtils.Instance.CreateUncompressedXmlContent(action, xmlSettings, DXEncoding.UTF8NoByteOrderMarks);
			CompressedStream compressedStream = new CompressedStream();
			compressedStream.Stream = uncompressedStream;
			compressedStream.UncompressedSize = (int)uncompressedStream.Length;
			return compressedStream;
		}
		protected internal override XmlWriterSettings CreateXmlWriterSettings() {
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Indent = false;
			xmlWriterSettings.Encoding = DXEncoding.UTF8NoByteOrderMarks;
			xmlWriterSettings.CheckCharacters = true;
			// The XML declaration is omitted because each part is embedded inside the package
			// document, which already has one.
			xmlWriterSettings.OmitXmlDeclaration = true;
			return xmlWriterSettings;
		}
		/// <summary>
		/// Left empty because the flat package records each part's content type on the part element
		/// itself.
		/// </summary>
		protected override void AddContentTypesPackageContent() {
		}
	}
	#endregion
	#endregion
}
