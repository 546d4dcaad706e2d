/*
 * Designer editors for chart element models. One opens a pane-visibility form for an axis model
 * and sends each toggle through a command. One creates new collection items by building a chart
 * element and wrapping it in its model type. One edits a key collection inside a transaction. Each
 * form takes its look and feel from the chart container's render provider.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	using System;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.ComponentModel;

	using CYMENEX.Utils.UI;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Design;
	using CYMENEX.XtraCharts.Native;
	using CYMENEX.XtraCharts.Designer.Localization;
	using ChartDebug = CYMENEX.Charts.Native.ChartDebug;
	
	public class AxisVisibilityInPanesModelEditor : ChartEditorBase {
		/// <summary>
		/// False here, since pane visibility changes are recorded by SetVisibilityInPanesCommand
		/// rather than by a transaction of this editor.
		/// </summary>
		protected override bool ShouldCreateTransaction {
			get { return false; }
		}
		protected override System.Windows.Forms.Form CreateForm() {
			// Instance must be a ChartElementModel or the cast throws; a model whose element is
			// not an Axis2D yields no form.
			ChartElementModel model = (ChartElementModel)Instance;
			Axis2D axis = model.ChartElement as Axis2D;
			if(axis == null)
				return null;
			CYMENEX.XtraCharts.Native.Chart chart = axis.ChartContainer.Chart;
			AxisVisibilityInPanesModelForm form = new AxisVisibilityInPanesModelForm(axis, chart, model.CommandManager);
			form.LookAndFeel.ParentLookAndFeel = chart.Container.RenderProvider.LookAndFeel;
			return form;
		}
	}
	public class AxisVisibilityInPanesModelForm : AxisVisibilityInPanesForm {
		/// <summary>
		/// Built once per form and reused for every pane toggle; each toggle runs it with a new
		/// parameter.
		/// </summary>
		readonly SetVisibilityInPanesCommand command;
		public AxisVisibilityInPanesModelForm(Axis2D axis, CYMENEX.XtraCharts.Native.Chart chart, CommandManager commandManager)
			: base(axis, chart) {
			command = new SetVisibilityInPanesCommand(commandManager, axis);
		}
		protected override void SetVisibilityInPane(XYDiagramPaneBase pane, bool visible) {
			// Each toggle takes effect at once through the command manager, and then the form is
			// marked modified.
			command.Execute(new SetVisibilityInPanesParameter(pane, visible));
			IsModified = true;
		}
	}
	public class DesignerModelCollectionEditor : CollectionEditor {
		private CommandManager commandManager;
		private ChartCollectionBaseModel collection;
		public DesignerModelCollectionEditor(Type type)
			: base(type) {
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			var model = context.Instance as ChartElementModel;
			if (model == null)
				ChartDebug.Fail("Instance of ChartElementModel class expected.");
			else {
				// Kept in fields because CreateInstance, which the base editor calls while its
				// dialog is open, needs both; if Instance is not a model, they keep their earlier
				// values.
				this.commandManager = model.CommandManager;
				this.collection = context.PropertyDescriptor.GetValue(model) as ChartCollectionBaseModel;
			}
			return base.EditValue(context, provider, value);
		}
		protected override object CreateInstance(Type itemType) {
			ChartElementModel item = null;
			if (!itemType.IsSubclassOf(typeof(ChartElementModel))) {
				ChartDebug.Fail("Subclass of the ChartElementModel expected.");
				return null;
			}
			// The ModelOf attribute names the chart element type that the model wraps; without it
			// no item can be made.
			ModelOfAttribute attribute = ReflectionHelper.GetAttribute<ModelOfAttribute>(itemType, false);
			if(attribute == null) {
				ChartDebug.Fail("ModelOf attribute not found.");
				return null;
			}
			// The element is made with its parameterless constructor outside the try, so a failure
			// here propagates; the model constructor is given the element and the command manager.
			object itemObj = Activator.CreateInstance(attribute.ChartElementType);
			try {
				item = (ChartElementModel)Activator.CreateInstance(itemType, new object[] { itemObj, commandManager });
			}
			catch {
				// On failure a localized message is shown and item stays null.
				MessageBox.Show(ChartDesignerLocalizer.GetString(ChartDesignerStringId.CollectionEditor_ImpossibleToCreateInstanceMessage));
			}
			collection.AddNewElement(item);
			return item;
		}
	}
	public class KeyCollectionModelTypeEditor : ChartEditorBase {
		private CommandManager commandManager;
		protected override Form CreateForm() {
			var keys = Value as KeyCollection;
			var instance = Instance as IKeyColorColorizerModel;
			if (keys == null || instance == null) {
				return null;
			}
			commandManager = instance.CommandManager;
			// Opened before the form is shown and committed in AfterShowDialog whatever the dialog
			// result, so all key edits form one transaction.
			commandManager.BeginTransaction();
			var chart = instance.Parent.ChartElement.ChartContainer.Chart;
			KeyCollectionEditorForm form = new KeyCollectionEditorForm(keys, commandManager);
			form.LookAndFeel.ParentLookAndFeel = chart.Container.RenderProvider.LookAndFeel;
			form.Initialize(chart);
			return form;
		}
		protected override void AfterShowDialog(System.Windows.Forms.Form form, DialogResult dialogResult) {
			base.AfterShowDialog(form, dialogResult);
			commandManager.CommitTransaction();
			// Cleared so the field holds a manager only between CreateForm and AfterShowDialog.
			commandManager = null;
		}
	}
}
