/*
 * Shows a drop-down that lets the user pick a column name for a property. EditValue asks the
 * subclass for a data source through the abstract GetDataSource, and for an optional data member
 * through GetDataMember, which returns empty by default. It then builds a picker through the
 * overridable CreatePicker and hosts it in the editor service's drop-down. Once the drop-down
 * closes, it strips the data-member prefix from the chosen name.
 */
extern alias CoreBase;

using CYMENEX.Data.Browsing;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Policy;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CYMENEX.Data.Browsing.Design {
	public abstract class ColumnNameEditor : UITypeEditor {
		public abstract object GetDataSource(ITypeDescriptorContext context);
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.DropDown;
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			// With no provider or editor service there is nothing to host the drop-down, so the
			// incoming value comes back unchanged.
			if(provider == null) return value;
			IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if(service == null) return value;
			object dataSource = GetDataSource(context);
			// GetDataMember is consulted only when a data source exists, so overrides never
			// receive a null source from here.
			string dataMember = (dataSource != null) ? GetDataMember(context, dataSource) : string.Empty;
			string columnName = value as string;
			using(ColumnNameEditorPicker picker = CreatePicker(dataSource, dataMember, columnName, provider)) {
				service.DropDownControl(picker);
				string name = picker.SelectedColumnName;
				// Example: with dataMember "Orders" and a pick of "Orders.Total", the result is
				// "Total". Names that lack the "Orders." prefix are kept whole.
				if(!string.IsNullOrEmpty(dataMember) && name != null && name.StartsWith(dataMember + ".")) {
					name = name.Substring(dataMember.Length + 1);
				}
				// An empty pick with the none node not selected keeps the old value. When the none
				// node is selected, the null or empty name is returned instead, which clears the
				// property.
				if(string.IsNullOrEmpty(name) && !picker.IsNoneNodeSelected) return value;
				return name;
			}
		}
		public override bool IsDropDownResizable {
			get { return true; }
		}
		public virtual ColumnNameEditorPicker CreatePicker(object dataSource, string dataMember, string columnName, IServiceProvider serviceProvider) {
			return new ColumnNameEditorPicker(dataSource, dataMember, columnName, serviceProvider);
		}
		public virtual string GetDataMember(ITypeDescriptorContext context, object dataSource) {
			return string.Empty;
		}
		public object GetDataSource(object dataSource, string dataMember) {
			return DataSourceMemberResolutionMap.GetDataSource(dataSource, dataMember);
		}
	}
}
