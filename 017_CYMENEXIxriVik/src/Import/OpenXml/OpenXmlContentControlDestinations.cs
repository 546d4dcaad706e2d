/*
 * Builds content controls (sdt elements) during a WordprocessingML import. On element open, each
 * destination creates or fills a model object and attaches it to the importer's current structured
 * document tag; some also pass child elements on to further destinations. The date and group
 * handlers create the control and set the tag type. A group item joins the group that the group
 * handler stored on the importer, so a group's element must be opened before its items. The
 * document part handlers copy "val" attributes onto placeholder or document part properties, and
 * nested sdt content is routed back to StructuredDocumentDestination.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region ContentControlDateDestination
	public class ContentControlDateDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlDateDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		/// <summary>
		/// Reads w:fullDate with DateTimeOffset.TryParse and keeps only its DateTime, which drops
		/// the offset but keeps the clock time as written. If the value is missing or cannot be
		/// parsed, Date keeps its default. The control is still attached and the tag is still typed
		/// as Date.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string date = reader.GetAttribute("fullDate", Importer.WordProcessingNamespaceConst);
			DateTimeOffset fullDate;
			bool success = DateTimeOffset.TryParse(date, out fullDate);
			ContentControlDate datePicker = new ContentControlDate(Importer.PieceTable);
			if (!String.IsNullOrEmpty(date) && success)
				datePicker.Date = fullDate.DateTime;
			Importer.CurrentStructuredDocTag.ContentControl = datePicker;
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.Date;
		}
		/// <summary>
		/// Every child element of the date properties goes to the date content destination,
		/// whatever its name.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			return new ContentControlDateContentDestination(Importer);
		}
	}
	#endregion
	#region ContentControlGroup
	public class ContentControlGroupDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlGroupDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		public override void ProcessElementOpen(XmlReader reader) {
			ContentControlGroup group=new ContentControlGroup(Importer.PieceTable);
			Importer.CurrentStructuredDocTag.ContentControl = group;
			// Stored on the importer so that later group item elements can find this group and add
			// themselves to it.
			Importer.CurrentContentControlGroup = group;
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.Group;
		}
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			return base.ProcessCurrentElement(reader);
		}
	}
	#endregion
	#region ContentControlGroupItem
	public class ContentControlGroupItemDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlGroupItemDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		public override void ProcessElementOpen(XmlReader reader) {
			// Uses the group left by the most recent ContentControlGroupDestination. The new item
			// becomes the tag's control and is also added to that group's Items.
			ContentControlGroupItem groupItem = new ContentControlGroupItem(Importer.PieceTable, Importer.CurrentContentControlGroup);
			Importer.CurrentStructuredDocTag.ContentControl = groupItem;
			Importer.CurrentContentControlGroup.Items.Add(groupItem);
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.GroupItem;
		}
	}
	#endregion
	#region DocumentPartDestination
	public class DocumentPartDestination : WordProcessingMLBaseTransparentDestination {
		public DocumentPartDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		/// <summary>
		/// Routes gallery, category and unique children by local name to their own destinations;
		/// any other child falls through to the base behaviour.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string localName = reader.LocalName;
			if (localName == "docPartGallery")
				return new DocumentPartGalleryDestination(Importer);
			else if (localName == "docPartCategory")
				return new DocumentPartCategoryDestination(Importer);
			else if (localName == "docPartUnique")
				return new DocumentPartUniqueDestination(Importer);
			else
				return base.ProcessCurrentElement(reader);
		}
		/// <summary>
		/// Only an element whose local name is "docPart" sets the placeholder's DocPartId. If the
		/// attribute is absent, GetAttribute returns null and DocPartId is set to null.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string localName = reader.LocalName;
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if(localName == "docPart")
				Importer.CurrentStructuredDocTag.Properties.Placeholder.DocPartId = val;
		}
	}
	#endregion
	#region DocumentPartGalleryDestination
	public class DocumentPartGalleryDestination : WordProcessingMLBaseTransparentDestination {
		public DocumentPartGalleryDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		public override void ProcessElementOpen(XmlReader reader) {
			// The assert fires only in debug builds. The Count check below stops release builds
			// from writing when no structured document tag is open.
			System.Diagnostics.Debug.Assert(Importer.StructuredDocumentTags.Count > 0);
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if(Importer.StructuredDocumentTags.Count > 0)
				Importer.CurrentStructuredDocTag.Properties.DocumentPart.GalleryName = val;
		}
	}
	#endregion
	#region DocumentPartCategoryDestination
	public class DocumentPartCategoryDestination : WordProcessingMLBaseTransparentDestination {
		public DocumentPartCategoryDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		/// <summary>
		/// Unlike the gallery handler, this one has no assert and relies on the Count guard alone.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if(Importer.StructuredDocumentTags.Count > 0)
				Importer.CurrentStructuredDocTag.Properties.DocumentPart.CategoryName = val;
		}
	}
	#endregion
	#region DocumentPartUniqueDestination
	public class DocumentPartUniqueDestination : WordProcessingMLBaseTransparentDestination {
		public DocumentPartUniqueDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		public override void ProcessElementOpen(XmlReader reader) {
			System.Diagnostics.Debug.Assert(Importer.StructuredDocumentTags.Count > 0);
			// The on/off value is read through the importer's helper with true as its last
			// argument, and only while a tag is open.
			if(Importer.StructuredDocumentTags.Count > 0)
				Importer.CurrentStructuredDocTag.Properties.DocumentPart.Unique = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region StructuredDocument
	public class StructuredDocumentContentDestination : WordProcessingMLBaseTransparentDestination {
		public StructuredDocumentContentDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		/// <summary>
		/// Only nested sdt elements start a new StructuredDocumentDestination; other content goes
		/// to the base transparent handling.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string localName = reader.LocalName;
			if (localName == "sdt")
				return new StructuredDocumentDestination(Importer);
			else
				return base.ProcessCurrentElement(reader);
		}
	}
	#endregion
}
