/*
 * Binds an HTML content control to a data source and serves field values, and their display text,
 * from the first row. The DataSource setter normalizes its input: DBNull becomes null, the same or
 * an equal source is ignored, and sources that are not list-like get wrapped. It then pushes the
 * value into a lazily created HtmlContentControlDataController, refreshes it, and raises
 * DataSourceChanged. Later list, source or row count changes from the controller make the owner
 * recalculate its layout. Dotted field names become complex columns on first lookup, through a
 * controller and helper pair.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using CYMENEX.Data;
using CYMENEX.Data.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Html.Base;
using CYMENEX.XtraEditors.ListControls;

namespace CYMENEX.XtraEditors.Helpers {
	public class ContentPresenterData {
		IHtmlContentControl owner;
		HtmlContentControlDataController dataControllerCore;
		object dataSourceCore;
		public ContentPresenterData(IHtmlContentControl owner) {
			this.owner = owner;
		}
		public bool DesignMode { get { return owner.IsDesignMode; } }
		public event EventHandler DataSourceChanged;
		/// <summary>
		/// The controller is created and its events subscribed together on first access, so the
		/// handlers are attached exactly once.
		/// </summary>
		public HtmlContentControlDataController DataController {
			get {
				if(dataControllerCore == null) {
					dataControllerCore = CreateDataController();
					SubscribeOnDataControllerEvents(dataControllerCore);
				}
				return dataControllerCore;
			}
		}
		public object DataSource {
			get { return dataSourceCore; }
			set {
				// DBNull is treated as having no source at all.
				if(value == DBNull.Value) value = null;
				if(value == DataSource) return;
				// An equal but distinct source is ignored too, so no rebinding, refresh or
				// DataSourceChanged occurs.
				if(value != null && DataSource != null && DataSource.Equals(value))
					return;
				// Sources rejected by IsValid, such as a plain object, are stored as a
				// BindingSource whose DataSource is that object.
				if(!DataSourceHelper.IsValid(value))
					value = DataSourceHelper.WrapItem(value);
				dataSourceCore = value;
				OnDataSourceChanged();
			}
		}
		HtmlContentControlDataController CreateDataController() {
			return new HtmlContentControlDataController();
		}
		void SubscribeOnDataControllerEvents(HtmlContentControlDataController dataController) {
			dataController.BeforeListChanged += new ListChangedEventHandler(OnDataControllerBeforeListChanged);
			dataController.ListChanged += new ListChangedEventHandler(OnDataControllerListChanged);
			dataController.ListSourceChanged += new EventHandler(OnDataControllerListSourceChanged);
			dataController.VisibleRowCountChanged += new EventHandler(OnDataControllerVisibleRowCountChanged);
		}
		void OnDataSourceChanged() {
			// The controller is rebound and refreshed before the event fires, so handlers already
			// see the new rows.
			DataController.SetDataSource(null, DataSource, String.Empty);
			DataController.RefreshData();
			if(DataSourceChanged != null)
				DataSourceChanged(this, EventArgs.Empty);
		}
		void OnDataControllerVisibleRowCountChanged(object sender, EventArgs e) {
			DataControllerSourceChanged();
		}
		void OnDataControllerListSourceChanged(object sender, EventArgs e) {
			DataControllerSourceChanged();
		}
		void OnDataControllerListChanged(object sender, ListChangedEventArgs e) {
			DataControllerSourceChanged();
		}
		void OnDataControllerBeforeListChanged(object sender, ListChangedEventArgs e) { }
		void DataControllerSourceChanged() {
			// Every controller change requests a layout recalculation of the owner.
			this.owner.Invalidate(DxHtmlLayoutChangeActions.Recalculate);
		}
		public void SetRowValue(string fieldName, object value) {
			// The write goes through the controller's current row.
			DataController.SetCurrentRowValue(fieldName, value);
		}
		public object GetRowValue(string fieldName) {
			// Reads always come from row 0. When the column is missing and cannot be created, the
			// result is null.
			if(IsContainsColumn(fieldName)) {
				return DataController.GetRowValue(0, fieldName);
			}
			return null;
		}
		public string GetRowValueDisplayText(string fieldName, out object value) {
			object objValue = GetRowValue(fieldName);
			value = objValue;
			return GetDisplayText(fieldName, objValue);
		}
		public string GetDisplayText(string fieldName, object value) {
			// A null value shows as an empty string without reaching any converter.
			if(value != null)
				return ConvertValueToString(fieldName, value);
			return String.Empty;
		}
		protected internal virtual string ConvertValueToString(string fieldName, object value) {
			// The order is: strings as they are; null-like values as empty; the column's
			// converter; cached enum text; and finally current-culture conversion.
			if(value is string) return (string)value;
			if(ListDataAdapter.IsNullValue(value)) return string.Empty;
			TypeConverter viewConverter = GetViewMemberConverter(fieldName);
			if(viewConverter != null) {
				// Only a converter whose exact type is EnumConverter gets the enum handling; for
				// subclasses, ConvertToString is called directly.
				if(viewConverter.GetType() == typeof(EnumConverter)) {
					if((string.Empty).Equals(value))
						return string.Empty;
					if(value is Enum) {
						return EnumDisplayTextHelper.GetCachedDisplayText(value);
					}
				}
				return viewConverter.ConvertToString(value);
			}
			if(value is Enum) {
				return EnumDisplayTextHelper.GetCachedDisplayText(value);
			}
			// In a German culture, for example, 1.5 becomes "1,5".
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}
		TypeConverter GetViewMemberConverter(string fieldName) {
			TypeConverter viewConverter = null;
			// Columns[fieldName] can be null, or the column can lack a property descriptor; either
			// way no converter is used.
			DataColumnInfo columnInfo = DataController.Columns[fieldName];
			if(columnInfo != null && columnInfo.PropertyDescriptor != null)
				viewConverter = columnInfo.PropertyDescriptor.Converter;
			return viewConverter;
		}
		public bool IsContainsColumn(string fieldName) {
			if(DataController.ContainsColumn(fieldName))
				return true;
			return CheckCreateComplexDescriptorColumn(fieldName);
		}
		public bool CheckCreateComplexDescriptorColumn(string fieldName) {
			bool res = false;
			// Only dotted paths such as "Address.City" are tried as complex columns. A missing
			// plain name returns false.
			if(fieldName.Contains(".")) {
				res = DataController.CheckCreateComplexDescriptorColumn(fieldName);
			}
			return res;
		}
	}
	public class HtmlContentControlDataController : GridDataController {
		public HtmlContentControlDataController() : base() { }
		protected override BaseDataControllerHelper CreateHelper() {
			return new HtmlContentControlDataHelper(this);
		}
		public bool CheckCreateComplexDescriptorColumn(string fieldName) {
			return ((HtmlContentControlDataHelper)Helper).CheckCreateComplexDescriptorColumn(fieldName);
		}
	}
	public class HtmlContentControlDataHelper : ListDataControllerHelper {
		public HtmlContentControlDataHelper(DataControllerBase controller)
			: base(controller) {
		}
		public bool CheckCreateComplexDescriptorColumn(string fieldName) {
			// The column is populated and true is returned regardless of whether the path
			// resolves.
			PopulateColumn(CreateComplexDescriptor(new ComplexColumnInfo(fieldName)));
			return true;
		}
	}
}
