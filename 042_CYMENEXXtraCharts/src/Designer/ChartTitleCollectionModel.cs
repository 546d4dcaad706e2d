/*
 * Designer model over the chart title collection that supplies its tree label, icon key and typed
 * indexer, and routes add and delete requests to title commands. InitializeCommandManager must run
 * before AddNewElement or DeleteElement, because both command fields stay null until then.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(ChartTitleCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartTitleCollection"),
	]
	public class ChartTitleCollectionModel : DockableTitleCollectionBaseModel {
		AddChartTitleCommand addChartTitleCommand;
		DeleteChartTitleCommand deleteChartTitleCommand;
		ChartTitleCollection Titles { get { return (ChartTitleCollection)ChartCollection; } }
		/// <summary>
		/// The label is the localized collection name plus the live count, so three titles give the
		/// localized text followed by " (3)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_ChartTitleCollection) + " (" + this.Count.ToString() + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "Title"; } }
		public new ChartTitleModel this[int index] { get { return (ChartTitleModel)base[index]; } }
		protected internal ChartTitleCollectionModel(ChartTitleCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
		/// <summary>
		/// Both commands are built over the CommandManager property, which is read after the base
		/// call, and both target the underlying title collection.
		/// </summary>
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addChartTitleCommand = new AddChartTitleCommand(CommandManager, Titles);
			deleteChartTitleCommand = new DeleteChartTitleCommand(CommandManager, Titles);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeCollectionElement(this);
		}
		public override void AddNewElement(object parameter) {
			// The parameter is ignored, and the command always receives null.
			addChartTitleCommand.Execute(null);
		}
		public override void DeleteElement(object parameter) {
			// Anything that is not a ChartTitleModel, null included, is silently ignored;
			// otherwise the model's wrapped chart element is deleted.
			ChartTitleModel model = parameter as ChartTitleModel;
			if(model != null)
				deleteChartTitleCommand.Execute(model.ChartElement);
		}
		public override string ToString() {
			// Unlike ChartTreeText, this text is fixed English, such as "Titles (2)".
			return "Titles (" + this.Count.ToString() + ")";
		}
	}
}
