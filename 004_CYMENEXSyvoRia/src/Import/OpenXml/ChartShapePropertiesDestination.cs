/*
 * Reads chart shape properties from OpenXml and applies the resulting fill to a target
 * ShapeProperties. A handler table, built once from the base class's common handlers, directs
 * child-element parsing. When the element closes, the parsed fill is written back, and a solid
 * fill with no color is mapped to the automatic fill.
 */
using System.Drawing;
using System.Xml;
using CYMENEX.Printing;

using CYMENEX.Utils.Zip;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.Office;


namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ChartShapePropertiesDestination
	public class ChartShapePropertiesDestination : CYMENEX.Office.Import.OpenXml.ShapePropertiesDestinationBase {
		static CYMENEX.Office.ElementHandlerTable<CYMENEX.Office.DestinationAndXmlBasedImporter> CreateElementHandlerTable() {
			CYMENEX.Office.ElementHandlerTable<CYMENEX.Office.DestinationAndXmlBasedImporter> handlerTable = new CYMENEX.Office.ElementHandlerTable<CYMENEX.Office.DestinationAndXmlBasedImporter>();
			AddCommonHandlers(handlerTable);
			return handlerTable;
		}
		/// <summary>
		/// Built once for the type and shared by every instance through the ElementHandlerTable
		/// override.
		/// </summary>
		static readonly CYMENEX.Office.ElementHandlerTable<CYMENEX.Office.DestinationAndXmlBasedImporter> handlerTable = CreateElementHandlerTable();
		public ChartShapePropertiesDestination(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.ShapeProperties shapeProperties)
			: base(importer, shapeProperties)
		{
		}
		protected override CYMENEX.Office.ElementHandlerTable<CYMENEX.Office.DestinationAndXmlBasedImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			// With no parsed fill, ShapeProperties.Fill keeps its previous value.
			if (Fill == null)
				return;
			// A solid fill whose color is empty is stored as DrawingFill.Automatic rather than as
			// a colorless solid fill.
			if (Fill.FillType == CYMENEX.Office.Drawing.DrawingFillType.Solid && ((DrawingSolidFill)Fill).Color.IsEmpty)
				ShapeProperties.Fill = DrawingFill.Automatic;
			else
				ShapeProperties.Fill = Fill;
		}
	}
	#endregion
}
