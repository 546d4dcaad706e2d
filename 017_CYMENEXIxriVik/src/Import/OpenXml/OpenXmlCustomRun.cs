/*
 * Two destinations that accept a custom run element and a data container run element without
 * importing anything: each returns the empty handler table, so no child element is mapped to a
 * destination.
 */
#region Using Directives

using CYMENEX.Office;

#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region CustomRunDestination
	public class CustomRunDestination : ElementDestination {
		public CustomRunDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
    }
	#endregion
	#region DataContainerRunDestination
	public class DataContainerRunDestination : ElementDestination {
        public DataContainerRunDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
    }
	#endregion
}
