/*
 * Holds the content-control properties gathered while importing a structured document tag. It also
 * holds the document-part gallery settings that decide whether the tag counts as a watermark. The
 * constructor creates DocumentPart up front, so callers can set its fields without a null check
 * unless they replace it.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region StructuredDocumentTagProperties
	public class StructuredDocumentTagProperties {
		public StructuredDocumentTagProperties() {
			DocumentPart = new DocumentPartStructuredDocumentTag();
		}
		public DocumentPartStructuredDocumentTag DocumentPart { get; set; }
		public int ID { get; set; }
		public string Alias { get; set; }
		public string Tag { get; set; }
		public bool IsShowingPlcHdr { get; set; }
		public ContentControlType Type { get; set; }
		public ContentControlPlaceholder Placeholder { get; set; }
		public bool ControlCantBeDeleted { get; set; }
		public bool ContentIsReadonly { get; set; }
		public bool IsTemporary { get; set; }
		public Color Color { get; set; }
		public ContentControlAppearanceType AppearanceType { get; set; }
	}
	#endregion
	#region DocumentPartStructuredDocumentTag
	public class DocumentPartStructuredDocumentTag {
		public DocumentPartStructuredDocumentTag() {
		}
		#region Properties
		public string GalleryName { get; set; }
		public string CategoryName { get; set; }
		public bool Unique { get; set; }
		/// <summary>
		/// True only when GalleryName equals "Watermarks" exactly, case included, and Unique is
		/// set; a null or differently cased name gives false.
		/// </summary>
		public bool IsWatermark { get { return GalleryName == "Watermarks" && Unique; } }
		#endregion
	}
	#endregion
}
