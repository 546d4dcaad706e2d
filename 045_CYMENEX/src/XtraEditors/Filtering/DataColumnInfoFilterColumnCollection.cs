/*
 * Builds a collection of DataColumnInfoFilterColumn items from column descriptions, given directly
 * or read from a data source and data member through MasterDetailHelper. Fill ignores a null array
 * and wraps each entry as a non-list column.
 */
using CYMENEX.Data;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Data.Helpers;

namespace CYMENEX.XtraEditors.Filtering {
	public class DataColumnInfoFilterColumnCollection: FilterColumnCollection {
		public DataColumnInfoFilterColumnCollection(DataColumnInfo[] columns) {
			Fill(columns);
		}
		public DataColumnInfoFilterColumnCollection(BindingContext context, object dataSource, string dataMember, FilterTreeNodeModel model) {
			Fill(new MasterDetailHelper().GetDataColumnInfo(context, dataSource, dataMember));
		}
		public DataColumnInfoFilterColumnCollection(object dataSource, FilterTreeNodeModel model) {
			Fill(new MasterDetailHelper().GetDataColumnInfo(null, dataSource, null));
		}
		/// <summary>
		/// Subclasses override this to supply another column type; it is called from the
		/// constructor through Fill, so an override runs before the derived constructor body.
		/// </summary>
		protected virtual FilterColumn CreateFilterColumn(DataColumnInfo column) {
			return new DataColumnInfoFilterColumn(column, false);
		}
		protected virtual void Fill(DataColumnInfo[] columns) {
			if (columns == null) return;
			foreach (DataColumnInfo column in columns) {
				Add(CreateFilterColumn(column));
			}
		}
	}
}
