/*
 * Reads one leaf element per call and appends the integer from its "v" attribute to the supplied
 * member properties map.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Xml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PivotCacheMemberPropertiesMapDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		private readonly PivotCacheMemberPropertiesMap memberPropertiesMaps;
		public PivotCacheMemberPropertiesMapDestination(SpreadsheetMLBaseImporter importer, PivotCacheMemberPropertiesMap memberPropertiesMaps) : base(importer) {
			Guard.ArgumentNotNull(memberPropertiesMaps, "memberPropertiesMaps");
			this.memberPropertiesMaps = memberPropertiesMaps;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// 0 is passed as the default value, and each opened element adds exactly one entry to
			// the map.
			int propertyFlags = Importer.GetIntegerValue(reader, "v", 0);
			this.memberPropertiesMaps.Add(propertyFlags);
		}
	}
}
