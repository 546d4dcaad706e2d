/*
 * Designer model for a SecondaryAxisXCollection built on SecondaryAxisCollectionModel.
 * InitializeCommandManager creates the add and delete commands, and the delete command is also
 * given the Chart, so it must run before AddNewElement or DeleteElement. Deletion unwraps a
 * SecondaryAxisXModel to its chart element.
 */
using System.Text;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SecondaryAxisXCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SecondaryAxisXCollection")]
	public class SecondaryAxisXCollectionModel : SecondaryAxisCollectionModel {
		AddSecondaryAxisXCommand addCommand;
		DeleteSecondaryAxisXCommand deleteCommand;
		/// <summary>
		/// Typed view of the base ChartCollection. It throws if the wrapped collection is a
		/// different type.
		/// </summary>
		SecondaryAxisXCollection Axes { get { return (SecondaryAxisXCollection)ChartCollection; } }
		/// <summary>
		/// Localized X-axis caption followed by the count, for example " (1)" for one axis.
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_XYDiagramSecondaryAxisXCollection) + " (" + Count + ")"; } }
		public new SecondaryAxisXModel this[int index] {
			get {
				return (SecondaryAxisXModel)base[index];
			}
		}
		protected internal SecondaryAxisXCollectionModel(SecondaryAxisXCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddSecondaryAxisXCommand(commandManager, Axes);
			// Unlike the add command, delete also receives Chart, so it works with more than the
			// axis collection alone.
			deleteCommand = new DeleteSecondaryAxisXCommand(commandManager, Axes, Chart);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Null or non-SecondaryAxisXModel parameters are ignored.
			SecondaryAxisXModel axis = parameter as SecondaryAxisXModel;
			if (axis != null)
				deleteCommand.Execute(axis.ChartElement);
		}
		public override string ToString() {
			return "Secondary Axes X (" + Count.ToString() + ")";
		}
	}
}
