/*
 * Converts between a rich-text document model and an editor's edit value, which is either a string
 * or a byte array. The two abstract bases hold a format and an encoding, and a null encoding
 * becomes Encoding.Default. The save-side base turns an Undefined format into Rtf, but the
 * load-side base keeps Undefined so the load converters can detect the format from the content.
 * Saving writes the model into a memory stream and returns either the text decoded with the
 * encoding or a copy of the bytes. Loading clears the document to empty plain text for null or
 * empty values; otherwise it picks a format and either loads through a stream or sets the plain
 * text directly.
 */
using System;
using System.IO;
using System.Text;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.XtraEditors.Controls.Rtf
{
	public abstract class DocumentModelToEditValueConverter
	{
		readonly DocumentFormat documentFormat;
		readonly Encoding encoding;
		#region Properties
		public DocumentFormat DocumentFormat { get { return this.documentFormat; } }
		public Encoding Encoding { get { return this.encoding; } }
		#endregion
		#region Constructors
		protected DocumentModelToEditValueConverter(DocumentFormat documentFormat, Encoding encoding)
		{
			if (encoding == null)
				encoding = Encoding.Default;
			// Saving needs a concrete format, so Undefined falls back to Rtf.
			if (documentFormat == DocumentFormat.Undefined)
				documentFormat = DocumentFormat.Rtf;
			this.documentFormat = documentFormat;
			this.encoding = encoding;
		}
		#endregion
		public abstract object ConvertToEditValue(DocumentModel documentModel);
	}
	public abstract class EditValueToDocumentModelConverter
	{
		readonly DocumentFormat documentFormat;
		readonly Encoding encoding;
		#region Properties
		public DocumentFormat DocumentFormat { get { return this.documentFormat; } }
		public Encoding Encoding { get { return this.encoding; } }
		#endregion
		#region Constructors
		protected EditValueToDocumentModelConverter(DocumentFormat documentFormat, Encoding encoding)
		{
			// Undefined is kept here on purpose, because the load converters read it as "detect
			// the format from the content".
			if (encoding == null)
				encoding = Encoding.Default;
			this.documentFormat = documentFormat;
			this.encoding = encoding;
		}
		#endregion
		public abstract void ConvertToDocumentModel(DocumentModel documentModel, object value);
	}
	public class DocumentModelToStringConverter : DocumentModelToEditValueConverter
	{
		public DocumentModelToStringConverter(DocumentFormat documentFormat, Encoding encoding) : base(documentFormat, encoding)
		{
		}
		public override object ConvertToEditValue(DocumentModel documentModel)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				documentModel.SaveDocument(ms, this.DocumentFormat, string.Empty, this.Encoding);
				// GetBuffer returns the whole internal buffer, which can be longer than the data
				// written, so only ms.Length bytes are decoded.
				return this.Encoding.GetString(ms.GetBuffer(), 0, (int)ms.Length);
			}
		}
	}
	public class StringEditValueToDocumentModelConverter : EditValueToDocumentModelConverter
	{
		public StringEditValueToDocumentModelConverter(DocumentFormat documentFormat, Encoding encoding) : base(documentFormat, encoding)
		{
		}
		public override void ConvertToDocumentModel(DocumentModel documentModel, object value)
		{
			// Any non-null value is loaded through its string form, so a boxed int 5 becomes the
			// text "5".
			if (value != null)
				value = value.ToString();
			string text = value as string;
			if (string.IsNullOrEmpty(text))
			{
				// Null or empty input clears the document instead of loading anything.
				documentModel.InternalAPI.SetDocumentPlainTextContent(string.Empty);
				return;
			}
			ConvertToDocumentModelCore(documentModel, text, CalculateActualDocumentFormat(text));
		}
		/// <summary>
		/// An explicit format always wins. Otherwise a "{\rtf" prefix gives Rtf and anything else
		/// gives PlainText: "{\rtf1 ..." gives Rtf, and "Hello" gives PlainText.
		/// </summary>
		protected internal DocumentFormat CalculateActualDocumentFormat(string contentString)
		{
			if (this.DocumentFormat != DocumentFormat.Undefined)
				return this.DocumentFormat;
			if (this.IsRtfText(contentString))
				return DocumentFormat.Rtf;
			return DocumentFormat.PlainText;
		}
		void ConvertToDocumentModelCore(DocumentModel documentModel, string contentString, DocumentFormat documentFormat)
		{
			// The handler is attached only for this load and removed in finally, so it does not
			// stay on the model after the call, even when loading fails.
			documentModel.BeforeImport += OnBeforeImport;
			try
			{
				// Plain text skips the importer and is set on the model directly.
				if (documentFormat != DocumentFormat.PlainText)
				{
					// The text is encoded with the same Encoding that LoadDocument is told to
					// decode with.
					using (Stream contentStream = CreateContentStream(contentString, this.Encoding))
						documentModel.LoadDocument(contentStream, documentFormat, string.Empty, this.Encoding);
				}
				else
					documentModel.InternalAPI.SetDocumentPlainTextContent(contentString);
			}
			catch
			{
			}
			finally
			{
				documentModel.BeforeImport -= OnBeforeImport;
			}
		}
		/// <summary>
		/// Only HTML importer options are changed, with AsyncImageLoading turned off; any other
		/// options pass through untouched.
		/// </summary>
		void OnBeforeImport(object sender, BeforeImportEventArgs e)
		{
			CYMENEX.IxriVik.Import.HtmlDocumentImporterOptions options = e.Options as CYMENEX.IxriVik.Import.HtmlDocumentImporterOptions;
			if (options != null)
				options.AsyncImageLoading = false;
		}
		bool IsRtfText(string text)
		{
			return text.StartsWith("{\\rtf");
		}
		Stream CreateContentStream(string text, Encoding encoding)
		{
			MemoryStream resultStream = new MemoryStream();
			byte[] bytes = encoding.GetBytes(text);
			resultStream.Write(bytes, 0, bytes.Length);
			// The stream is rewound so the loader reads from the first byte, not from the end left
			// by Write.
			resultStream.Seek(0, SeekOrigin.Begin);
			return resultStream;
		}
	}
	public class DocumentModelToByteArrayConverter : DocumentModelToEditValueConverter
	{
		public DocumentModelToByteArrayConverter(DocumentFormat documentFormat, Encoding encoding) : base(documentFormat, encoding)
		{
		}
		public override object ConvertToEditValue(DocumentModel documentModel)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				documentModel.SaveDocument(ms, this.DocumentFormat, string.Empty, this.Encoding);
				// Exactly Length bytes are copied: 300 bytes written into a 512-byte buffer give a
				// 300-byte array.
				byte[] buffer = new byte[(int)ms.Length];
				Array.Copy(ms.GetBuffer(), buffer, buffer.Length);
				return buffer;
			}
		}
	}
	public class ByteArrayEditValueToDocumentModelConverter : EditValueToDocumentModelConverter
	{
		public ByteArrayEditValueToDocumentModelConverter(DocumentFormat documentFormat, Encoding encoding) : base(documentFormat, encoding)
		{
		}
		public override void ConvertToDocumentModel(DocumentModel documentModel, object value)
		{
			// Values that are not byte[], strings included, are treated as empty and clear the
			// document.
			byte[] bytes = value as byte[];
			if (bytes == null || bytes.Length == 0)
			{
				documentModel.InternalAPI.SetDocumentPlainTextContent(string.Empty);
				return;
			}
			using (MemoryStream ms = new MemoryStream(bytes))
				documentModel.LoadDocument(ms, CalculateActualDocumentFormat(documentModel, bytes), string.Empty, this.Encoding);
		}
		#region Helpers
		/// <summary>
		/// The checks run in this order: an explicit format, then the RTF signature, then the
		/// model's format detector service if one exists, and finally PlainText when nothing
		/// matches.
		/// </summary>
		protected internal DocumentFormat CalculateActualDocumentFormat(DocumentModel documentModel, byte[] contentBytes)
		{
			if (this.DocumentFormat == DocumentFormat.Undefined)
			{
				if (IsRtfBytes(contentBytes))
					return DocumentFormat.Rtf;
				IFormatDetectorService detector = documentModel.GetService<IFormatDetectorService>();
				if (detector != null)
				{
					using (MemoryStream ms = new MemoryStream(contentBytes))
					{
						DocumentFormat result = detector.DetectFormat(ms);
						if (result != DocumentFormat.Undefined)
							return result;
					}
				}
				return DocumentFormat.PlainText;
			}
			return this.DocumentFormat;
		}
		/// <summary>
		/// Compares the first five bytes with the ASCII characters "{\rtf"; arrays shorter than 5
		/// return false instead of indexing past the end.
		/// </summary>
		protected internal bool IsRtfBytes(byte[] bytes)
		{
			if (bytes.Length < 5)
				return false;
			return (bytes[0] == '{' && bytes[1] == '\\' &&
				bytes[2] == 'r' && bytes[3] == 't' && bytes[4] == 'f');
		}
		#endregion
	}
}
