/*
 * Base for WordML annotation elements that carry an id, a type, an author and a creation date and
 * hold their changed formatting in a child "content" element. Opening the element reads those
 * attributes. Reaching "content" asks the concrete subclass, through CreateContentDestination, for
 * the destination that parses that child. T is the subclass itself, so the static handler can cast
 * the importer's current destination back to it.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Import.WordML {
	public abstract class AnnotationElementWithContentElementDestinationBase<T> : ElementDestination where T : AnnotationElementWithContentElementDestinationBase<T> {
		/// <summary>
		/// Static fields exist per closed generic type, so each T gets its own one-entry table.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			AddAnnotationElementHandlers(result);
			return result;
		}
		static void AddAnnotationElementHandlers(ElementHandlerTable result) {
			result.Add("content", OnContent);
		}
		/// <summary>
		/// Handlers run while the annotation is the top destination, so the peeked object is this
		/// element. For AnnotationParagraphMarkRunProperties, T is AnnotationRunProperties; the
		/// cast succeeds because the subclass derives from it, and the virtual call then reaches
		/// the subclass override.
		/// </summary>
		protected static T GetThis(WordProcessingMLBaseImporter importer) { return (T)importer.PeekDestination(); }
		static Destination OnContent(WordProcessingMLBaseImporter importer, XmlReader reader) { return GetThis(importer).CreateContentDestination(importer); }
		protected abstract Destination CreateContentDestination(WordProcessingMLBaseImporter importer);
		protected AnnotationElementWithContentElementDestinationBase(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public string Id { get; private set; }
		public string Type { get; private set; }
		public string Author { get; private set; }
		public DateTime? DateTime { get; private set; }
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			Id = reader.GetAttribute("id", "http://schemas.microsoft.com/aml/2001/core");
			Type = reader.GetAttribute("type", Importer.WordProcessingNamespaceConst);
			// Without both id and type, Author and DateTime stay null and Id is left untrimmed;
			// the content child is still dispatched.
			if (String.IsNullOrEmpty(Id) || String.IsNullOrEmpty(Type)) return;
			ProcessElementOpenCore(reader);
		}
		protected virtual void ProcessElementOpenCore(XmlReader reader) {
			Id = Id.Trim();
			Author = reader.GetAttribute("author", "http://schemas.microsoft.com/aml/2001/core");
			string date = reader.GetAttribute("createdate", "http://schemas.microsoft.com/aml/2001/core");
			// A missing or empty createdate leaves DateTime null.
			if (!String.IsNullOrEmpty(date))
				DateTime = DateTimeUtils.FromDateTimeISO8601(date);
		}
		/// <summary>
		/// These are exact, case-sensitive matches on the untrimmed type; a null Type matches none
		/// of the three.
		/// </summary>
		protected bool IsInsertAnnotation() { return Type == "Word.Insertion"; }
		protected bool IsDeleteAnnotation() { return Type == "Word.Deletion"; }
		protected bool IsFormatChangeAnnotation() { return Type == "Word.Formatting"; }
	}
}
