/*
 * Defines the XAML importer's destinations, the per-element handlers that turn XAML elements into
 * document content. Each container destination builds one static ElementHandlerTable at type
 * initialization, shares it across all its instances and returns it from the ElementHandlerTable
 * override. Block containers start from the common block table, inline ones from the inline table,
 * and lists from an empty one. LineBreak inserts a substitute character or a paragraph at the
 * importer's current position, and Span routes its own text through a temporary run. The Bold,
 * Italic and Underline spans force one character property on the current position after the base
 * attributes are applied.
 */
using System;
using CYMENEX.IxriVik.Model;
using System.Xml;

namespace CYMENEX.IxriVik.Import.Xaml {
	#region BlockUIContainerDestination
	public class BlockUIContainerDestination : BlockElementDestination {
		/// <summary>
		/// Built once per type and shared by every instance, so any change to it affects all block
		/// UI containers.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Adds no entries beyond the common block table, so BlockUIContainer children are handled
		/// like those of any other block element.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = CreateBlockElementHandlerTable();
			return result;
		}		
		public BlockUIContainerDestination(XamlImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region FigureDestination
	public class FigureDestination : InlineElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Figure accepts the same child elements as any inline element, because the common inline
		/// table is returned unchanged.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = CreateInlineElementHandlerTable();
			return result;
		}		
		public FigureDestination(XamlImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region FloaterDestination
	public class FloaterDestination : InlineElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = CreateInlineElementHandlerTable();
			return result;
		}		
		public FloaterDestination(XamlImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region FlowDocumentDestination
	public class FlowDocumentDestination : BlockElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The document root uses the common block table, so its direct children are handled as
		/// they are inside a Section.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = CreateBlockElementHandlerTable();
			return result;
		}		
		public FlowDocumentDestination(XamlImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region InlineUIContainerDestination
	public class InlineUIContainerDestination : InlineElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = CreateInlineElementHandlerTable();
			return result;
		}		
		public InlineUIContainerDestination(XamlImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region LineBreakDestination
	public class LineBreakDestination : InlineLeafElementDestination {
		public LineBreakDestination(XamlImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The LineBreakSubstitute option on the importer decides what is inserted, and the insert
		/// always happens at Importer.Position.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			switch (Importer.InnerOptions.LineBreakSubstitute) {
				case LineBreakSubstitute.Space:
					Importer.PieceTable.InsertTextCore(Importer.Position, new string(' ', 1));
					break;
				case LineBreakSubstitute.Paragraph:
					Importer.PieceTable.InsertParagraphCore(Importer.Position);
					break;
				// Any value other than Space or Paragraph falls through to inserting a single
				// vertical tab character.
				default:
					Importer.PieceTable.InsertTextCore(Importer.Position, new string('\v', 1));
					break;
			}
		}
	}
	#endregion
	#region ListDestination
	public class ListDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			// An empty table: this destination gives no child element of a list a handler.
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}		
		public ListDestination(XamlImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region SectionDestination
	public class SectionDestination : BlockElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = CreateBlockElementHandlerTable();
			return result;
		}		
		public SectionDestination(XamlImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region SpanDestination
	public class SpanDestination : InlineElementDestination {
		public SpanDestination(XamlImporter importer)
			: base(importer) {
		}
		public override bool ProcessText(XmlReader reader) {
			// Span text goes to a temporary RunDestination that shares this importer and is closed
			// at once, so each text node inside a span is handled as if it were wrapped in its own
			// Run element.
			RunDestination runDestination = new RunDestination(Importer);
			runDestination.ProcessText(reader);
			runDestination.ProcessElementClose(reader);
			return true;
		}
	}
	#endregion
	#region BoldDestination
	public class BoldDestination : SpanDestination {
		public BoldDestination(XamlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyAttributes(XmlReader reader) {
			// FontBold is set after the base attributes are applied, so it stays true whatever
			// those attributes assigned.
			base.ApplyAttributes(reader);
			Importer.Position.CharacterFormatting.FontBold = true;
		}
	}
	#endregion
	#region ItalicDestination
	public class ItalicDestination : SpanDestination {
		public ItalicDestination(XamlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyAttributes(XmlReader reader) {
			base.ApplyAttributes(reader);
			// As with bold, italic is forced after the base attributes are applied.
			Importer.Position.CharacterFormatting.FontItalic = true;
		}
	}
	#endregion
	#region UnderlineDestination
	public class UnderlineDestination : SpanDestination {
		public UnderlineDestination(XamlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyAttributes(XmlReader reader) {
			base.ApplyAttributes(reader);
			// The underline is always Single, overriding any underline type the base attributes
			// set.
			Importer.Position.CharacterFormatting.FontUnderlineType = UnderlineType.Single;
		}
	}
	#endregion
}
