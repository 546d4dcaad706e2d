/*
 * Records the non-empty id attribute, read in the WordprocessingML namespace, of each endnote
 * separator element. EndnoteDestination later accepts a non-normal endnote only if its id is in
 * this set.
 */
using System.Xml;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region EndnoteSeparatorDestination
	public class EndnoteSeparatorDestination : LeafElementDestination {
		public EndnoteSeparatorDestination(OpenXmlImporter importer)
			: base(importer) {
		}
		internal OpenXmlImporter Importer { get { return (OpenXmlImporter)base.Importer; } }
		public override void ProcessElementOpen(XmlReader reader) {
			string id = reader.GetAttribute("id", Importer.WordProcessingNamespaceConst);
			if (!string.IsNullOrEmpty(id))
				Importer.EndnoteSeparatorId.Add(id);
		}
	}
	#endregion
}
