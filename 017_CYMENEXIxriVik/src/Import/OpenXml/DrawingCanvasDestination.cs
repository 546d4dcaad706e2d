/*
 * Imports a drawing canvas and its formatting into a ModelCanvas. The canvas destination reuses
 * the simple drawing-object handlers and adds "bg" and "whole", which pass the canvas's Background
 * and Whole objects to the two formatting destinations below. Each of those extends a fill
 * destination from the Office import layer with an effect-list handler, and the whole-formatting
 * one also reads an outline from "ln". The handler tables are static and built once per type.
 * Per-element state therefore lives only in the destination instance that the handlers recover
 * through PeekDestination.
 */
#region Using Directives

using System.Xml;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.Office.OpenXml;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingCanvasDestination
	public class DrawingCanvasDestination : ContainerDrawingObjectDestination { 
		readonly ModelCanvas canvas;
		/// <summary>
		/// Shared by every instance, so a change to it would affect every canvas being imported.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = ContainerDrawingObjectDestination.CreateSimpleDrawingObjectHandlers();
			table.Add("bg", OnBackgroundFormatting);
			table.Add("whole", OnWholeE2oFormatting);
			return table;
		}
		public DrawingCanvasDestination(WordProcessingMLBaseImporter importer, ModelCanvas canvas)
			: base(importer) {
			// A null canvas is rejected here, so the handlers below can dereference ModelCanvas
			// without checks.
			Guard.ArgumentNotNull(canvas, "canvas");
			this.canvas = canvas;
		}
		protected internal override ElementHandlerTable ElementHandlerTable {
			get { return handlerTable; }
		}
		/// <summary>
		/// Returns the canvas as the container the base class asks for.
		/// </summary>
		protected override IDrawingObjectContainerAcceptor Container {
			get { return this.canvas; }
		}
		protected ModelCanvas ModelCanvas { get { return this.canvas; } }
		/// <summary>
		/// Handlers are static, so they recover the active instance by casting the importer's top
		/// destination. This holds only while the canvas destination is the one dispatching its
		/// child elements.
		/// </summary>
		static DrawingCanvasDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingCanvasDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Hands the canvas's Background object to the new destination, which writes what it reads
		/// into that object.
		/// </summary>
		static Destination OnBackgroundFormatting(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new BackgroundFormattingDestination(importer, GetThis(importer).ModelCanvas.Background);
		}
		static Destination OnWholeE2oFormatting(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new WholeE2oFormattingDestination(importer, GetThis(importer).ModelCanvas.Whole);
		}
	}
	#endregion
	#region BackgroundFormattingDestination
	public class BackgroundFormattingDestination : Office.Import.OpenXml.DrawingFillDestinationBase {
		readonly BackgroundFormatting backgroundFormatting;
		static readonly Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> handlerTable = CreateElementHandlerTable();
		static Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> CreateElementHandlerTable() {
			Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> table = new Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter>();
			Office.Import.OpenXml.DrawingFillDestinationBase.AddFillHandlers(table);
			table.Add("effectLst", OnEffectLst);
			return table;
		}
		public BackgroundFormattingDestination(WordProcessingMLBaseImporter importer, BackgroundFormatting backgroundFormatting)
			: base(importer) {
			this.backgroundFormatting = backgroundFormatting;
		}
		protected internal override Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		protected BackgroundFormatting BackgroundFormatting { get { return this.backgroundFormatting; } }
		/// <summary>
		/// The base close runs first so that Fill reflects any fill child that was read. When Fill
		/// is null after that, the background keeps the fill it already had instead of being
		/// cleared.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			if (Fill != null)
				backgroundFormatting.Fill = Fill;
		}
		static BackgroundFormattingDestination GetThis(Office.DestinationAndXmlBasedImporter importer) { 
			return ((BackgroundFormattingDestination)importer.PeekDestination());
		}
		/// <summary>
		/// Effect lists are written into the background's EffectProperties.
		/// </summary>
		static Office.Destination OnEffectLst(Office.DestinationAndXmlBasedImporter importer, XmlReader reader) {
			return new Office.Import.OpenXml.DrawingEffectsListDestination(importer, GetThis(importer).BackgroundFormatting.EffectProperties); 
		}
	}
	#endregion
	#region WholeE2oFormattingDestination
	/// <summary>
	/// Reads fill parts through the base class, plus "effectLst" and "ln". Those two write into the
	/// EffectProperties and Outline of the WholeE2OFormatting given to the constructor.
	/// </summary>
	public class WholeE2oFormattingDestination : Office.Import.OpenXml.DrawingFillPartDestinationBase { 
		readonly WholeE2OFormatting wholeE2oFormatting;
		static readonly Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> handlerTable = CreateElementHandlerTable();
		static Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> CreateElementHandlerTable() {
			Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> table = new Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter>();
			Office.Import.OpenXml.DrawingFillPartDestinationBase.AddFillPartHandlers(table);
			table.Add("effectLst", OnEffectLst);
			table.Add("ln", OnLineStyle);
			return table;
		}
		public WholeE2oFormattingDestination(WordProcessingMLBaseImporter importer, WholeE2OFormatting wholeE2oFormatting) : 
			base(importer) {
			this.wholeE2oFormatting = wholeE2oFormatting;
		}
		protected internal override Office.ElementHandlerTable<Office.DestinationAndXmlBasedImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		protected WholeE2OFormatting WholeE2oFormatting { get { return this.wholeE2oFormatting; } }
		static WholeE2oFormattingDestination GetThis(Office.DestinationAndXmlBasedImporter importer) { 
			return ((WholeE2oFormattingDestination)importer.PeekDestination());
		}
		static Office.Destination OnEffectLst(Office.DestinationAndXmlBasedImporter importer, XmlReader reader) {
			return new Office.Import.OpenXml.DrawingEffectsListDestination(importer, GetThis(importer).WholeE2oFormatting.EffectProperties); 
		}
		/// <summary>
		/// An "ln" child becomes an OutlineDestination targeting the formatting object's Outline.
		/// </summary>
		static Office.Destination OnLineStyle(Office.DestinationAndXmlBasedImporter importer, XmlReader reader) {
			return new Office.Import.OpenXml.OutlineDestination(importer, GetThis(importer).WholeE2oFormatting.Outline); 
		}
	}
	#endregion
}
