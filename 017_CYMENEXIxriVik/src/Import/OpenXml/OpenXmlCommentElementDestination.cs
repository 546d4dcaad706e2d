/*
 * Sets the positions of imported comments from marker elements in the body. The base class reads
 * the id attribute in the importer's WordProcessing namespace and finds the matching
 * ImportCommentInfo in Comments. The subclass then stores the importer's current log position as
 * the start, end or reference, where -1 means not yet set.
 */
using System;
using System.Xml;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.API.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public abstract class CommentElementDestination : LeafElementDestination {
		protected CommentElementDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// An id that is missing, empty, or has no entry in Comments is ignored without error.
			string commentId = reader.GetAttribute("id", Importer.WordProcessingNamespaceConst);
			if (String.IsNullOrEmpty(commentId))
				return;
			ImportCommentInfo comment;
			if(Importer.Comments.TryGetValue(commentId, out comment))
				AssignCommentPosition(comment);
		}
		protected internal abstract void AssignCommentPosition(ImportCommentInfo comment);
	}
	public class CommentStartElementDestination : CommentElementDestination {
		public CommentStartElementDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignCommentPosition(ImportCommentInfo comment) {
			// Only the first start marker counts; later start markers for the same id leave Start
			// alone.
			if (comment.Start == new DocumentLogPosition(-1)) {
				comment.Start = Importer.Position.LogPosition;				
			}
		}
	}
	public class CommentEndElementDestination : CommentElementDestination {
		public CommentEndElementDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignCommentPosition(ImportCommentInfo comment) {
			DocumentLogPosition pos = Importer.Position.LogPosition;
			// An end marker at the start position is not recorded. With Start at 10, an end marker
			// at 10 leaves End at -1, while one at 15 sets End to 15, and later end markers no
			// longer move it.
			if (comment.Start != pos && comment.End == new DocumentLogPosition(-1)) {
				comment.End = pos;
			}
		}
	}
	public class CommentReferenceElementDestination : CommentElementDestination {
		public CommentReferenceElementDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignCommentPosition(ImportCommentInfo comment) {
		   // Only the first reference sets the position, but every reference sets HasReference.
		   if(comment.Reference == new DocumentLogPosition(-1)) comment.Reference = Importer.Position.LogPosition;
		   comment.HasReference = true;
		}
	}
}
