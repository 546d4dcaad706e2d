/*
 * Stores the fDynamic on/off attribute of a dynamicArrayProperties element on the
 * DynamicArrayProperties object that its parent extension created.
 */
using System.Xml;

using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class DynamicArrayPropertiesDestination : LeafElementDestination<SpreadsheetMLBaseImporter>{
		readonly DynamicArrayProperties properties;

		public DynamicArrayPropertiesDestination(SpreadsheetMLBaseImporter importer, DynamicArrayProperties properties)
			: base(importer) {
			this.properties = properties;
		}

		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// The base open step runs first, and then the flag is read from the element's
			// attributes.
			properties.IsDynamicArray = Importer.GetWpSTOnOffValue(reader, "fDynamic");
		}

	}
}
