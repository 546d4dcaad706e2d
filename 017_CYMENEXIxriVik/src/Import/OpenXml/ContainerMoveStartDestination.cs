/*
 * Opens move-from and move-to ranges. A start element creates or reuses the revision bookmark info
 * for its id, pushes it onto the importer's revision bookmark stack, and records the current log
 * position as the start. The matching end destination later pops that stack. Alongside the base
 * attributes, author and date are read from the WordprocessingML namespace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public abstract class ContainerMoveStartDestination : ContainerMoveBaseDestination {
		protected ContainerMoveStartDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Base attributes are read first. The cast relies on GetImportBookmarkInfo here only
		/// handing out revision bookmark infos made by the factories below.
		/// </summary>
		protected override void ReadAttribute(XmlReader reader, ImportBookmarkInfo bookmark) {
			base.ReadAttribute(reader, bookmark);
			ImportRevisionBookmarkInfo moveBookmark = (ImportRevisionBookmarkInfo)bookmark;
			ReadAuthor(reader, moveBookmark);
			ReadDateTime(reader, moveBookmark);
		}
		protected override ImportBookmarkInfo GetImportBookmarkInfo(string id) {
			ImportRevisionBookmarkInfo moveRevisionBookmarkInfo = (ImportRevisionBookmarkInfo)base.GetImportBookmarkInfo(id);
			// Only infos that are not null are pushed, so each push can be matched by one pop in
			// the end destination.
			if (moveRevisionBookmarkInfo != null)
				Importer.RevisionBookmarks.Push(moveRevisionBookmarkInfo);
			return moveRevisionBookmarkInfo;
		}
		protected virtual void ReadAuthor(XmlReader reader, ImportRevisionBookmarkInfo bookmark) {
			bookmark.Author = reader.GetAttribute("author", Importer.WordProcessingNamespaceConst);
		}
		protected virtual void ReadDateTime(XmlReader reader, ImportRevisionBookmarkInfo bookmark) {
			string date = reader.GetAttribute("date", Importer.WordProcessingNamespaceConst);
			// A missing date attribute leaves the bookmark's date untouched.
			if (date != null) {
				DateTime dateTime;
				// The return value of TryParse is ignored. An unparsable string leaves dateTime at
				// default(DateTime), which is still assigned, and parsed values are adjusted to
				// UTC.
				DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dateTime);
				bookmark.DateTime = dateTime;
			}
		}
		protected internal override void AssignBookmarkPosition(ImportBookmarkInfo bookmark) {
			bookmark.Start = Importer.Position.LogPosition;
		}
	}
	public class ContainerMoveFromStartDestination : ContainerMoveStartDestination {
		public ContainerMoveFromStartDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveFromRevisionBookmarks; } }
		/// <summary>
		/// The factory the base lookup calls on a first sighting, so the start element is what
		/// creates move-from infos.
		/// </summary>
		protected override ImportRevisionBookmarkInfo CreateImportMoveRevisionBookmarkInfo() {
			return new ImportMoveFromRevisionBookmarkInfo();
		}
	}
	public class ContainerMoveToStartDestination : ContainerMoveStartDestination {
		public ContainerMoveToStartDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveToRevisionBookmarks; } }
		/// <summary>
		/// The move-to counterpart; both start subclasses differ only in dictionary and info type.
		/// </summary>
		protected override ImportRevisionBookmarkInfo CreateImportMoveRevisionBookmarkInfo() {
			return new ImportMoveToRevisionBookmarkInfo();
		}
	}
}
