/*
 * Design-time property editors for chart elements in a Windows Forms designer. ChartEditorBase
 * shows a modal form through the editor service and wraps the edit in a designer transaction,
 * which is committed only when the dialog returns OK. Subclasses supply the form through
 * CreateForm and can hook Changing, Changed, AfterShowDialog and RestoreSelection.
 * ChartCollectionEditorBase narrows this to collection forms bound to the owning chart.
 * ColorizerPaletteTypeEditorBase paints a strip of palette colors and offers a drop-down palette
 * picker; its subclasses differ only in where they find the palette repository.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Native;
using System.Windows.Forms;
using CYMENEX.XtraLayout;
using System.ComponentModel.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.LookAndFeel;
using System.Windows.Forms.Design;
namespace CYMENEX.XtraCharts.Design {
	/// <summary>
	/// Base for modal chart editors. EditValue stores the edited value and the context instance
	/// before calling CreateForm, so overrides can read Value and Instance there.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class ChartEditorBase : UITypeEditor {
		/// <summary>
		/// Whatever this holds when EditValue finishes becomes the edit result, so a subclass that
		/// assigns Value replaces the property value.
		/// </summary>
		object value;
		object instance;
		protected object Value { get { return value; } set { this.value = value; } }
		protected object Instance { get { return instance; } }
		/// <summary>
		/// When false, no transaction is created, so Changing and Changed are never called for this
		/// editor.
		/// </summary>
		protected virtual bool ShouldCreateTransaction { get { return true; } }
		/// <summary>
		/// Passed to IDesignerHost.CreateTransaction; the base supplies an empty name.
		/// </summary>
		protected virtual string TransactionName { get { return String.Empty; } }
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}
		/// <summary>
		/// Requires a non-null context, because Instance is read before anything else. With no
		/// provider or no editor service, no form is built and the value comes back unchanged.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			this.value = value;
			this.instance = context.Instance;
			if(provider != null) {
				IWindowsFormsEditorService svc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if(svc != null) {
					Form form = null;
					try {
						// This editor type gets the provider before its form is built.
						if(this is SummaryFunctionEditor)
							((SummaryFunctionEditor)this).Initialize(provider);
						form = CreateForm(provider);
						if(form != null) {
							DesignerTransaction transaction = null;
							DialogResult result = DialogResult.OK;
							// A transaction is opened only if the host is not already inside one.
							// Inside an outer transaction, Changing and Changed are not raised
							// here.
							if(ShouldCreateTransaction) {
								IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
								if(host != null && !host.InTransaction) {
									transaction = host.CreateTransaction(this.TransactionName);
									// Changing fires only when a transaction was opened, so it
									// always pairs with the Changed call before Commit.
									if(transaction != null)
										Changing();
								}
							}
							// An exception from the dialog or from AfterShowDialog is turned into
							// Abort, which makes the finally block cancel the transaction.
							try {
								result = svc.ShowDialog(form);
								AfterShowDialog(form, result);
							}
							catch {
								result = DialogResult.Abort;
							}
							finally {
								// Any result other than OK cancels the transaction. Clearing the
								// reference skips the Changed and Commit step below.
								if(transaction != null && result != DialogResult.OK) {
									transaction.Cancel();
									transaction = null;
								}
							}
							// Changed is raised before Commit, so its notifications fall inside
							// the transaction.
							if(transaction != null) {
								Changed();
								transaction.Commit();
							}
						}
					}
					finally {
						// Runs even if CreateForm or the dialog throws, so the form is always
						// disposed and the selection restored.
						if(form != null)
							form.Dispose();
						RestoreSelection();
					}
				}
			}
			return this.value;
		}
		/// <summary>
		/// Defaults to the parameterless overload, which throws. A subclass must therefore override
		/// one of the two. Returning null skips the dialog and the transaction.
		/// </summary>
		protected virtual Form CreateForm(IServiceProvider provider) {
			return CreateForm();
		}
		protected virtual Form CreateForm() {
			throw new InvalidOperationException();
		}
		protected virtual void Changing() {
		}
		protected virtual void Changed() {
		}
		protected virtual void AfterShowDialog(Form form, DialogResult dialogResult) {
		}
		protected virtual void RestoreSelection() {
		}
		/// <summary>
		/// Unwraps a FakeComponent to its wrapped Object; any other value is returned as it is.
		/// </summary>
		protected virtual object GetChartElementInstance(object designerInstance) {
			object instance = designerInstance;
			if(instance is FakeComponent)
				instance = ((FakeComponent)instance).Object;
			return instance;
		}
	}
	/// <summary>
	/// Collection editor whose new items are typed into an object editor dialog. The item types
	/// offered are string, int, double, DateTime and TimeSpan.
	/// </summary>
	[ToolboxItem(false)]
	public class KeyCollectionEditor : CYMENEX.Utils.UI.CollectionEditor {
		/// <summary>
		/// Captured in CreateCollectionForm so that CreateInstance can reach the editor service
		/// later.
		/// </summary>
		IServiceProvider provider;
		readonly Type[] types;
		IWindowsFormsEditorService edSvc;
		public KeyCollectionEditor(Type type)
			: base(type) {
			types = new Type[] { typeof(String), typeof(int), typeof(double), typeof(DateTime), typeof(TimeSpan) };
		}
		protected override Type[] CreateNewItemTypes() {
			return types;
		}
		protected override Type CreateCollectionItemType() {
			return typeof(string);
		}
		/// <summary>
		/// Ignores itemType and asks for a value in an ObjectEditor dialog. Returns the entered
		/// value on OK. Returns null on any other result, when the provider or service is missing,
		/// or when the dialog throws.
		/// </summary>
		protected override object CreateInstance(System.Type itemType) {
			object newItem = null;
			if(provider != null) {
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
				if(edSvc != null) {
					try {
						CYMENEX.Utils.Editors.ObjectEditor ed = new CYMENEX.Utils.Editors.ObjectEditor("");
						if(edSvc.ShowDialog(ed) == DialogResult.OK)
							newItem = ed.EditValue;
					}
					catch {
					}
				}
			}
			return newItem;
		}
		/// <summary>
		/// Reports no objects when the list is null, empty, or starts with a null item.
		/// </summary>
		protected override System.Collections.IList GetObjectsFromInstance(object instance) {
			System.Collections.IList list = base.GetObjectsFromInstance(instance);
			if(list == null || list.Count == 0 || list[0] == null)
				return null;
			return list;
		}
		protected override CYMENEX.Utils.UI.CollectionEditorFormBase CreateCollectionForm(System.IServiceProvider serviceProvider) {
			provider = serviceProvider;
			CYMENEX.Utils.UI.CollectionEditorFormBase result = base.CreateCollectionForm(serviceProvider);
			result.Text = ChartDesignerLocalizer.GetString(ChartDesignerStringId.KeyCollectionEditorForm_Caption);
			return result;
		}
	}
	/// <summary>
	/// Palette editor that paints up to ColorCount swatches as the value preview and picks palettes
	/// from a drop-down. Subclasses decide where the palette repository comes from.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class ColorizerPaletteTypeEditorBase : UITypeEditor {
		const int ColorCount = 6;
		protected abstract PaletteRepository GetPaletteRepository(ITypeDescriptorContext context);
		protected virtual IPaletteProvider GetColorizer(ITypeDescriptorContext context) {
			return context.Instance as IPaletteProvider;
		}
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
			return true;
		}
		/// <summary>
		/// Splits the bounds evenly among the first count colors. Each swatch takes the rounded
		/// share of the width still left, so the last one ends exactly at r.Right. Example with
		/// width 100 and six colors: widths 17, 17, 16, 17, 16, 17. Math.Round rounds 16.5 to even,
		/// giving 16. With no repository, or a null or empty name, the base painting is used
		/// instead.
		/// </summary>
		public override void PaintValue(PaintValueEventArgs e) {
			PaletteRepository paletteRepository = GetPaletteRepository(e.Context);
			if(paletteRepository != null) {
				string paletteName = e.Value as string;
				if(!String.IsNullOrEmpty(paletteName)) {
					Graphics g = e.Graphics;
					Rectangle r = e.Bounds;
					Palette palette = paletteRepository[paletteName];
					// A palette with fewer than six colors shows all of them; an empty palette
					// draws nothing.
					int count = (palette.Count < ColorCount) ? palette.Count : ColorCount;
					int x = r.X;
					for(int i = 0; i < count; i++) {
						int colorWidth = (int)Math.Round((r.Right - x) / (double)(count - i));
						using(Brush brush = new SolidBrush(palette[i].Color)) {
							g.FillRectangle(brush, new Rectangle(x, r.Y, colorWidth, r.Height));
						}
						x += colorWidth;
					}
					return;
				}
			}
			base.PaintValue(e);
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.DropDown;
		}
		/// <summary>
		/// Returns val unchanged when the provider, repository, editor service or colorizer is
		/// missing. Otherwise it opens the drop-down with the colorizer's current palette selected.
		/// It returns the selected palette's name, or val if nothing is selected.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object val) {
			if(provider == null)
				return val;
			PaletteRepository paletteRepository = GetPaletteRepository(context);
			IWindowsFormsEditorService svc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if(paletteRepository == null || svc == null)
				return val;
			using(PaletteEditControl control = new PaletteEditControl(svc)) {
				control.PaletteRepository = paletteRepository;
				IPaletteProvider colorizer = GetColorizer(context);
				if(colorizer == null) {
					return val;
				}
				control.SelectedPalette = colorizer.GetPalette();
				svc.DropDownControl(control);
				Palette palette = control.SelectedPalette;
				return palette != null ? palette.Name : val;
			}
		}
	}
	/// <summary>
	/// Finds the palette repository of the chart that owns the colorizer.
	/// </summary>
	[ToolboxItem(false)]
	public class ColorizerPaletteTypeEditor : ColorizerPaletteTypeEditorBase {
		/// <summary>
		/// Walks up the Owner chain until it reaches a Chart. Returns null if the chain ends first
		/// or the element is not an IOwnedElement.
		/// </summary>
		PaletteRepository GetChartPaletteRepository(IOwnedElement element) {
			if(element == null)
				return null;
			Chart chart = element as Chart;
			if(chart != null)
				return chart.PaletteRepository;
			return GetChartPaletteRepository(element.Owner);
		}
		protected override PaletteRepository GetPaletteRepository(ITypeDescriptorContext context) {
			if(context == null)
				return null;
			IPaletteProvider colorizer = GetColorizer(context);
			if(colorizer == null)
				return null;
			return GetChartPaletteRepository(colorizer as IOwnedElement);
		}
		/// <summary>
		/// Accepts the instance itself as a palette provider, or a designer colorizer model that
		/// exposes one.
		/// </summary>
		protected override IPaletteProvider GetColorizer(ITypeDescriptorContext context) {
			IPaletteProvider colorizer = context.Instance as IPaletteProvider;
			if(colorizer != null) {
				return colorizer;
			}
			Designer.IPaletteColorizerModel model = context.Instance as Designer.IPaletteColorizerModel;
			if(model != null) {
				return model.Colorizer;
			}
			return null;
		}
	}
	/// <summary>
	/// Takes the repository from a Sankey provider instance. Any other instance yields null, so
	/// painting falls back to the base and editing returns the value unchanged.
	/// </summary>
	[ToolboxItem(false)]
	public class SankeyColorizerPaletteTypeEditor : ColorizerPaletteTypeEditorBase {
		protected override PaletteRepository GetPaletteRepository(ITypeDescriptorContext context) {
			return (context.Instance as Sankey.Native.ISankeyPaletteRepositoryProvider)?.PaletteRepository;
		}
	}
	/// <summary>
	/// Same pattern as the Sankey editor, but using the heatmap repository holder.
	/// </summary>
	[ToolboxItem(false)]
	public class HeatmapColorProviderPaletteTypeEditor : ColorizerPaletteTypeEditorBase {
		protected override PaletteRepository GetPaletteRepository(ITypeDescriptorContext context) {
			return (context.Instance as Heatmap.Native.IHeatmapPaletteRepositoryHolder)?.PaletteRepository;
		}
	}
	/// <summary>
	/// Chart collection editor that shows the indicators form, with a localized transaction name.
	/// </summary>
	[ToolboxItem(false)]
	public class IndicatorsEditor : ChartCollectionEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_Indicators); }
		}
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new IndicatorsCollectionForm((IndicatorCollection)collection);
		}
	}
	[ToolboxItem(false)]
	public class AxisVisibilityInPanesEditor : ChartEditorBase {
		Axis2D axis;
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_AxisVisibilityInPanes); }
		}
		/// <summary>
		/// Resolves the axis from the instance directly or from a FakeComponent wrapper. If neither
		/// yields an Axis2D, it returns null and EditValue shows no dialog. The form inherits the
		/// chart's look and feel.
		/// </summary>
		protected override Form CreateForm() {
			object instance = this.Instance;
			axis = instance as Axis2D;
			if(axis == null) {
				FakeComponent fakeComponent = instance as FakeComponent;
				if(fakeComponent == null)
					return null;
				axis = fakeComponent.Object as Axis2D;
				if(axis == null)
					return null;
			}
			Chart chart = ((IOwnedElement)axis).ChartContainer.Chart;
			AxisVisibilityInPanesForm result = new AxisVisibilityInPanesForm(axis, chart);
			result.LookAndFeel.ParentLookAndFeel = (UserLookAndFeel)chart.Container.RenderProvider.LookAndFeel;
			return result;
		}
	}
	/// <summary>
	/// Edits a pie view's point filter collection. The owning view receives the change
	/// notifications around the transaction.
	/// </summary>
	[ToolboxItem(false)]
	public class SeriesPointFilterCollectionEditor : ChartEditorBase {
		PieSeriesViewBase view;
		protected override string TransactionName { get { return ChartLocalizer.GetString(ChartStringId.EditCollection); } }
		/// <summary>
		/// The form edits the collection held in Value. The view is stored only for Changing and
		/// Changed. Returning null when no view is found means those hooks never run with a null
		/// view.
		/// </summary>
		protected override Form CreateForm() {
			SeriesPointFilterCollection value = (SeriesPointFilterCollection)base.Value;
			object instance = base.Instance;
			view = instance as PieSeriesViewBase;
			if(view == null) {
				FakeComponent fakeComponent = instance as FakeComponent;
				if(fakeComponent != null)
					view = fakeComponent.Object as PieSeriesViewBase;
				if(view == null)
					return null;
			}
			SeriesPointFilterCollectionForm result = new SeriesPointFilterCollectionForm(value);
			result.LookAndFeel.ParentLookAndFeel = (UserLookAndFeel)((IOwnedElement)value).ChartContainer.RenderProvider.LookAndFeel;
			return result;
		}
		protected override void Changing() {
			((IChartElementWizardAccess)view).RaiseControlChanging();
		}
		protected override void Changed() {
			((IChartElementWizardAccess)view).RaiseControlChanged();
		}
	}
	/// <summary>
	/// Picks a series point from all of the chart's series. No transaction is created, and the
	/// result is applied through Value.
	/// </summary>
	[ToolboxItem(false)]
	public class AnchorPointSeriesPointEditor : ChartEditorBase {
		SeriesPoint point;
		protected override bool ShouldCreateTransaction { get { return false; } }
		/// <summary>
		/// Accepts either a SeriesPoint or an item that wraps one. The point also leads to the
		/// chart, whose series fill the list.
		/// </summary>
		protected override Form CreateForm() {
			point = this.Value as SeriesPoint;
			if(point == null) {
				AnchorPointSeriesPointItem item = this.Value as AnchorPointSeriesPointItem;
				if(item == null)
					return null;
				point = item.Point;
				if(point == null)
					return null;
			}
			Chart chart = ((IOwnedElement)point).ChartContainer.Chart;
			if(chart == null)
				return null;
			SeriesPointListForm result = new SeriesPointListForm(chart.Series);
			result.LookAndFeel.ParentLookAndFeel = (UserLookAndFeel)chart.Container.RenderProvider.LookAndFeel;
			result.EditValue = point;
			return result;
		}
		/// <summary>
		/// Only on OK, and only with a non-null pick, does the chosen point replace Value, which
		/// EditValue then returns.
		/// </summary>
		protected override void AfterShowDialog(Form form, DialogResult dialogResult) {
			if(dialogResult == DialogResult.OK) {
				SeriesPoint result = ((SeriesPointListForm)form).EditValue;
				if(result != null)
					this.Value = result;
			}
		}
	}
	/// <summary>
	/// Drop-down editor for Weekday values. Non-Weekday values, or a missing service, are returned
	/// unchanged. Otherwise the control's Workdays are returned however the drop-down closes.
	/// </summary>
	[ToolboxItem(false)]
	internal class WorkdaysEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.DropDown;
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object val) {
			if(provider == null || !(val is Weekday))
				return val;
			IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if(edSvc == null)
				return val;
			using(WorkdaysControl control = new WorkdaysControl((Weekday)val)) {
				edSvc.DropDownControl(control);
				return control.Workdays;
			}
		}
	}
	/// <summary>
	/// Edits either the user holidays or the weekend days collection of a WorkdaysOptions instance.
	/// </summary>
	[ToolboxItem(false)]
	public class HolidayCollectionEditor : ChartEditorBase {
		/// <summary>
		/// Set in CreateForm, which EditValue calls before opening the transaction, so the name is
		/// ready in time.
		/// </summary>
		string transactionName;
		protected override string TransactionName { get { return transactionName; } }
		protected override Form CreateForm() {
			WorkdaysOptions options = this.Instance as WorkdaysOptions;
			KnownDateCollection collection = this.Value as KnownDateCollection;
			if(options == null || collection == null)
				return null;
			// Compares by reference: the options' own Holidays collection gets the holidays name
			// and form mode, and any other collection gets the weekend days name.
			bool isUserHolidayCollection = options.Holidays == collection;
			this.transactionName = ChartLocalizer.GetString(isUserHolidayCollection ? ChartStringId.Transaction_Holidays : ChartStringId.Transaction_WeekendDays);
			return new HolidaysCollectionForm(collection, ((IOwnedElement)options).ChartContainer, isUserHolidayCollection);
		}
	}
	/// <summary>
	/// Edits a series' data filters. The owning series receives the change notifications.
	/// </summary>
	[ToolboxItem(false)]
	public class DataFilterCollectionEditor : ChartEditorBase {
		SeriesBase series;
		protected override string TransactionName { get { return ChartLocalizer.GetString(ChartStringId.Transaction_DataFilters); } }
		/// <summary>
		/// Overrides the provider overload so the form can get the data filter service from the
		/// designer. The service is null when there is no provider.
		/// </summary>
		protected override Form CreateForm(IServiceProvider provider) {
			DataFilterCollection collection = (DataFilterCollection)Value;
			object instance = base.Instance;
			series = instance as SeriesBase;
			if(series == null) {
				FakeComponent fakeComponent = instance as FakeComponent;
				if(fakeComponent != null)
					series = fakeComponent.Object as SeriesBase;
				if(series == null)
					return null;
			}
			Designer.Native.IChartDataFilterService service = provider != null ? (Designer.Native.IChartDataFilterService)provider.GetService(typeof(Designer.Native.IChartDataFilterService)) : null;
			DataFilterCollectionForm result = new DataFilterCollectionForm(collection, service);
			result.LookAndFeel.ParentLookAndFeel = (UserLookAndFeel)((IOwnedElement)collection).ChartContainer.RenderProvider.LookAndFeel;
			return result;
		}
		protected override void Changing() {
			((IChartElementWizardAccess)series).RaiseControlChanging();
		}
		protected override void Changed() {
			((IChartElementWizardAccess)series).RaiseControlChanged();
		}
	}
	/// <summary>
	/// Edits a pie view's exploded points. Only Changed is forwarded to the view; Changing keeps
	/// the base no-op.
	/// </summary>
	[ToolboxItem(false)]
	public class ExplodedPointsEditor : ChartEditorBase {
		PieSeriesViewBase view;
		protected override string TransactionName { get { return ChartLocalizer.GetString(ChartStringId.EditExplodedPointsCollection); } }
		/// <summary>
		/// The chart is read from Value first, so Value must be an ExplodedSeriesPointCollection
		/// even when the view lookup then fails.
		/// </summary>
		protected override Form CreateForm() {
			Chart chart = ((IOwnedElement)(ExplodedSeriesPointCollection)this.Value).ChartContainer.Chart;
			object instance = base.Instance;
			view = instance as PieSeriesViewBase;
			if(view == null) {
				FakeComponent fakeComponent = instance as FakeComponent;
				if(fakeComponent != null)
					view = fakeComponent.Object as PieSeriesViewBase;
				if(view == null)
					return null;
			}
			// The series is the view's owner cast to Series; an owner of another type passes null.
			ExplodedPointsListForm result = new ExplodedPointsListForm((view as IOwnedElement).Owner as Series, view.ExplodedPoints);
			result.LookAndFeel.ParentLookAndFeel = (UserLookAndFeel)chart.Container.RenderProvider.LookAndFeel;
			return result;
		}
		protected override void Changed() {
			((IChartElementWizardAccess)view).RaiseControlChanged();
		}
	}
	/// <summary>
	/// Base for editors whose value is an owned collection. It builds the form through the abstract
	/// overload and binds it to the chart.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class ChartCollectionEditorBase : ChartEditorBase {
		Chart chart;
		protected Chart Chart { get { return chart; } }
		protected abstract CollectionEditorForm CreateForm(IOwnedElement collection);
		/// <summary>
		/// Stores the chart before calling the abstract overload, so subclasses can use Chart
		/// there. The form gets the chart's look and feel and is then initialized with the chart.
		/// </summary>
		protected override Form CreateForm() {
			IOwnedElement collection = (IOwnedElement)Value;
			chart = collection.ChartContainer.Chart;
			CollectionEditorForm form = CreateForm(collection);
			form.LookAndFeel.ParentLookAndFeel = (UserLookAndFeel)chart.Container.RenderProvider.LookAndFeel;
			form.Initialize(chart);
			return form;
		}
		/// <summary>
		/// Called from EditValue's finally block. It reselects the collection's owner in the chart
		/// designer after the form closes.
		/// </summary>
		protected override void RestoreSelection() {
			ChartDesignHelper.SelectObject(chart, ((IOwnedElement)Value).Owner);
		}
	}
	/// <summary>
	/// Keeps the base's empty transaction name.
	/// </summary>
	[ToolboxItem(false)]
	public class DataMembersEditor : ChartCollectionEditorBase {
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new DataMembersEditorForm((DataMemberCollection)collection);
		}
	}
	/// <summary>
	/// Strip collection editor with a localized transaction name.
	/// </summary>
	[ToolboxItem(false)]
	public class StripEditor : ChartCollectionEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_Strips); }
		}
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new StripCollectionEditorForm((StripCollection)collection);
		}
	}
	/// <summary>
	/// Custom axis label collection editor.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomAxisLabelEditor : ChartCollectionEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_AxisLabelItems); }
		}
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new CustomAxisLabelCollectionEditorForm((CustomAxisLabelCollection)collection);
		}
	}
	/// <summary>
	/// The form also receives the chart container's service provider, reached through Chart, which
	/// the base set just before this call.
	/// </summary>
	[ToolboxItem(false)]
	public class SecondaryAxisXCollectionEditor : ChartCollectionEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_SecondaryAexsXCollection); }
		}
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new SecondaryAxisXCollectionEditorForm(Chart.Container.ServiceProvider, (SecondaryAxisXCollection)collection);
		}
	}
	/// <summary>
	/// Y-axis form built the same way as the X-axis editor, also from the container's service
	/// provider.
	/// </summary>
	[ToolboxItem(false)]
	public class SecondaryAxisYCollectionEditor : ChartCollectionEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_SecondaryAexsXCollection); }
		}
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new SecondaryAxisYCollectionEditorForm(Chart.Container.ServiceProvider, (SecondaryAxisYCollection)collection);
		}
	}
	/// <summary>
	/// Swift plot secondary X axes, built the same way as the XY diagram editors.
	/// </summary>
	[ToolboxItem(false)]
	public class SwiftPlotDiagramSecondaryAxisXCollectionEditor : ChartCollectionEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_SecondaryAexsXCollection); }
		}
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new SwiftPlotDiagramSecondaryAxisXCollectionEditorForm(Chart.Container.ServiceProvider, (SwiftPlotDiagramSecondaryAxisXCollection)collection);
		}
	}
	/// <summary>
	/// Swift plot secondary Y axes, built from the container's service provider.
	/// </summary>
	[ToolboxItem(false)]
	public class SwiftPlotDiagramSecondaryAxisYCollectionEditor : ChartCollectionEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.Transaction_SecondaryAexsXCollection); }
		}
		protected override CollectionEditorForm CreateForm(IOwnedElement collection) {
			return new SwiftPlotDiagramSecondaryAxisYCollectionEditorForm(Chart.Container.ServiceProvider, (SwiftPlotDiagramSecondaryAxisYCollection)collection);
		}
	}
}
