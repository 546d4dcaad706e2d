/*
 * Designer model for a SwiftPlotDiagramSecondaryAxisYCollection, layered on
 * SecondaryAxisCollectionModel. InitializeCommandManager creates the swift-plot add and delete
 * commands, handing Chart to delete, and must precede AddNewElement or DeleteElement. Deletion
 * takes a SwiftPlotDiagramSecondaryAxisYModel and acts on its chart element.
 */
using System.Text;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SwiftPlotDiagramSecondaryAxisYCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPlotDiagramSecondaryAxisYCollection")]
	public class SwiftPlotDiagramSecondaryAxisYCollectionModel : SecondaryAxisCollectionModel {
		AddSwiftPlotSecondaryAxisYCommand addCommand;
		DeleteSwiftPlotSecondaryAxisYCommand deleteCommand;
		/// <summary>
		/// Typed cast of ChartCollection that fails for any other collection type.
		/// </summary>
		SwiftPlotDiagramSecondaryAxisYCollection Axes { get { return (SwiftPlotDiagramSecondaryAxisYCollection)ChartCollection; } }
		/// <summary>
		/// Swift-plot-specific localized caption plus the count, for example " (2)" for two axes.
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_SwiftPlotSecondaryAxisYCollection) + " (" + Count + ")"; } }
		public new SwiftPlotDiagramSecondaryAxisYModel this[int index] {
			get {
				return (SwiftPlotDiagramSecondaryAxisYModel)base[index];
			}
		}
		protected internal SwiftPlotDiagramSecondaryAxisYCollectionModel(SwiftPlotDiagramSecondaryAxisYCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddSwiftPlotSecondaryAxisYCommand(commandManager, Axes);
			// The delete command also receives Chart, not just Axes.
			deleteCommand = new DeleteSwiftPlotSecondaryAxisYCommand(commandManager, Axes, Chart);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// A null or mismatched parameter results in no deletion.
			SwiftPlotDiagramSecondaryAxisYModel axis = parameter as SwiftPlotDiagramSecondaryAxisYModel;
			if (axis != null)
				deleteCommand.Execute(axis.ChartElement);
		}
		public override string ToString() {
			// Same English text as the XY secondary Y axis model.
			return "Secondary Axes Y (" + Count.ToString() + ")";
		}
	}
}
