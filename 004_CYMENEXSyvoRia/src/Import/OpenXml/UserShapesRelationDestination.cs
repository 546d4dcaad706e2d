/*
 * Resolves a chart's user-shapes relationship: the id attribute, read in the relationships
 * namespace, is looked up in the document relations against the root folder, and the resolved path
 * is stored with the chart.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class UserShapesRelationDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Chart chart;
		/// <summary>
		/// The cast throws unless the importer is a RelationBasedImporter.
		/// </summary>
		new RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
		public UserShapesRelationDestination(SpreadsheetMLBaseImporter importer, Chart chart)
			: base(importer) {
			this.chart = chart;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string relationId = reader.GetAttribute("id", Importer.RelationsNamespace);
			string userShapesRoot = Importer.LookupRelationTargetById(Importer.DocumentRelations, relationId, Importer.DocumentRootFolder, string.Empty);
			Importer.ChartUserShapesRelations.Add(userShapesRoot, chart);
		}
	}
}
