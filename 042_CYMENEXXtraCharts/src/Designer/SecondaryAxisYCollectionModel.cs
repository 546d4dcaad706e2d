/*
 * Designer model for a SecondaryAxisYCollection built on SecondaryAxisCollectionModel. The add and
 * delete commands come from InitializeCommandManager, with Chart passed to the delete command, so
 * that call must precede AddNewElement or DeleteElement. Deletion acts on the chart element inside
 * a SecondaryAxisYModel.
 */
using System.Text;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SecondaryAxisYCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SecondaryAxisYCollection")]
	public class SecondaryAxisYCollectionModel : SecondaryAxisCollectionModel {
		AddSecondaryAxisYCommand addCommand;
		DeleteSecondaryAxisYCommand deleteCommand;
		/// <summary>
		/// Casts ChartCollection. A collection that is not a SecondaryAxisYCollection makes this
		/// throw.
		/// </summary>
		SecondaryAxisYCollection Axes { get { return (SecondaryAxisYCollection)ChartCollection; } }
		/// <summary>
		/// Localized Y-axis caption plus count, so two axes give the caption followed by " (2)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_XYDiagramSecondaryAxisYCollection) + " (" + Count + ")"; } }
		public new SecondaryAxisYModel this[int index] {
			get {
				return (SecondaryAxisYModel)base[index];
			}
		}
		protected internal SecondaryAxisYCollectionModel(SecondaryAxisYCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddSecondaryAxisYCommand(commandManager, Axes);
			// The delete command receives the Chart in addition to the axis collection.
			deleteCommand = new DeleteSecondaryAxisYCommand(commandManager, Axes, Chart);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Anything other than a SecondaryAxisYModel, null included, leads to no command
			// execution.
			SecondaryAxisYModel axis = parameter as SecondaryAxisYModel;
			if (axis != null)
				deleteCommand.Execute(axis.ChartElement);
		}
		public override string ToString() {
			return "Secondary Axes Y (" + Count.ToString() + ")";
		}
	}
}
