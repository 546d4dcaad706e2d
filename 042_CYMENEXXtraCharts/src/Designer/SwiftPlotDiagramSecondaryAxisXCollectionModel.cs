/*
 * Designer model for a SwiftPlotDiagramSecondaryAxisXCollection. It reuses
 * SecondaryAxisCollectionModel for the image key and tree element. InitializeCommandManager builds
 * the swift-plot add and delete commands, and delete also gets the Chart, so it has to run before
 * AddNewElement or DeleteElement. Deletes unwrap a SwiftPlotDiagramSecondaryAxisXModel to its
 * chart element.
 */
using System.Text;
using CYMENEX.XtraCharts.Designer.Localization;
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SwiftPlotDiagramSecondaryAxisXCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPlotDiagramSecondaryAxisXCollection")]
	public class SwiftPlotDiagramSecondaryAxisXCollectionModel : SecondaryAxisCollectionModel {
		AddSwiftPlotSecondaryAxisXCommand addCommand;
		DeleteSwiftPlotSecondaryAxisXCommand deleteCommand;
		/// <summary>
		/// Throws if ChartCollection is not a swift plot X axis collection.
		/// </summary>
		SwiftPlotDiagramSecondaryAxisXCollection Axes { get { return (SwiftPlotDiagramSecondaryAxisXCollection)ChartCollection; } }
		/// <summary>
		/// Uses a swift-plot-specific string id, distinct from the XY diagram one, followed by the
		/// count in parentheses.
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_SwiftPlotSecondaryAxisXCollection) + " (" + Count + ")"; } }
		public new SwiftPlotDiagramSecondaryAxisXModel this[int index] {
			get {
				return (SwiftPlotDiagramSecondaryAxisXModel)base[index];
			}
		}
		protected internal SwiftPlotDiagramSecondaryAxisXCollectionModel(SwiftPlotDiagramSecondaryAxisXCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddSwiftPlotSecondaryAxisXCommand(commandManager, Axes);
			// Chart is passed to the delete command alongside the axis collection.
			deleteCommand = new DeleteSwiftPlotSecondaryAxisXCommand(commandManager, Axes, Chart);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Ignores null and any other model type.
			SwiftPlotDiagramSecondaryAxisXModel axis = parameter as SwiftPlotDiagramSecondaryAxisXModel;
			if (axis != null)
				deleteCommand.Execute(axis.ChartElement);
		}
		public override string ToString() {
			// Produces the same English text as the XY secondary X axis model, for example
			// "Secondary Axes X (1)".
			return "Secondary Axes X (" + Count.ToString() + ")";
		}
	}
}
