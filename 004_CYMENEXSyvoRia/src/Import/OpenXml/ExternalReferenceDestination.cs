/*
 * Two leaf handlers for an XML import each read one attribute of the opened element: one appends a
 * relationship id to the importer's external reference id list, the other adds a named external
 * worksheet to its workbook. Missing values go to the importer's invalid-file handler.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
	#region ExternalReferenceDestination
	public class ExternalReferenceDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
	{
		public ExternalReferenceDestination(SpreadsheetMLBaseImporter importer)
			: base(importer)
		{

		}

		public override void ProcessElementOpen(System.Xml.XmlReader reader)
		{
			string relationId = Importer.ReadRelationAttribute(reader, "id");
			// Empty ids count as invalid here, not just missing ones.
			if (string.IsNullOrEmpty(relationId))
				Importer.ThrowInvalidFile();
			Importer.ExternalReferenceIdCollection.Add(relationId);
		}
	}
	#endregion

	#region ExternalSheetNameDestination
	public class ExternalSheetNameDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
	{
		readonly Model.External.ExternalWorkbook workbook;

		public ExternalSheetNameDestination(SpreadsheetMLBaseImporter importer, Model.External.ExternalWorkbook workbook)
			: base(importer)
		{
			Guard.ArgumentNotNull(workbook, "workbook");
			this.workbook = workbook;
		}

		public override void ProcessElementOpen(System.Xml.XmlReader reader)
		{
			string name = Importer.ReadAttribute(reader, "val");
			// Only a missing name is rejected; an empty one is kept.
			if (name == null)
				Importer.ThrowInvalidFile();
			workbook.Sheets.Add(new Model.External.ExternalWorksheet(workbook, name));
		}
	}
	#endregion
}
