/*
 * Adapts a CustomAxisLabelCollection for the designer and forwards add and delete requests to
 * commands created in InitializeCommandManager, which therefore must run first. It does not
 * override the tree caption, image key or tree element, so those come from the base class.
 */
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Designer.Language.Arguments;
using CYMENEX.XtraCharts.Designer.Language;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(CustomAxisLabelCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CustomAxisLabelCollection")]
	public class CustomAxisLabelCollectionModel : ChartElementNamedCollectionModel {
		/// <summary>
		/// Null until InitializeCommandManager has run. Both commands operate on Labels.
		/// </summary>
		AddCustomAxisLabelCommand addCommand;
		DeleteCustomAxisLabelCommand deleteCommand;
		CustomAxisLabelCollection Labels { get { return (CustomAxisLabelCollection)ChartCollection; } }
		public new CustomAxisLabelModel this[int index] {
			get {
				return (CustomAxisLabelModel)base[index];
			}
		}
		protected internal CustomAxisLabelCollectionModel(CustomAxisLabelCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddCustomAxisLabelCommand(commandManager, Labels);
			deleteCommand = new DeleteCustomAxisLabelCommand(commandManager, Labels);
		}

		#region ICanAddChartElementCollection Implementation
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		/// <summary>
		/// No type check or unwrapping happens here. Whatever object arrives, null included,
		/// reaches the delete command as is.
		/// </summary>
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
		#endregion
	}
}
