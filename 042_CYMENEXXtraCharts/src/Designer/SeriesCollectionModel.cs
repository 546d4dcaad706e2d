/*
 * Designer model over the chart's series collection. It decides whether bound data forces the
 * collection to be rebuilt on update, and it creates an add command over the chart. It keeps the
 * delete command matched to the series count by rebuilding it at initialization and after every
 * insert and remove. Add requests take a ViewType, which IsCompatibleViewType can check first.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Native;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(SeriesCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesCollection"),
	]
	public class SeriesCollectionModel : ChartCollectionBaseModel {
		AddSeriesCommand addSeriesCommand;
		DeleteSeriesCommand deleteSeriesCommand;
		/// <summary>
		/// Exposes whichever delete command is current, so a reference taken earlier can be stale
		/// after the count changes.
		/// </summary>
		internal DeleteSeriesCommand DeleteSeriesCommand { get { return deleteSeriesCommand; } }
		internal override bool ShouldRecreateCollectionOnUpdate {
			get {
				// With a chart, && binds before ||. The collection is recreated if a data source
				// is set and SeriesDataMember is non-empty, or if the series template's adapter is
				// bound for SeriesTemplateMember. Without a chart, the base answer is used.
				return (Chart != null) ?
					Chart.DataContainer.ActualDataSource != null && !string.IsNullOrEmpty(Chart.DataContainer.SeriesDataMember) ||
					DataAdapterHelper.CheckBinding(Chart.DataContainer.SeriesTemplate.DataAdapter, new [] { ChartDataMemberType.SeriesTemplateMember }) : 
				base.ShouldRecreateCollectionOnUpdate;
			}
		}	 
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_SeriesCollection) + " (" + this.Count.ToString() + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "Series"; } }
		protected internal SeriesCollection SeriesCollection { get { return (SeriesCollection)ChartCollection; } }
		public new SeriesModel this[int index] { get { return (SeriesModel)base[index]; } }
		protected internal SeriesCollectionModel(SeriesCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
		void UpdateDeleteCommand(SeriesCollection collection) {
			// Exactly one series selects DeleteOnlySeriesCommand, while zero or several select
			// DeleteSeriesCommand; removing one of two series leaves a count of 1 and switches the
			// command.
			deleteSeriesCommand = ((ChartCollectionBase)collection).Count == 1 ? 
				new DeleteOnlySeriesCommand(this.CommandManager, collection) : 
				new DeleteSeriesCommand(this.CommandManager, collection);
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addSeriesCommand = new AddSeriesCommand(this.CommandManager, Chart);
			UpdateDeleteCommand(SeriesCollection);
		}
		protected override void InsertComplete(int index, ChartElementModel chartElement) {
			base.InsertComplete(index, chartElement);
			UpdateDeleteCommand(SeriesCollection);
		}
		protected override void RemoveComplete(int index, ChartElementModel chartElement) {
			base.RemoveComplete(index, chartElement);
			UpdateDeleteCommand(SeriesCollection);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeSeriesCollectionElement(this);
		}
		public bool IsCompatibleViewType(ViewType viewType) {
			return addSeriesCommand.CanExecute(viewType);
		}
		public override void AddNewElement(object parameter) {
			// Null does nothing; any other value must be a ViewType, or the cast throws.
			if(parameter != null)
				addSeriesCommand.Execute((ViewType)parameter);
		}
		public override void DeleteElement(object parameter) {
			SeriesModel model = parameter as SeriesModel;
			if(model != null)
				deleteSeriesCommand.Execute(model.Series);
		}
		public override string ToString() {
			return "Series Collection (" + this.Count.ToString() + ")";
		}
	}
}
