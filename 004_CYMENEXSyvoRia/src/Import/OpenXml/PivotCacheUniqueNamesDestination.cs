/*
 * Routes each cachedUniqueName child element to a new PivotCacheUniqueNameDestination, all writing
 * into the one collection given to this destination. The handler table is static and shared, so
 * its static handler reaches the instance by peeking the importer's current destination.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Xml;
using CYMENEX.Xml.XmlMapping;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PivotCacheUniqueNamesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly PivotCacheFieldUniqueNamesCollection uniqueNames;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			return new ElementHandlerTable<SpreadsheetMLBaseImporter>() { { "cachedUniqueName", OnCachedUniqueName } };
		}
		public PivotCacheUniqueNamesDestination(SpreadsheetMLBaseImporter importer, PivotCacheFieldUniqueNamesCollection uniqueNames) : base(importer) {
			this.uniqueNames = uniqueNames;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnCachedUniqueName(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			PivotCacheFieldUniqueNamesCollection uniqueNames = GetThis(importer).uniqueNames;
			return new PivotCacheUniqueNameDestination(importer, uniqueNames);
		}
		static PivotCacheUniqueNamesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			// The cast throws InvalidCastException if the peeked destination is any other type, so
			// this depends on the handler being invoked while this destination is the one peeked.
			return (PivotCacheUniqueNamesDestination)importer.PeekDestination();
		}
	}
}
