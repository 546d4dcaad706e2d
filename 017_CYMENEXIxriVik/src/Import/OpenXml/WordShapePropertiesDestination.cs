/*
 * Extends spPr parsing so that, when the element closes, the model shape is created from the
 * parsed properties: a ModelConnector when they describe a connection shape, otherwise a
 * ModelShape. The new object is stored on the owning shape destination and inserted into its
 * container through DrawingObjectSetterVisitor.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region WordShapePropertiesDestination
	using CYMENEX.Office.Import.OpenXml;
	using CYMENEX.IxriVik.Model;

	public class WordShapePropertiesDestination : ShapePropertiesDestination {
		readonly WordProcessingShapeDestination wordProcessingShapeDestination;
		ModelShapeBase shapeBase;
		public WordShapePropertiesDestination(WordProcessingMLBaseImporter importer, CYMENEX.Office.Drawing.ShapeProperties shapeProperties, WordProcessingShapeDestination wordProcessingShapeDestination)
			: base(importer, shapeProperties) {
			this.wordProcessingShapeDestination = wordProcessingShapeDestination;
		}
		#region Properties
		WordProcessingMLBaseImporter Importer { get { return (WordProcessingMLBaseImporter)base.Importer; } }
		#endregion
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			// The choice is made only at close, after the base has handled the element, so it
			// reads everything spPr contained.
			base.ProcessElementClose(reader);
			if (ShapeProperties.IsConnectionShape())
				shapeBase = new ModelConnector(Importer.PieceTable);
			else
				shapeBase = new ModelShape(Importer.PieceTable);
			wordProcessingShapeDestination.ModelShapeBase = shapeBase;
			DrawingObjectSetterVisitor visitor = new DrawingObjectSetterVisitor(shapeBase);
			wordProcessingShapeDestination.Container.Visit(visitor);
		}
	}
	#endregion
}
