/*
 * Designer model over the series title collection that gives the tree label and icon and a typed
 * SeriesTitleModel indexer. It routes add and delete requests to series title commands made in
 * InitializeCommandManager, which must run first.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(SeriesTitleCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTitleCollection"),
	]
	public class SeriesTitleCollectionModel : DockableTitleCollectionBaseModel {
		AddSeriesTitleCommand addCommand;
		DeleteSeriesTitleCommand deleteCommand;
		SeriesTitleCollection Titles { get { return (SeriesTitleCollection)ChartCollection; } }
		/// <summary>
		/// The label is the localized series-title text plus the count, so one title gives the text
		/// followed by " (1)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_SeriesTitleCollection) + " (" + this.Count.ToString() + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "SeriesTitle"; } }
		public new SeriesTitleModel this[int index] { get { return (SeriesTitleModel)base[index]; } }
		protected internal SeriesTitleCollectionModel(SeriesTitleCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddSeriesTitleCommand(commandManager, Titles);
			deleteCommand = new DeleteSeriesTitleCommand(commandManager, Titles);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeCollectionElement(this);
		}
		public override void AddNewElement(object parameter) {
			// Unlike the chart title model, this forwards the parameter to the add command.
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Only a SeriesTitleModel deletes anything, through its ChartElement; any other input
			// is ignored.
			SeriesTitleModel model = parameter as SeriesTitleModel;
			if(model != null)
				deleteCommand.Execute(model.ChartElement);
		}
		public override string ToString() {
			// Fixed English such as "Titles (1)", the same wording the chart title model uses.
			return "Titles (" + this.Count.ToString() + ")";
		}
	}
}
