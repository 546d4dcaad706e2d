/*
 * Wraps a ConstantLineCollection as a designer collection model and routes add and delete requests
 * to undoable commands from the shared CommandManager. InitializeCommandManager has to be called
 * before AddNewElement or DeleteElement, since those methods use command fields that are only
 * assigned there. Deletion works on the chart element behind a ConstantLineModel. Adding hands its
 * parameter on unchanged. Both the tree caption and ToString include the live element count.
 */
using System.Text;
using System.Drawing.Design;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Language;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using System.Windows.Forms;

using CYMENEX.Data;
using CYMENEX.Drawing;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(ConstantLineCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ConstantLineCollection")]
	public class ConstantLineCollectionModel : ChartElementNamedCollectionModel
	{
		/// <summary>
		/// Assigned in InitializeCommandManager and bound to the same collection returned by
		/// Constants.
		/// </summary>
		AddConstantLineCommand addCommand;
		DeleteConstantLineCommand deleteCommand;
		ConstantLineCollection Constants { get { return (ConstantLineCollection)ChartCollection; } }
		/// <summary>
		/// For example, five constant lines give the localized caption followed by " (5)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_ConstantLineCollection) + " (" + Count + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "ConstantLine"; } }
		/// <summary>
		/// Hides the base indexer with a typed cast. An element that is not a ConstantLineModel
		/// throws InvalidCastException.
		/// </summary>
		public new ConstantLineModel this[int index] {
			get {
				return (ConstantLineModel)base[index];
			}
		}
		protected internal ConstantLineCollectionModel(ConstantLineCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddConstantLineCommand(commandManager, Constants);
			deleteCommand = new DeleteConstantLineCommand(commandManager, Constants);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeConstantLineCollectionElement(this);
		}
		public override string ToString() {
			// Plain English text, not localized, such as "Constant Lines (0)" for an empty
			// collection.
			return "Constant Lines (" + Count.ToString() + ")";
		}
		#region ICanAddChartElementCollection Implementation
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Null or other model types fall through without any action. A match passes its
			// ChartElement to the command.
			ConstantLineModel constant = parameter as ConstantLineModel;
			if (constant != null)
				deleteCommand.Execute(constant.ChartElement);
		}
		#endregion
	}
}
