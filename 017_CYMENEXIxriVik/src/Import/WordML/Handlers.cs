/*
 * Extends WordML run, paragraph-mark, table-row and section property destinations so each also
 * accepts an "annotation" child element, which opens a matching annotation properties destination.
 * Each class builds its handler table once, taking a base table and adding the "annotation" entry,
 * and returns it from the ElementHandlerTable override. Handlers are static and get only the
 * importer and reader. Handlers that need the row or section look it up through
 * importer.PeekDestination(), cast to their own class. That works only while this destination is
 * on top of the importer's stack when the child element is dispatched.
 */
using System.Xml;
using CYMENEX.Common;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.WordML {
	#region RunPropertiesDestinationWithAnnotation
	public class RunPropertiesDestinationWithAnnotation : RunPropertiesDestination {
		#region CreateElementHandlerTable
		/// <summary>
		/// Starts from the table of RunPropertiesDestinationWithStyleBase, so the run properties
		/// understood here are that table's entries plus "annotation".
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlers = RunPropertiesDestinationWithStyleBase.CreateElementHandlerTable();
			handlers.Add("annotation", new ElementHandler(OnAnnotation));
			return handlers;
		}
		static Destination OnAnnotation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new AnnotationRunProperties(importer);
		}
		#endregion
		/// <summary>
		/// Built once per class and shared by every instance, so nothing may add to it per document
		/// or per element.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The runDestination argument is accepted but not passed on or kept.
		/// </summary>
		public RunPropertiesDestinationWithAnnotation(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterFormatting, RunDestination runDestination)
			: base(importer, characterFormatting) {
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
	}
	#endregion
	#region ParagraphMarkRunPropertiesDestinationWithAnnotation
	public class ParagraphMarkRunPropertiesDestinationWithAnnotation : ParagraphMarkRunPropertiesDestinationWithRevision {
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			// Starts from ParagraphMarkRunPropertiesDestination's table and adds "annotation" to
			// it.
			ElementHandlerTable handlers = ParagraphMarkRunPropertiesDestination.CreateElementHandlerTable();
			handlers.Add("annotation", new ElementHandler(OnAnnotation));
			return handlers;
		}
		static Destination OnAnnotation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new AnnotationParagraphMarkRunProperties(importer);
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public ParagraphMarkRunPropertiesDestinationWithAnnotation(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterFormatting, ParagraphDestination paragraphDestination)
			: base(importer, characterFormatting, paragraphDestination) {
		}
		#region Properties
		/// <summary>
		/// Hides the base property with one typed as ParagraphDestination; the cast throws if the
		/// base holds another destination type.
		/// </summary>
		private new ParagraphDestination ParagraphDestination {
			get { return (ParagraphDestination)base.ParagraphDestination; }
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
	}
	#endregion
	#region TableRowPropertiesDestinationWithAnnotation
	public class TableRowPropertiesDestinationWithAnnotation : TableRowPropertiesDestination {
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlers = TableRowPropertiesDestinationBase.CreateElementHandlerTable();
			handlers.Add("annotation", new ElementHandler(OnAnnotation));
			return handlers;
		}
		/// <summary>
		/// Valid only during dispatch of a child element, while this destination is the one on top
		/// of the importer's stack; otherwise the cast throws.
		/// </summary>
		static TableRowPropertiesDestinationWithAnnotation GetThis(WordProcessingMLBaseImporter importer) {
			return (TableRowPropertiesDestinationWithAnnotation)importer.PeekDestination();
		}
		static Destination OnAnnotation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			TableRowDestination rowDestination = GetThis(importer).RowDestination;
			// The same row destination fills both constructor arguments of the annotation
			// destination.
			return new AnnotationTableRowProperties(importer, rowDestination, rowDestination);
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public TableRowPropertiesDestinationWithAnnotation(WordProcessingMLBaseImporter importer, TableRowDestination rowDestination)
			: base(importer, rowDestination) {
		}
		#region Properties
		new TableRowDestination RowDestination {
			get { return (TableRowDestination)base.RowDestination; }
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
	}
	#endregion
	#region InnerSectionDestinationWithAnnotation
	public class InnerSectionDestinationWithAnnotation : InnerSectionDestination {
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlers = SectionDestination.CreateElementHandlerTable();
			handlers.Add("annotation", new ElementHandler(OnAnnotation));
			return handlers;
		}
		/// <summary>
		/// Depends on the same stack rule as the row variant: the section destination must be the
		/// top entry when "annotation" is met.
		/// </summary>
		static InnerSectionDestinationWithAnnotation GetThis(WordProcessingMLBaseImporter importer) {
			return (InnerSectionDestinationWithAnnotation)importer.PeekDestination();
		}
		static Destination OnAnnotation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			InnerSectionDestinationWithAnnotation section = GetThis(importer);
			return new AnnotationInnerSectionProperties(importer, section);
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public InnerSectionDestinationWithAnnotation(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region LastSectionDestinationWithAnnotation
	/// <summary>
	/// Derives from SectionDestination directly, not from InnerSectionDestination, yet shares the
	/// same handler table plus "annotation".
	/// </summary>
	public class LastSectionDestinationWithAnnotation : SectionDestination {
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlers = SectionDestination.CreateElementHandlerTable();
			handlers.Add("annotation", new ElementHandler(OnAnnotation));
			return handlers;
		}
		static LastSectionDestinationWithAnnotation GetThis(WordProcessingMLBaseImporter importer) {
			return (LastSectionDestinationWithAnnotation)importer.PeekDestination();
		}
		static Destination OnAnnotation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			LastSectionDestinationWithAnnotation section = GetThis(importer);
			return new AnnotationLastSectionProperties(importer, section);
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public LastSectionDestinationWithAnnotation(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
}
