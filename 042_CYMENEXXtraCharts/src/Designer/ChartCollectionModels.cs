/*
 * Designer-side models for seven chart collections. Each model casts the collection it wraps to
 * its own collection type and hides the base indexer so that items come back as their own model
 * type. Adding and deleting go through command objects, and for two of the models clearing does
 * too. These commands are bound to the command manager and the typed collection only inside
 * InitializeCommandManager. Until that method has run, the command fields are null, so it must be
 * called before AddNewElement, DeleteElement or ClearElements. Attributes tie each model to its
 * collection type and give it a localized display name.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer {
	using CYMENEX.Utils;
	using CYMENEX.Data.DataBinding;
	using CYMENEX.XtraCharts.Localization;
	[
	ModelOf(typeof(SeriesPointRelationCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesPointRelationCollection")
	]
	public class SeriesPointRelationCollectionModel : ChartCollectionBaseModel {
		/// <summary>
		/// Typed view of the collection the base model wraps. The cast throws InvalidCastException
		/// if the base holds any other collection type.
		/// </summary>
		SeriesPointRelationCollection Relations { get { return (SeriesPointRelationCollection)ChartCollection; } }
		/// <summary>
		/// Hides the base indexer so callers get a RelationModel. The item at that index must be
		/// one, or the cast throws.
		/// </summary>
		public new RelationModel this[int index] { get { return (RelationModel)base[index]; } }
		protected internal SeriesPointRelationCollectionModel(SeriesPointRelationCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
		/// <summary>
		/// Null until InitializeCommandManager runs. Both commands share one command manager and
		/// the same typed collection.
		/// </summary>
		AddRelationCommand addCommand;
		DeleteRelationCommand deleteCommand;
		/// <summary>
		/// Calls the base first, then builds the commands over the typed collection.
		/// </summary>
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddRelationCommand(commandManager, Relations);
			deleteCommand = new DeleteRelationCommand(commandManager, Relations);
		}
		/// <summary>
		/// Passes the parameter unchanged to the add command. What it accepts depends on that
		/// command.
		/// </summary>
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		/// <summary>
		/// Passes the parameter as is, so the caller must supply whatever the delete command
		/// expects.
		/// </summary>
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
	}
	/// <summary>
	/// Same pattern for custom legend items, but it derives from the named-collection base model
	/// rather than ChartCollectionBaseModel.
	/// </summary>
	[
	ModelOf(typeof(CustomLegendItemCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CustomLegendItemCollection")
	]
	public class CustomLegendItemCollectionModel : ChartElementNamedCollectionModel {
		CustomLegendItemCollection Items { get { return (CustomLegendItemCollection)ChartCollection; } }
		public new CustomLegendItemModel this[int index] { get { return (CustomLegendItemModel)base[index]; } }
		protected internal CustomLegendItemCollectionModel(CustomLegendItemCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		AddCustomLegendItemCommand addCommand;
		DeleteCustomLegendItemCommand deleteCommand;
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddCustomLegendItemCommand(commandManager, Items);
			deleteCommand = new DeleteCustomLegendItemCommand(commandManager, Items);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
	}
	/// <summary>
	/// Adds a third command, for clearing, to the usual add/delete pair.
	/// </summary>
	[
	ModelOf(typeof(WorkTimeRuleCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WorkTimeRuleCollection")
	]
	public class WorkTimeRuleCollectionModel : ChartCollectionBaseModel {
		WorkTimeRuleCollection WorkTimeRules { get { return (WorkTimeRuleCollection)ChartCollection; } }
		public new WorkTimeRuleModel this[int index] { get { return (WorkTimeRuleModel)base[index]; } }
		protected internal WorkTimeRuleCollectionModel(WorkTimeRuleCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		AddWorkTimeRuleCommand addCommand;
		DeleteWorkTimeRuleCommand deleteCommand;
		/// <summary>
		/// Null until InitializeCommandManager. ClearElements depends on it as much as add and
		/// delete do.
		/// </summary>
		ClearWorkTimeRulesCommand clearCommand;
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddWorkTimeRuleCommand(commandManager, WorkTimeRules);
			deleteCommand = new DeleteWorkTimeRuleCommand(commandManager, WorkTimeRules);
			clearCommand = new ClearWorkTimeRulesCommand(commandManager, WorkTimeRules);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
		/// <summary>
		/// Runs the base clear before the clear command. The command gets null because it was
		/// already bound to the collection when it was created.
		/// </summary>
		public override void ClearElements() {
			base.ClearElements();
			clearCommand.Execute(null);
		}
	}
	[
	ModelOf(typeof(TimeIntervalCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeIntervalCollection")
	]
	public class TimeIntervalCollectionModel : ChartCollectionBaseModel {
		TimeIntervalCollection TimeIntervals { get { return (TimeIntervalCollection)ChartCollection; } }
		public new TimeIntervalModel this[int index] { get { return (TimeIntervalModel)base[index]; } }
		protected internal TimeIntervalCollectionModel(TimeIntervalCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		AddTimeIntervalCommand addCommand;
		DeleteTimeIntervalCommand deleteCommand;
		ClearTimeIntervalsCommand clearCommand;
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddTimeIntervalCommand(commandManager, TimeIntervals);
			deleteCommand = new DeleteTimeIntervalCommand(commandManager, TimeIntervals);
			clearCommand = new ClearTimeIntervalsCommand(commandManager, TimeIntervals);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
		/// <summary>
		/// Same order as in the work-time rule model: base clear first, then the clear command with
		/// null.
		/// </summary>
		public override void ClearElements() {
			base.ClearElements();
			clearCommand.Execute(null);
		}
	}
	[
	ModelOf(typeof(LayoutDefinitionCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.LayoutDefinitionCollection")
	]
	public class LayoutDefinitionCollectionModel : ChartCollectionBaseModel {
		public new LayoutDefinitionModel this[int index] { get { return (LayoutDefinitionModel)base[index]; } }
		LayoutDefinitionCollection Items { get { return (LayoutDefinitionCollection)ChartCollection; } }
		protected internal LayoutDefinitionCollectionModel(LayoutDefinitionCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		/// <summary>
		/// Assigned in InitializeCommandManager, which must run before AddNewElement or
		/// DeleteElement.
		/// </summary>
		AddLayoutDefinitionCommand addCommand;
		DeleteLayoutDefinitionCommand deleteCommand;
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddLayoutDefinitionCommand(commandManager, Items);
			deleteCommand = new DeleteLayoutDefinitionCommand(commandManager, Items);
		}
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			deleteCommand.Execute(parameter);
		}
	}
	[
	ModelOf(typeof(SubtotalCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SubtotalCollection")
	]
	public class SubtotalCollectionModel : ChartCollectionBaseModel {
		SubtotalCollection Subtotals { get { return (SubtotalCollection)ChartCollection; } }
		public new SubtotalModel this[int index] { get { return (SubtotalModel)base[index]; } }
		protected internal SubtotalCollectionModel(SubtotalCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) {
		}
		AddSubtotalCommand addCommand;
		DeleteSubtotalCommand deleteCommand;
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddSubtotalCommand(commandManager, Subtotals);
			deleteCommand = new DeleteSubtotalCommand(commandManager, Subtotals);
		}
		/// <summary>
		/// The label carries the item count. For example, three subtotals give "Subtotals (3)".
		/// </summary>
		public override string ToString() {
			return "Subtotals (" + Count.ToString() + ")";
		}
		#region ICollectionModel Members
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		/// <summary>
		/// Unlike the other models, the delete command receives the wrapped chart element, not the
		/// model. A parameter that is not a SubtotalModel, null included, does nothing.
		/// </summary>
		public override void DeleteElement(object parameter) {
			SubtotalModel model = parameter as SubtotalModel;
			if(model != null) {
				deleteCommand.Execute(model.ChartElement);
			}
		}
		#endregion
	}
	[
	ModelOf(typeof(ChartCalculatedFieldCollection)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartCalculatedFieldCollection")
	]
	public class ChartCalculatedFieldCollectionModel : ChartCollectionBaseModel {
		/// <summary>
		/// Internal rather than private, so other types in the assembly can reach the typed
		/// collection.
		/// </summary>
		internal ChartCalculatedFieldCollection CalculatedFields { get { return (ChartCalculatedFieldCollection)ChartCollection; } }
		public new ChartCalculatedFieldModel this[int index] { get { return (ChartCalculatedFieldModel)base[index]; } }
		protected internal ChartCalculatedFieldCollectionModel(ChartCalculatedFieldCollection collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		AddCalculatedFieldCommand addCalculatedFieldCommand;
		DeleteCalculatedFieldCommand deleteCalculatedFieldCommand;
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			// The command manager comes from the inherited CommandManager property, read after the
			// base call, not from the method argument.
			addCalculatedFieldCommand = new AddCalculatedFieldCommand(CommandManager, CalculatedFields);
			deleteCalculatedFieldCommand = new DeleteCalculatedFieldCommand(CommandManager, CalculatedFields);
		}
		#region ICollectionModel Members
		/// <summary>
		/// The parameter is dropped: the add command always receives null.
		/// </summary>
		public override void AddNewElement(object parameter) {
			addCalculatedFieldCommand.Execute(null);
		}
		public override void DeleteElement(object parameter) {
			deleteCalculatedFieldCommand.Execute(parameter);
		}
		#endregion
		/// <summary>
		/// For example, two fields give "Calculated Fields (2)".
		/// </summary>
		public override string ToString() {
			return "Calculated Fields (" + Count.ToString() + ")";
		}
	}
}
