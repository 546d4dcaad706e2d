/*
 * Consumes a document version element without importing anything, since the empty handler table
 * maps no child element to a destination.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using CYMENEX.Office;

#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DocumentVersionDestination : LeafElementDestination {
		public DocumentVersionDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
    }
}
