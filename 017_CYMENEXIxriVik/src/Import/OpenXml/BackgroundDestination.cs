/*
 * Imports a page background: the color attribute becomes a color model info, the document's shared
 * color model cache gives back an index for it, and that index is stored as the page background
 * color index.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model.Borders;
using CYMENEX.IxriVik.Import.OpenXml;

#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	public class BackgroundDestination : LeafElementDestination {
		public BackgroundDestination(WordProcessingMLBaseImporter importer) : base(importer) { }
		public override void ProcessElementOpen(XmlReader reader) {
			ColorModelInfo colorModelInfo = OpenXmlColorImportHelper.CreateColorModelInfo(Importer, reader, "color");
			ColorModelInfoCache cache = Importer.DocumentModel.Cache.ColorModelInfoCache;
			Importer.DocumentModel.DocumentSettings.PageBackColorIndex = cache.GetItemIndex(colorModelInfo);
		}
	}
}
