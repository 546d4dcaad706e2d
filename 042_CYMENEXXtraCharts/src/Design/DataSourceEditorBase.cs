/*
 * Drop-down editors that let a chart element model pick a data source from a list box. Subclasses
 * supply the candidate items. EditValue fills the list, preselects the current value and returns
 * the chosen item's object. GetDataSourceFromServiceProvider collects the host's data source
 * components for subclasses to use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CYMENEX.Charts.Native;
using CYMENEX.Data.Browsing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraCharts.Designer;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Wizard;

namespace CYMENEX.XtraCharts.Design
{
	[System.ComponentModel.ToolboxItem(false)]
	public abstract class DataSourceEditorBase<T> : UITypeEditor
		where T : ChartElementModel
	{
		protected abstract HashSet<object> GetDataSource(IServiceProvider serviceProvider, T model);
		protected abstract object GetActualDataSource(T model);

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Returns null when nothing is selected after the drop-down closes. This happens when the
		/// current value matched no item and the user closed without clicking.
		/// </summary>
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			var model = context.Instance as T;
			// An instance that is not a T trips a debug failure, and the value comes back
			// unchanged.
			if (model == null)
			{
				ChartDebug.Fail(typeof(T).Name + " expected.");
				return value;
			}

			var listBox = new ListBoxControl();
			// A click closes the drop-down, so a single click commits the selection.
			listBox.Click += (s, args) => editorService.CloseDropDown();

			foreach (var src in GetDataSource(provider, model))
			{
				listBox.Items.Add(src);
				// Uses reference comparison; when value is null, the "(None)" item, whose data
				// source is null, is preselected.
				if (src is DataSourceComboBoxItem && ((DataSourceComboBoxItem)src).DataSource == value)
					listBox.SelectedItem = src;
			}
			editorService.DropDownControl(listBox);
			var selectedItem = listBox.SelectedItem as DataSourceComboBoxItem;
			if (selectedItem == null)
				return null;
			return selectedItem.DataSource;
		}
		/// <summary>
		/// Keeps only those converter standard values that are components found in the host's
		/// container, each named through the converter. With no designer host it returns an empty
		/// set.
		/// </summary>
		protected HashSet<object> GetDataSourceFromServiceProvider(IServiceProvider serviceProvider)
		{
			var host = serviceProvider?.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (host == null)
				return new HashSet<object>();

			var context = new DataSourceTypeDescriptorContext(host);
			var dsConverter = new ChartDataSourceConverter();
			var standartValues = dsConverter.GetStandardValues(context);
			var result = new HashSet<object>();
			foreach (var comp in standartValues)
			{
				var component = comp as System.ComponentModel.IComponent;
				if (component != null)
				{
					// Linear scan of the container per candidate; break stops at the first match.
					foreach (System.ComponentModel.IComponent containerComponent in host.Container.Components)
					{
						if (component == containerComponent)
						{
							var name = (string)dsConverter.ConvertTo(context, System.Globalization.CultureInfo.CurrentCulture, comp, typeof(string));
							result.Add(new DataSourceComboBoxItem(comp, name));
							break;
						}
					}
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Unlike the calculated field editor, this has no chart fallback: without host components,
	/// only "(None)" is offered.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class ColorizerDataSourceEditor : DataSourceEditorBase<SeriesDataSourceColorizerModel>
	{
		protected override HashSet<object> GetDataSource(IServiceProvider serviceProvider, SeriesDataSourceColorizerModel model)
		{
			var result = new HashSet<object>();
			result.Add(new DataSourceComboBoxItem(null, String.Format("({0})", ChartDesignerLocalizer.GetString(ChartDesignerStringId.UITypeEditor_NoneItem))));
			result.UnionWith(GetDataSourceFromServiceProvider(serviceProvider));
			return result;
		}
		protected override object GetActualDataSource(SeriesDataSourceColorizerModel model)
		{
			return model.DataSource;
		}
	}
}
