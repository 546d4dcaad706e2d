/*
 * Models a ScaleBreakCollection for the chart designer tree and routes edits through undoable
 * commands. The add and delete commands are created in InitializeCommandManager from the
 * CommandManager passed in, so AddNewElement and DeleteElement depend on that call having
 * happened. Deletes take a ScaleBreakModel and act on its chart element. The tree text is
 * localized and carries the count, while ToString gives fixed English text.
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

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(ScaleBreakCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ScaleBreakCollection")]
	public class ScaleBreakCollectionModel : ChartElementNamedCollectionModel {
		/// <summary>
		/// Both fields are created together in InitializeCommandManager against ScaleBreaks.
		/// </summary>
		AddScaleBreakCommand addCommand;
		DeleteScaleBreakCommand deleteCommand;
		ScaleBreakCollection ScaleBreaks { get { return (ScaleBreakCollection)ChartCollection; } }
		/// <summary>
		/// With two breaks this reads as the localized caption plus " (2)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_ScaleBreakCollection) + " (" + Count + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "ScaleBreak"; } }
		/// <summary>
		/// Casts each base element to ScaleBreakModel. Any other element type throws on access.
		/// </summary>
		public new ScaleBreakModel this[int index] {
			get {
				return (ScaleBreakModel)base[index];
			}
		}
		protected internal ScaleBreakCollectionModel(ScaleBreakCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddScaleBreakCommand(commandManager, ScaleBreaks);
			deleteCommand = new DeleteScaleBreakCommand(commandManager, ScaleBreaks);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeScaleBreakCollectionElement(this);
		}
		public override string ToString() {
			// Example: "Scale Breaks (4)" when four breaks exist.
			return "Scale Breaks (" + Count.ToString() + ")";
		}

		#region ICanAddChartElementCollection Implementation
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Ignores null and non-ScaleBreakModel arguments. The command gets the wrapped chart
			// element.
			ScaleBreakModel scaleBreak = parameter as ScaleBreakModel;
			if (scaleBreak != null)
				deleteCommand.Execute(scaleBreak.ChartElement);
		}
		#endregion
	}
}
