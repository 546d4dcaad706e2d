/*
 * Imports a single tab stop element, builds a tab stop from its optional pos and algn attributes,
 * and appends it to the shared collection, so repeated elements accumulate in document order.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml
{
	#region DrawingTextTabStopDestination
	public class DrawingTextTabStopDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
	{
		readonly CYMENEX.Office.Drawing.DrawingTextTabStopCollection collection;
		public DrawingTextTabStopDestination(SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.DrawingTextTabStopCollection collection)
			: base(importer)
		{
			this.collection = collection;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader)
		{
			this.collection.Add(CreateDrawingTextTabStop(reader));
		}
		private CYMENEX.Office.Drawing.DrawingTextTabStop CreateDrawingTextTabStop(System.Xml.XmlReader reader)
		{
			int? pos = this.Importer.GetIntegerNullableValue(reader, "pos");
			// pos is read in EMUs and converted to model units as a float; a missing pos stays
			// null.
			float? position = pos == null ? null : ((float?)Importer.DocumentModel.UnitConverter.EmuToModelUnitsF((int)pos));
			CYMENEX.Office.Drawing.DrawingTextTabAlignmentType? alignment = Importer.GetWpEnumOnOffNullValue<CYMENEX.Office.Drawing.DrawingTextTabAlignmentType>(reader, "algn", CYMENEX.SyvoRia.Export.OpenXml.RelationBasedExporter.DrawingTextTabAlignmentTypeTable.Value);
			// There are three cases: with both values the stop gets alignment and position; with
			// only an alignment it gets that alone; otherwise defaults are used, so a position
			// given without algn is dropped.
			if (alignment != null && position != null)
				return new CYMENEX.Office.Drawing.DrawingTextTabStop((CYMENEX.Office.Drawing.DrawingTextTabAlignmentType)alignment, (float)position);
			else if (alignment != null)
				return new CYMENEX.Office.Drawing.DrawingTextTabStop((CYMENEX.Office.Drawing.DrawingTextTabAlignmentType)alignment);
			else
				return new CYMENEX.Office.Drawing.DrawingTextTabStop();
		}
	}
	#endregion
}
