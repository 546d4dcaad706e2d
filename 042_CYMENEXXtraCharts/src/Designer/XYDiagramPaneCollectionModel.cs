/*
 * Represents an XYDiagramPaneCollection in the designer under an additional-panes caption. Add and
 * delete go through commands built in InitializeCommandManager, and the delete command also
 * receives the Chart, so that call must come before AddNewElement or DeleteElement. Deletion
 * expects an XYDiagramPaneModel and passes its chart element on. The tree uses a pane-specific
 * collection element, and both the caption and ToString include the count.
 */
using System.Text;
using CYMENEX.XtraCharts.Designer.Language;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Native;
using CYMENEX.Data;
using CYMENEX.Drawing;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using System.Windows.Forms;
using System.ComponentModel;


namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(XYDiagramPaneCollection))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYDiagramPaneCollection")]
	public class XYDiagramPaneCollectionModel : ChartElementNamedCollectionModel
	{
		//Commands
		AddPaneCommand addCommand;
		/// <summary>
		/// Like addCommand, this stays null until InitializeCommandManager runs.
		/// </summary>
		DeletePaneCommand deleteCommand;

		XYDiagramPaneCollection Panes { get { return (XYDiagramPaneCollection)ChartCollection; } }
		/// <summary>
		/// Localized additional-panes caption, so two panes read as the caption followed by " (2)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_AdditionalPaneCollection) + " (" + Count + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "Pane"; } }
		/// <summary>
		/// Hides the base indexer. Elements that are not XYDiagramPaneModel throw
		/// InvalidCastException.
		/// </summary>
		public new XYDiagramPaneModel this[int index] {
			get {
				return (XYDiagramPaneModel)base[index];
			}
		}
		protected internal XYDiagramPaneCollectionModel(XYDiagramPaneCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddPaneCommand(commandManager, Panes);
			// Only the delete command gets Chart in addition to the pane collection.
			deleteCommand = new DeletePaneCommand(commandManager, Panes, Chart);
		}
		/// <summary>
		/// parentCollection is ignored here.
		/// </summary>
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreePaneCollectionElement(this);
		}
		public override string ToString() {
			// Non-localized label, for example "Additional Panes (0)" when empty.
			return "Additional Panes (" + Count.ToString() + ")";
		}

		#region ICanAddChartElementCollection Implementation
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Null and other model types are ignored. A pane model's ChartElement is what gets
			// deleted.
			XYDiagramPaneModel pane = parameter as XYDiagramPaneModel;
			if (pane != null)
				deleteCommand.Execute(pane.ChartElement);
		}
		#endregion
	}
}
