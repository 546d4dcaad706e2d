/*
 * Designer model over the additional legend collection that gives its tree label, icon key and
 * typed LegendModel indexer. It forwards add and delete requests to legend commands that
 * InitializeCommandManager creates, and those calls fail until it has run.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Native;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(LegendCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.LegendCollection"),
	]
	public class LegendCollectionModel : ChartCollectionBaseModel {
		AddLegendCommand addLegendCommand;
		DeleteLegendCommand deleteLegendCommand;
		LegendCollection Legends { get { return (LegendCollection)ChartCollection; } }
		/// <summary>
		/// Uses the additional-legend localized string with the count, so one legend appends "
		/// (1)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_AdditionalLegendCollection) + " (" + this.Count.ToString() + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "Legend"; } }
		public new LegendModel this[int index] { get { return (LegendModel)base[index]; } }
		protected internal LegendCollectionModel(LegendCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addLegendCommand = new AddLegendCommand(CommandManager, Legends);
			deleteLegendCommand = new DeleteLegendCommand(CommandManager, Legends);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeCollectionElement(this);
		}
		public override void AddNewElement(object parameter) {
			// Any parameter is discarded, and the add command is given null.
			addLegendCommand.Execute(null);
		}
		public override void DeleteElement(object parameter) {
			// Input that is not a LegendModel, null included, does nothing; a match deletes its
			// ChartElement.
			LegendModel model = parameter as LegendModel;
			if(model != null)
				deleteLegendCommand.Execute(model.ChartElement);
		}
		public override string ToString() {
			// Fixed English text such as "Additional Legends (4)", independent of localization.
			return "Additional Legends (" + this.Count.ToString() + ")";
		}
	}
}
