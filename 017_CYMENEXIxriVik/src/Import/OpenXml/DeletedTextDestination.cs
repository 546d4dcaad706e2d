/*
 * Reads text inside deleted content using all of TextDestination's reading behavior and adds
 * nothing of its own.
 */
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
using System.IO.Packaging;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DeletedTextDestination
	public class DeletedTextDestination : TextDestination {
		public DeletedTextDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
