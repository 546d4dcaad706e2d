/*
 * Designer model over the indicator collection, built on the named-collection base. It gives the
 * tree text and icon, and hands the tree a dedicated indicator collection element. Add and delete
 * requests go through indicator commands created in InitializeCommandManager, which must be called
 * before either.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(IndicatorCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.IndicatorCollection"),
	]
	public class IndicatorCollectionModel : ChartElementNamedCollectionModel {
		AddIndicatorCommand addCommand;
		DeleteIndicatorCommand deleteCommand;
		IndicatorCollection Indicators { get { return (IndicatorCollection)ChartCollection; } }
		/// <summary>
		/// The text is the localized name plus the live count, so two indicators give the localized
		/// text followed by " (2)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_IndicatorCollection) + " (" + this.Count.ToString() + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "Indicator"; } }
		public new IndicatorModel this[int index] { get { return (IndicatorModel)base[index]; } }
		protected internal IndicatorCollectionModel(IndicatorCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddIndicatorCommand(commandManager, Indicators);
			deleteCommand = new DeleteIndicatorCommand(commandManager, Indicators);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			// Returns a ChartTreeIndicatorCollectionElement rather than the generic collection
			// element, and does not use the parent argument.
			return new ChartTreeIndicatorCollectionElement(this);
		}
		public override string ToString() {
			return "Indicators (" + this.Count.ToString() + ")";
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// Only an IndicatorModel argument deletes anything, and the command gets its wrapped
			// ChartElement; any other input is ignored.
			IndicatorModel model = parameter as IndicatorModel;
			if(model != null)
				deleteCommand.Execute(model.ChartElement);
		}
	}
}
