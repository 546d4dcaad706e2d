/*
 * Turns the line-break, space and tab elements inside a cell into characters appended to a
 * StringBuilder shared with the caller, writing when each element opens so text builds up in
 * document order.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model.Internal;
namespace CYMENEX.SyvoRia.Import.OpenDocument {
	#region LineBreakDestination
	public class LineBreakDestination : TextBuilderLeafElementBase {
		public LineBreakDestination(OpenDocumentWorkbookImporter importer, StringBuilder cellTextBuilder)
			: base(importer, cellTextBuilder) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Environment.NewLine gives "\r\n" on Windows and "\n" elsewhere, so the cell text
			// depends on the platform.
			CellTextBuilder.Append(Environment.NewLine);
		}
	}
	#endregion
	#region TextBuilderElementBase
	public abstract class TextBuilderElementBase : ElementDestination {
		protected StringBuilder CellTextBuilder { get; private set; }
		protected TextBuilderElementBase(OpenDocumentWorkbookImporter importer, StringBuilder cellBuilder)
			: base(importer) {
			// Stored only for subclasses; every handler given the same builder appends to one cell
			// text.
			this.CellTextBuilder = cellBuilder;
		}
	}
	#endregion
	#region TextBuilderLeafElementBase
	public abstract class TextBuilderLeafElementBase : LeafElementDestination {
		protected StringBuilder CellTextBuilder { get; private set; }
		protected TextBuilderLeafElementBase(OpenDocumentWorkbookImporter importer, StringBuilder cellBuilder)
			: base(importer) {
			this.CellTextBuilder = cellBuilder;
		}
	}
	#endregion
	#region SpaceDestianation
	public class SpaceDestianation : TextBuilderLeafElementBase {
		public SpaceDestianation(OpenDocumentWorkbookImporter importer, StringBuilder cellTextBuilder)
			: base(importer, cellTextBuilder) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The repeat count comes from text:c, with 1 as the fallback; text:c="3" appends three
			// spaces, and a negative count makes the string constructor throw.
			this.CellTextBuilder.Append(new string(' ', base.Importer.GetWpSTIntegerValue(reader, "text:c", 1)));
		}
	}
	#endregion
	#region TabDestination
	public class TabDestination : TextBuilderLeafElementBase {
		public TabDestination(OpenDocumentWorkbookImporter importer, StringBuilder cellTextBuilder)
			: base(importer, cellTextBuilder) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// One tab per element; no repeat attribute is read.
			this.CellTextBuilder.Append("\t");
		}
	}
	#endregion
}
