/*
 * Handles a comments container element by sending each child "comment" element to a new
 * CommentDestination; the container itself stores nothing.
 */
using System.Xml;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class CommentsDestination : ElementDestination {
		/// <summary>
		/// Builds the table once into a static field that all instances share, so "comment" is the
		/// only child with a handler here.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("comment", OnComment);
			return table;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Each call returns a new destination, so no destination instance carries over from one
		/// comment to the next.
		/// </summary>
		protected static Destination OnComment(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CommentDestination(importer);
		}
		public CommentsDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
}
