/*
 * Hands the attributes of a pivot cache source worksheet element to a caller-supplied worksheet
 * reference, which parses them itself using the importer.
 */
#region using
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.Xml;
using CYMENEX.SyvoRia.Internal;
#endregion
namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PivotCacheSourceWorksheetDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ImportPivotCacheWorksheetReference info;
		public PivotCacheSourceWorksheetDestination(SpreadsheetMLBaseImporter importer, ImportPivotCacheWorksheetReference info)
			: base(importer) {
			Guard.ArgumentNotNull(info, "info");
			this.info = info;
		}
		/// <summary>
		/// Exposes the reference being filled to derived types and to the rest of the assembly.
		/// </summary>
		protected internal ImportPivotCacheWorksheetReference Info { get { return info; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			this.info.ReadFrom(Importer, reader);
		}
	}
}
