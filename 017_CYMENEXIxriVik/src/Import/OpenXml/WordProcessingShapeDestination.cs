/*
 * Imports a WordprocessingML shape by collecting its parts into holder objects and assembling them
 * on close. Non-visual drawing, shape and connector properties and the spPr content go into
 * objects this destination creates, because the model shape does not exist until spPr closes.
 * WordShapePropertiesDestination then builds a ModelShape or ModelConnector, stores it in
 * ModelShapeBase and attaches it to Container. Handlers for style, bodyPr and txbx use
 * ModelShapeBase directly, so those elements must follow spPr.
 */
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using DrawingShapeProperties = CYMENEX.Office.Drawing.ShapeProperties;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region WordProcessingShapeDestination
	public class WordProcessingShapeDestination : ElementDestination {
		#region Fields
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly IDrawingObjectContainerAcceptor container;
		readonly NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties;
		readonly NonVisualDrawingObjectProperties nonVisualDrawingProperties;
		readonly NonVisualConnectorProperties nonVisualConnectorProperties;
		/// <summary>
		/// Filled by the spPr child, which also uses it to decide between connector and shape; on
		/// close it is copied into the built shape's own ShapeProperties.
		/// </summary>
		readonly DrawingShapeProperties shapeProperties;
		/// <summary>
		/// Null until the spPr child closes and assigns it through ModelShapeBase.
		/// </summary>
		ModelShapeBase shapeBase;
		bool normalEastAsianFlow;
		#endregion
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("cNvPr", new ElementHandler(OnNonVisualDrawingProperties));
			result.Add("cNvSpPr", new ElementHandler(OnNonVisualDrawingShapeProperties));
			result.Add("cNvCnPr", new ElementHandler(OnNonVisualConnectorProperties));
			result.Add("spPr", new ElementHandler(OnShapeProperties));
			result.Add("style", new ElementHandler(OnShapeStyle));
			result.Add("txbx", new ElementHandler(OnTextBox));
			result.Add("bodyPr", new ElementHandler(OnBodyProperties));
			return result;
		}
		public WordProcessingShapeDestination(WordProcessingMLBaseImporter importer, IDrawingObjectContainerAcceptor container)
			: base(importer) {
			Guard.ArgumentNotNull(container, "container");
			this.container = container;
			this.nonVisualDrawingShapeProperties = new NonVisualDrawingShapeProperties(importer.PieceTable);
			this.nonVisualDrawingProperties = new NonVisualDrawingObjectProperties(importer.PieceTable);
			this.nonVisualConnectorProperties = new NonVisualConnectorProperties(importer.PieceTable);
			this.shapeProperties = new DrawingShapeProperties(importer.DocumentModel);
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public ModelShapeBase ModelShapeBase { get { return shapeBase; } set { shapeBase = value; } }
		public NonVisualDrawingShapeProperties NonVisualDrawingShapeProperties { get { return nonVisualDrawingShapeProperties; } }
		public NonVisualConnectorProperties NonVisualConnectorProperties { get { return nonVisualConnectorProperties; } }
		public NonVisualDrawingObjectProperties NonVisualDrawingProperties { get { return nonVisualDrawingProperties; } }
		public DrawingShapeProperties ShapeProperties { get { return shapeProperties; } }
		public IDrawingObjectContainerAcceptor Container { get { return container; } }
		#endregion
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// Read on open but applied only on close, once the shape exists; a missing attribute
			// means false.
			normalEastAsianFlow = Importer.GetOnOffValue(reader, "normalEastAsianFlow", false);
		}
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			// Anything that is not a ModelShape is treated as a connector. Shape non-visual
			// properties go only to a ModelShape and connector properties only to a
			// ModelConnector, so the other holder's values are not used.
			ModelShape modelShape = shapeBase as ModelShape;
			if (modelShape != null)
				modelShape.DrawingShapeProperties.CopyFrom(NonVisualDrawingShapeProperties);
			else {
				ModelConnector connector = (ModelConnector)shapeBase;
				connector.NonVisualConnectorProperties.CopyFrom(NonVisualConnectorProperties);
			}
			shapeBase.NormalEastAsianFlow = normalEastAsianFlow;
			shapeBase.ShapeProperties.CopyFrom(ShapeProperties);
			shapeBase.NonVisualDrawingProperties.CopyFrom(NonVisualDrawingProperties);
		}
		#region Handlers
		/// <summary>
		/// Static handlers reach this instance from the top of the importer's destination stack.
		/// </summary>
		static WordProcessingShapeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (WordProcessingShapeDestination)importer.PeekDestination();
		}
		static Destination OnTextBox(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			// A text box is attached only to a ModelShape; when spPr produced a ModelConnector, or
			// no shape has been built yet, null is returned instead of a destination.
			ModelShape shape = GetThis(importer).ModelShapeBase as ModelShape;
			if (shape == null)
				return null;
			return new TextBoxDestination(importer, shape);
		}
		static Destination OnBodyProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingTextBodyPropertiesDestination(importer, GetThis(importer).ModelShapeBase.BodyProperties);
		}
		static Destination OnShapeProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			// Passes both the holder to fill and this destination itself, so the spPr destination
			// can create the model shape and hand it back through ModelShapeBase and Container.
			return new WordShapePropertiesDestination(importer, GetThis(importer).ShapeProperties, GetThis(importer));
		}
		static Destination OnShapeStyle(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new ShapeStyleDestination(importer, GetThis(importer).ModelShapeBase.ShapeStyle);
		}
		static Destination OnNonVisualDrawingShapeProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new NonVisualDrawingShapePropertiesDestination(importer, GetThis(importer).NonVisualDrawingShapeProperties);
		}
		static Destination OnNonVisualDrawingProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingNonVisualPropertiesDestination(importer, GetThis(importer).NonVisualDrawingProperties);
		}
		static Destination OnNonVisualConnectorProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new NonVisualConnectorPropertiesDestination(importer, GetThis(importer).NonVisualConnectorProperties);
		}
		#endregion
	}
	#endregion
}
