/*
 * Decides whether an object can be bound directly as a data source. Null, lists, list sources,
 * data tables, data sets, data views that have a table, any IEnumerable and Type objects are
 * accepted; callers wrap anything else in a new BindingSource.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using CYMENEX.Data;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Helpers {
	public static class DataSourceHelper {
		public static BindingSource WrapItem(object item) {
			// A null item is returned as null, not wrapped.
			if(item == null) return null;
			BindingSource boundSource = new BindingSource();
			boundSource.DataSource = item;
			return boundSource;
		}
		public static bool IsValid(object dataSource) {
			if(dataSource == null) return true;
			if(dataSource is IList) return true;
			if(dataSource is IListSource) return true;
			if(dataSource is DataSet) return true;
			if(dataSource is DataView) {
				return (dataSource as DataView).Table != null;
			}
			if(dataSource is DataTable) return true;
			// Strings pass here too, since string implements IEnumerable.
			if(dataSource is IEnumerable) return true;
			if(dataSource is Type) return true; 
			return false;
		}
	}
}
