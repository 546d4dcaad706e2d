/*
 * Table, row and cell property destinations used for revisions. The table variant takes its
 * properties object from the table properties change destination and routes the style reference
 * through TableStyleRevisionDestination. The row and cell variants only pass the supplied
 * properties object to their bases.
 */
#region Using Directives

using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region TablePropertiesRevisionDestination
	public class TablePropertiesRevisionDestination : TablePropertiesWithStyleDestinationBase {
		readonly TablePropertiesChangeDestination tablePropertiesChangeDestination;
		public TablePropertiesRevisionDestination(WordProcessingMLBaseImporter importer, TablePropertiesChangeDestination tablePropertiesChangeDestination)
			: base(importer, tablePropertiesChangeDestination.TableProperties) {
			this.tablePropertiesChangeDestination = tablePropertiesChangeDestination;
		}
		protected override Destination CreateTableStyleDestination() {
			// Style references go through the change destination rather than through the table
			// being imported.
			return new TableStyleRevisionDestination(Importer, tablePropertiesChangeDestination);
		}
	}
	#endregion
	#region TableRowPropertiesRevisionDestination
	public class TableRowPropertiesRevisionDestination : TableRowPropertiesDestinationBase {
		public TableRowPropertiesRevisionDestination(WordProcessingMLBaseImporter importer, TableRowProperties rowProperties)
			: base(importer, rowProperties) {
		}
	}
	#endregion
	#region TableCellPropertiesRevisionDestination
	public class TableCellPropertiesRevisionDestination : TableCellPropertiesDestinationBase {
		public TableCellPropertiesRevisionDestination(WordProcessingMLBaseImporter importer, TableCellProperties tableCellProperties)
			: base(importer, tableCellProperties) {
		}
	}
	#endregion
}
