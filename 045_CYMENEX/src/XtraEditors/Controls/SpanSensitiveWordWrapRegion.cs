/*
 * Declares the shared contracts of the editor library in one place: enumerations, interfaces and
 * delegate types spread across the CYMENEX.XtraEditors namespaces, with no method bodies, fields
 * or runtime state of their own. Every type is resolved through the using directives at the top,
 * which apply to every namespace block below. Behaviour lives in the implementers and callers, so
 * renaming or reordering a member here changes the contract for all of them at once. Enum members
 * without explicit values take 0, 1, 2 and so on in declaration order, so reordering also changes
 * stored integers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Collections;
using System.ComponentModel;
using CYMENEX.Utils;
using System.Drawing.Drawing2D;
using CYMENEX.Utils.Drawing;
using System.Drawing.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.ComponentModel.Design;
namespace CYMENEX.XtraEditors.Controls {
	/// <summary>
	/// The first member has the value 0, so default(SupportedMaskOptionKind) and an uninitialized
	/// field of this type read as NotNone.
	/// </summary>
	public enum SupportedMaskOptionKind { NotNone, Custom, RoundedRect }
	public enum SvgImageBinaryStoreMode { Default, Instance, Textual }
	public enum SwitchStateType { SwitchToLeft, SwitchToRight, SwitchInOut }
	/// <summary>
	/// Default, UpperCase, LowerCase, SentenceCase and System take the values 0 through 4 in that
	/// order. A new member added anywhere but the end shifts every later value.
	/// </summary>
	public enum TextCaseMode { Default, UpperCase, LowerCase, SentenceCase, System }
	/// <summary>
	/// The trailing comma after DisableTextEditor is allowed by C# and adds no member, so the enum
	/// still has exactly three values, 0 to 2.
	/// </summary>
	public enum TextEditStyles { Standard, HideTextEditor, DisableTextEditor, }
	public enum TimeFormat { HourMinSec, HourMin, Hour }
	/// <summary>
	/// Values 0, 1 and 2 match System.Globalization.CalendarWeekRule (FirstDay, FirstFullWeek,
	/// FirstFourDayWeek), so casting either way keeps the name. Default at -1 has no counterpart
	/// there. Note that default(WeekNumberRule) is 0, which is FirstDay, not Default.
	/// </summary>
	public enum WeekNumberRule { Default = -1, FirstDay = 0, FirstFullWeek = 1, FirstFourDayWeek = 2 }
}
namespace CYMENEX.XtraEditors.Controls.StepProgressBar {
	/// <summary>
	/// Default is 0 and therefore the value of an unset ProgressMode. Range is 1 and SingleStep is
	/// 2.
	/// </summary>
	public enum ProgressMode { Default, Range, SingleStep, }
	/// <summary>
	/// Touch is hidden from IntelliSense and marked non-browsable, but it is still a legal value
	/// (4). Removing it would move Fluent from 5 to 4 for any code that stores the integer.
	/// </summary>
	public enum ScrollMode { Default, Visible, Auto, Hidden, [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)] Touch, Fluent }
}
namespace CYMENEX.XtraEditors.CustomEditor {
	/// <summary>
	/// Contract for a control hosted inside an editor. EditValue and EditValueChanged carry the
	/// value, the Setup methods switch the control between drawing and editing roles, and the
	/// remaining members let the host size, draw, click-test and cache the control.
	/// </summary>
	public interface IAnyControlEdit {
		event EventHandler EditValueChanged;
		object EditValue { get; set; }
		/// <summary>
		/// Sizing here only receives a Graphics. IAnyControlEdit2 adds an overload that also gets
		/// the GraphicsCache and the view info.
		/// </summary>
		Size CalcSize(Graphics g);
		bool SupportsDraw { get; }
		bool AllowBorder { get; }
		/// <summary>
		/// Paired with SupportsDraw: the member exists on every implementer, and the interface
		/// leaves it to the implementer how it behaves when SupportsDraw is false.
		/// </summary>
		void Draw(GraphicsCache cache, AnyControlEditViewInfo viewInfo);
		void SetupAsDrawControl();
		void SetupAsEditControl();
		/// <summary>
		/// The parameter shares its name with the EditValue property. Inside an implementation that
		/// keeps this name, the bare identifier means the argument and this.EditValue means the
		/// property.
		/// </summary>
		string GetDisplayText(object EditValue);
		bool IsNeededKey(KeyEventArgs e);
		bool AllowClick(Point point);
		bool AllowBitmapCache { get; }
	}
	/// <summary>
	/// Extends IAnyControlEdit, so an implementer must supply both CalcSize overloads. The Graphics
	/// one comes from the base, and the GraphicsCache-plus-view-info one is declared here.
	/// </summary>
	public interface IAnyControlEdit2: IAnyControlEdit {
		Size CalcSize(GraphicsCache cache, AnyControlEditViewInfo viewInfo);
	}
}
namespace CYMENEX.XtraEditors.DXErrorProvider {
	/// <summary>
	/// None is 0, then Equals 1, NotEquals 2, Less 3, Greater 4, GreaterOrEqual 5, LessOrEqual 6.
	/// </summary>
	public enum CompareControlOperator { None = 0, Equals, NotEquals, Less, Greater, GreaterOrEqual, LessOrEqual }
	/// <summary>
	/// Here Less is 5, not 3 as in CompareControlOperator, because Between and NotBetween sit at 3
	/// and 4. Only None, Equals and NotEquals share integers across the two enums, so converting
	/// between them must go by name.
	/// </summary>
	public enum ConditionOperator { None = 0, Equals, NotEquals, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, BeginsWith, EndsWith, Contains, NotContains, Like, NotLike, IsBlank, IsNotBlank, AnyOf, NotAnyOf }
	public delegate void GetErrorIconEventHandler(GetErrorIconEventArgs e);
	/// <summary>
	/// The Controls property is both read and written, so an implementer has to accept a whole
	/// replacement ICollection, not just hand out one it owns.
	/// </summary>
	public interface IValidatingControlCollection {
		ICollection Controls { get; set; }
	}
	public delegate void ValidationFailedEventHandler(object sender, ValidationFailedEventArgs e);
	/// <summary>
	/// Default is 0, so a ValidationMode field that is never set behaves as Default, not Auto or
	/// Manual.
	/// </summary>
	public enum ValidationMode {
		Default,
		Auto,
		Manual
	}
	public delegate void ValidationSucceededEventHandler(object sender, ValidationSucceededEventArgs e);
}
namespace CYMENEX.XtraEditors.Design {
	public delegate void EditMaskEditorComponentChangedHandler(object sender, EditMaskEditorComponentChangedEventArgs e);
	/// <summary>
	/// Exposes the controls of a mask editor dialog by role: mask type and mask text inputs, a test
	/// input, option check boxes, description labels, the mask list and the OK and Cancel buttons.
	/// Code that drives the dialog can then reach them without knowing the concrete form.
	/// </summary>
	public interface IMaskEditorControlsProvider {
		ComboBoxEdit ComboBoxAutoComplete { get; }
		CheckEdit CheckEditBeepOnError { get; }
		CheckEdit CheckEditIgnoreMaskBlank { get; }
		TextEdit TextEditPlaceHolder { get; }
		CheckEdit CheckEditSaveLiteral { get; }
		CheckEdit CheckEditShowPlaceHolders { get; }
		Label LabelMaskTypeDescription { get; }
		Label LabelMaskDescription { get; }
		Label LabelAutocompleteMode { get; }
		Label LabelTestInput { get; }
		Label MaskTypeLabel { get; }
		ComboBoxEdit MaskTypeCombobox { get; }
		Label LabelEditMask { get; }
		SimpleButton BtnOk { get; }
		SimpleButton BtnCancel { get; }
		Label LblList { get; }
		ListBoxControl ListMasks { get; }
		TextEdit EditMask { get; }
		TextEdit EditTest { get; }
	}
}
namespace CYMENEX.XtraEditors.Designer.Utils {
	/// <summary>
	/// Internal, since no access modifier is given. The names and values follow the Win32 PRF_
	/// flags used with WM_PRINT and WM_PRINTCLIENT, one bit each, so they combine with bitwise OR;
	/// for example PRF_CLIENT | PRF_CHILDREN is 0x14. Without a Flags attribute, ToString on such a
	/// combination prints the number 20 rather than names.
	/// </summary>
	enum DrawingOptions { PRF_CHECKVISIBLE = 0x1, PRF_NONCLIENT = 0x2, PRF_CLIENT = 0x4, PRF_ERASEBKGND = 0x8, PRF_CHILDREN = 0x10, PRF_OWNED = 0x20 }
	/// <summary>
	/// Internal interface; Filter is read and written as a plain string with no format fixed here.
	/// </summary>
	interface IDXPropertyTabEx
	{
		string Filter { get; set; }
	}
	/// <summary>
	/// Lets a host drive an embedded property-grid frame. It gets the frame's Control, initializes
	/// it with EmbeddedFrameInit, then refreshes, selects a property by name, toggles the toolbar
	/// or sets the sort mode.
	/// </summary>
	public interface IEmbeddedFrame
	{
		Control Control { get; }
		void InitEmbeddedFrame(EmbeddedFrameInit frameInit);
		void RefreshPropertyGrid();
		void SelectProperty(string propertyName);
		void ShowPropertyGridToolBar(bool show);
		void SetPropertyGridSortMode(PropertySort propertySort);
	}
	public interface IEmbeddedFrameOwner
	{
		/// <summary>
		/// Callback from a frame to its owner. The frame passes itself along with the standard
		/// PropertyValueChangedEventArgs, so one owner can serve several frames.
		/// </summary>
		void SourceObjectChanged(IEmbeddedFrame frame, PropertyValueChangedEventArgs e);
	}
	#region IFilterButtonsPanel
	/// <summary>
	/// Combines the buttons-panel and tooltip-client contracts with IDisposable, so whoever creates
	/// an implementer is responsible for disposing it.
	/// </summary>
	public interface IFilterButtonsPanel : CYMENEX.XtraEditors.ButtonPanel.IButtonsPanel, IToolTipControlClient, IDisposable {
		bool IsSearchControlVisible { get; }
		SearchControlEx SearchControl { get; }
	}
	#endregion
	/// <summary>
	/// Internal colour set: background, foreground, line, view, selection and selected-text
	/// colours, all read-only.
	/// </summary>
	interface IPaintInterface
	{
		Color BackColor { get; }
		Color ForeColor { get; }
		Color LineColor { get; }
		Color ViewColor { get; }
		Color SelectColor { get; }
		Color SelectForeColor { get; }
	}
	#region IPropertyGridSearchClient
	/// <summary>
	/// Adds SelectedObjects and SelectedObject to the search-client contract. Both are settable,
	/// and the interface does not say how an implementer keeps the two in step.
	/// </summary>
	public interface IPropertyGridSearchClient : ISearchControlClient {
		object[] SelectedObjects { get; set; }
		object SelectedObject { get; set; }
	}
	#endregion
	public delegate void RefreshWizardEventHandler(object sender, RefreshWizardEventArgs e);
}
namespace CYMENEX.XtraEditors.Drawing {
	public interface IEditorBackgroundProvider {
		/// <summary>
		/// Returns a bool, which lets the caller learn whether the provider drew the background for
		/// the given bounds.
		/// </summary>
		bool DrawBackground(CYMENEX.XtraEditors.ViewInfo.BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds);
	}
	/// <summary>
	/// Answers for one rectangle at a time whether it lies on a glass region.
	/// </summary>
	public interface ISupportGlassRegions {
		bool IsOnGlass(Rectangle rect);
	}
	public delegate void StepProgressBarConnectorCustomDrawEventHandler(object sender, StepProgressBarConnectorCustomDrawEventArgs e);
	public delegate void StepProgressBarItemContentBlockCustomDrawEventHandler(object sender, StepProgressBarItemContentBlockCustomDrawEventArgs e);
	public delegate void StepProgressBarItemIndicatorCustomDrawEventHandler(object sender, StepProgressBarItemIndicatorCustomDrawEventArgs e);
}
namespace CYMENEX.XtraEditors.Events {
	/// <summary>
	/// Has the same name as the delegate in CYMENEX.XtraEditors.Filtering, so any file importing
	/// both namespaces needs a qualified name.
	/// </summary>
	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
namespace CYMENEX.XtraEditors.Filtering {
	public delegate void CheckedChangedEventHandler(object sender, CheckedChangedEventArgs e);
	public delegate void CreateValueEditorEventHandler(object sender, CreateValueEditorEventArgs e);
	public delegate void DisposeValueEditorEventHandler(object sender, ValueEditorEventArgs e);
	/// <summary>
	/// Flags: CanFilter 1, RequiresFTS 2, ConvertValue 4. For example, CanFilter | ConvertValue is
	/// 5. HasFlag(EditorFilterCapabilities.None) is true for every value because None is 0, so test
	/// for None with == instead.
	/// </summary>
	[Flags]
	public enum EditorFilterCapabilities {
		None = 0, CanFilter = 1, RequiresFTS = 2, ConvertValue = 4
	}
	/// <summary>
	/// Returns bool for a column and a text pair; the meaning of true is left to the code that
	/// invokes the resolver.
	/// </summary>
	public delegate bool FilterColumnResolver(FilterColumn column, string text);
	public enum FilterControlMenuType {
		Column, Group, Clause, NodeAction, ColumnFunctions, AdditionalOperandParameter, Aggregate, AggregateColumn
	}
	public interface ICommandController {
		/// <summary>
		/// The selector is an expression tree, not a compiled delegate, so an implementer can
		/// inspect which member of TViewModel it names. The result is handed back as an IDisposable
		/// the caller keeps.
		/// </summary>
		IDisposable BindCommand<TViewModel>(System.Linq.Expressions.Expression<Action<TViewModel>> commandSelector, TViewModel source);
	}
	public interface ICustomUIFilterTemplateProvider {
		System.Windows.Forms.Control GetTemplate(CYMENEX.Utils.Filtering.Internal.CustomUIFiltersType filtersType, CYMENEX.Utils.Filtering.Internal.CustomUIFilterType activeFilterType);
	}
	/// <summary>
	/// Container for custom filter templates. Items are added with AddItem and counted by Count,
	/// the selection is exposed as a CustomUIFilterType with two change events, and the UI parts
	/// and a SynchronizationContext are exposed for the caller. It must be disposed by its owner.
	/// </summary>
	public interface ICustomUIFiltersTemplateSelectorContainer : IDisposable {
		int Count { get; }
		void AddItem(CYMENEX.Utils.Filtering.Internal.ICustomUIFilter filter);
		CYMENEX.Utils.Filtering.Internal.CustomUIFilterType SelectedItem { get; set; }
		event EventHandler SelectedItemChanged;
		event EventHandler ItemSelected;
		System.Windows.Forms.Control Control { get; }
		System.Windows.Forms.Control TemplateContainer { get; }
		System.Threading.SynchronizationContext SynchronizationContext { get; }
		void StartLoading();
		void EndLoading();
	}
	public interface ICustomUIFiltersTemplateSelectorContainerProvider {
		ICustomUIFiltersTemplateSelectorContainer GetTemplateSelectorContainer();
	}
	public interface IExcelFilterDataImagesLookup {
		bool HasImages { get; }
		/// <summary>
		/// Returns the image size and, through the out parameter, the horizontal alignment in a
		/// single call.
		/// </summary>
		Size GetImageSize(out CYMENEX.Utils.HorzAlignment alignment);
		Image GetImage(object value, CYMENEX.Utils.Design.ISvgPaletteProvider palette);
		int GetImageIndex(object value);
	}
	public interface IExcelFilterDataItemLookup {
		/// <summary>
		/// Read-only indexer keyed by the raw value object, so a lookup uses the value itself
		/// rather than a row position.
		/// </summary>
		ExcelFilterDataItem this[object value] { get; }
	}
	public interface IExcelFilterEnumDataItemsLookup {
		/// <summary>
		/// Initialize receives the enum Type, so the count and index members below only make sense
		/// after it has been called on the same instance.
		/// </summary>
		void Initialize(Type enumType, bool addEnumeratorIntegerValues);
		int GetVisibleItemsCount(int count);
		int GetVisibleIndex(int index);
		bool GetVisible(int index);
	}
	/// <summary>
	/// The base interface shares this interface's name. It is written fully qualified because an
	/// unqualified name would resolve to the interface being declared and form a circular base.
	/// </summary>
	public interface IFilterUIEditorProperties : CYMENEX.Utils.Filtering.Internal.IFilterUIEditorProperties {
		CYMENEX.Data.Utils.AnnotationAttributes AnnotationAttributes { get; }
	}
	public interface IFilteredComponentsProvider {
		ICollection GetFilteredComponents();
	}
	/// <summary>
	/// EditorBrowsable(Never) keeps ILabelInfoEx out of IntelliSense only; it stays public and
	/// usable.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface ILabelInfoEx: CYMENEX.Utils.Frames.ILabelInfo {
		Node Owner { get; }
	}
	public interface IRepositoryItemFilterCapabilities {
		EditorFilterCapabilities TextFilterCapabilities { get; }
		object ConvertTextFilterValue(CYMENEX.Data.IDataColumnInfo columnInfo, object value);
	}
	interface ITreeSelectableItemFunctionName {
		string FunctionName { get; }
	}
	public interface IVisibilityController {
		bool Visible { get; set; }
	}
	interface IWinFilterTreeNodeModel {
		void Rebuild();
		bool SortProperties { get; set; }
		System.Collections.Generic.List<CYMENEX.Data.IBoundProperty> GetChildrenProperties(CYMENEX.Data.IBoundProperty property);
	}
	public delegate void InitNodeEventHandler(object sender, InitNodeEventArgs e);
	public enum NodeElementType {
		/// <summary>
		/// None is 0 and is what an unset NodeElementType reads as. The list goes on across two
		/// lines, ending with Expression at 21.
		/// </summary>
		None, Group, Property, AggregateProperty, AdditionalOperandProperty, AdditionalOperandParameter, Operation, ComparisonOperation, AggregateOperation, AggregateFieldOperation, Value, EditingValue, AddButton, DeleteButton, GroupCommandsButton, OperandValueButton, OperandParameterButton,
		OperandPropertyButton, SeparatorSpace, SeparatorWord, SeparatorDot, Expression
	}
	/// <summary>
	/// This namespace declares its own PopupMenuShowingEventHandler alongside the one in
	/// CYMENEX.XtraEditors.Events. Code that imports both namespaces has to qualify the name.
	/// </summary>
	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
	public delegate void QueryCustomFunctionsEventHandler(object sender, CustomFunctionEventArgs e);
	/// <summary>
	/// Obsolete with only a message produces a compiler warning, not an error, so existing code
	/// that uses this delegate still builds.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), Obsolete("You should use the 'PopupMenuShowingEventHandler' instead")]
	public delegate void ShowFilterControlMenuEventHandler(object sender, ShowFilterControlMenuEventArgs e);
	public delegate void ShowValueEditorEventHandler(object sender, ShowValueEditorEventArgs e);
}
namespace CYMENEX.XtraEditors.Filtering.Internal {
	public interface IAutoFilterByEditor
	{
		System.Collections.Generic.IEnumerable<ColumnAutoFilterCondition> GetAllowedConditions();
	}
	public interface IAutoFilterByType
	{
		System.Collections.Generic.IEnumerable<ColumnAutoFilterCondition> ResolveByType(Type valueType);
	}
	/// <summary>
	/// TColumn must be a reference type. The editor argument of ShowFocusedColumnFilterMenu
	/// defaults to null, so callers may omit it.
	/// </summary>
	public interface IAutoFilterConditionMenuActivator<TColumn> where TColumn : class {
		CYMENEX.Utils.Menu.DXPopupMenu ActiveFilterRowMenu { get; set; }
		void UpdateFilterEditorProperties(BaseEdit editor, bool onlyVisual);
		void ShowFocusedColumnFilterMenu(BaseEdit editor = null);
	}
	public interface IAutoFilterConditionMenuProvider
	{
		CYMENEX.Utils.Menu.DXPopupMenu CreateMenu(System.Collections.Generic.IEnumerable<ColumnAutoFilterCondition> conditions, ColumnAutoFilterCondition currentCondition, bool hasFilter);
		string GetMenuCaption(ColumnAutoFilterCondition condition);
		/// <summary>
		/// Optional parameter defaults are copied into the caller at compile time, so changing null
		/// here leaves already-built callers passing null.
		/// </summary>
		Image GetMenuImage(ColumnAutoFilterCondition condition, float? scaleFactor = null);
		Image GetContextImage(ColumnAutoFilterCondition condition, CYMENEX.Utils.Drawing.ObjectState state, float? scaleFactor = null);
		/// <summary>
		/// Overloads the previous member by the type of the second parameter, an ObjectState or an
		/// ISvgPaletteProvider. GetContextImageSvgPalette below yields a palette suitable for this
		/// overload.
		/// </summary>
		Image GetContextImage(ColumnAutoFilterCondition condition, CYMENEX.Utils.Design.ISvgPaletteProvider provider, float? scaleFactor = null);
		CYMENEX.Utils.Design.ISvgPaletteProvider GetContextImageSvgPalette(CYMENEX.Skins.SkinProductId productId, string elementName, CYMENEX.Utils.Drawing.ObjectState state);
	}
	public interface IAutoFilterConditionResolver
	{
		System.Collections.Generic.IEnumerable<ColumnAutoFilterCondition> Resolve(Repository.RepositoryItem item, Type valueType);
	}
}
namespace CYMENEX.XtraEditors.Filtering.Templates {
	public interface ITemplateProvider
	{
		/// <summary>
		/// dataType is optional and defaults to null, so callers may ask for a template by editor
		/// type alone.
		/// </summary>
		Control GetTemplate(object editorType, Type dataType = null);
		/// <summary>
		/// Takes a factory rather than a Control instance, so the implementer decides when to call
		/// it and how many controls to create.
		/// </summary>
		void RegisterTemplate(object editorType, Func<Control> factoryMethod);
	}
}
namespace CYMENEX.XtraEditors.Helpers {
	public delegate void DrawAppearanceMethod(GraphicsCache cache, AppearanceObject appearance);
	/// <summary>
	/// Flags: Minimum 1, Maximum 2, Average 4, Count 16, then doubling to Unique at 1024, with 8
	/// left unassigned. For example, Top | Bottom is 96. None is implicitly 0.
	/// </summary>
	[Flags]
	public enum FormatRuleValueQueryKind
	{
		None, Minimum = 1, Maximum = 2, Average = 4, Count = 16, Top = 32, Bottom = 64, TopPercent = 128, BottomPercent = 256, Duplicate = 512, Unique = 1024
	}
	public interface IFormatConditionDrawPreview {
		void Draw(FormatConditionDrawPreviewArgs e);
	}
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public interface IFormatConditionRuleManager
	{
		bool ApplyToDataObject { get; set; }
		string DataObjectApplyToName { get; set; }
	}
	public interface IFormatConditionRuleOwner
	{
		void OnModified(FormatConditionRuleChangeType changeType);
		bool IsLoading { get; }
		CYMENEX.Data.Filtering.Helpers.ExpressionEvaluator CreateExpressionEvaluator(CYMENEX.Data.Filtering.CriteriaOperator criteriaOperator, out bool readyToCreate);
		CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		bool GetIsRightToLeft();
	}
	public interface IFormatConditionRuleValueProvider
	{
		object GetValueExpression(FormatConditionRuleBase rule);
		object GetValue(FormatConditionRuleBase rule);
		/// <summary>
		/// argument defaults to None (0), so a call that omits it passes a value with no query bits
		/// set.
		/// </summary>
		object GetQueryValue(FormatConditionRuleBase rule, FormatRuleValueQueryKind argument = FormatRuleValueQueryKind.None);
		FormatConditionRuleState GetState(FormatConditionRuleBase rule);
	}
	public interface IFormatConditionRuleValueQuery {
		FormatConditionRuleState GetRuleState();
	}
	public interface IFormatRuleAppearance
	{
		AppearanceObjectEx QueryAppearance(FormatRuleAppearanceArgs e);
		RuleAppearanceState QueryState(FormatRuleAppearanceArgs e);
	}
	public interface IFormatRuleContextImage
	{
		ViewInfo.TextEditViewInfoContextImageContainer GetContextImage(FormatRuleDrawArgs e);
		/// <summary>
		/// Returns the state as a plain object; GetContextImageFromState takes that object back, so
		/// the two calls form a pair within one implementer.
		/// </summary>
		object QueryState(IFormatConditionRuleValueProvider valueProvider);
		ViewInfo.TextEditViewInfoContextImageContainer GetContextImageFromState(object state);
	}
	public interface IFormatRuleDraw {
		void DrawOverlay(FormatRuleDrawArgs e);
		bool AllowDrawValue { get; }
		/// <summary>
		/// Same shape as IFormatRuleContextImage.QueryState, so a class implementing both
		/// interfaces can satisfy both with one public method.
		/// </summary>
		object QueryState(IFormatConditionRuleValueProvider valueProvider);
	}
	public interface IFormatRuleSupportContextImage {
		bool SupportContextImage { get; }
		/// <summary>
		/// previousImage is optional and defaults to null, so callers that have no earlier image
		/// can pass only the new one.
		/// </summary>
		void SetContextImage(ViewInfo.TextEditViewInfoContextImageContainer image, ViewInfo.TextEditViewInfoContextImageContainer previousImage = null);
	}
	public interface IIconPopupGalleryEdit {
		void SetEditValue(object val);
		void InitIconEdit(IconSetImageLoader iconLoader);
	}
	public interface IPopupOutlookDateFilterOwner {
		void OnCheckedChanged();
		void OnDateModified();
		/// <summary>
		/// Receives the concrete List&lt;FilterDateElement&gt;, not a read-only view, so the
		/// implementer can modify the list it is given.
		/// </summary>
		void RaiseFilterListUpdate(System.Collections.Generic.List<FilterDateElement> list);
	}
	/// <summary>
	/// Internal. Its members mirror those of Control, but Control.OnPaint and Control.SetStyle are
	/// protected. A Control subclass therefore needs public or explicit interface implementations
	/// that forward to them, since implicit implementation requires public members.
	/// </summary>
	interface IStepProgressBarDirectXOwner
	{
		CYMENEX.Utils.DirectXPaint.IDirectXClient DirectXClient { get; }
		bool IsHandleCreated { get; }
		void OnPaint(PaintEventArgs e);
		void SetStyle(ControlStyles flag, bool value);
		Graphics CreateGraphics();
		Size Size { get; }
		bool DoubleBuffered { get; set; }
	}
}
namespace CYMENEX.XtraEditors.ImageEditor {
	public delegate void ActiveToolChangedEventHandler(object sender, ActiveToolChangedEventArgs e);
	/// <summary>
	/// Manual is 0 and therefore the default mode; Original is 1, Square 2 and Fixed 3.
	/// </summary>
	public enum AspectRatioMode { Manual, Original, Square, Fixed }
	public delegate void CustomizeCommandsEventHandler(object sender, CustomizeCommandsEventArgs e);
	public delegate void CustomizeCropOptionsEventHandler(object sender, CustomizeCropOptionsEventArgs e);
	public interface IGraphicCommand {
		CYMENEX.Utils.Svg.SvgImage Image { get; }
		string ToolTip { get; }
		/// <summary>
		/// Execute receives the whole ImageEditorControl, and Image and ToolTip are read-only, so a
		/// command describes itself and acts on the editor it is given.
		/// </summary>
		void Execute(ImageEditorControl editorControl);
	}
	public interface IImageEditClient {
		/// <summary>
		/// The event type comes from the CYMENEX.XtraGrid namespace, so implementers need that
		/// namespace available.
		/// </summary>
		event CYMENEX.XtraGrid.PaintExEventHandler PaintEx;
		event BeforeContentDrawEventHandler BeforeContentDraw;
		event AfterContentDrawEventHandler AfterContentDraw;
		Control Control { get; }
		Size ImageSize { get; }
		Rectangle ImageBounds { get; }
		Rectangle ClientRectangle { get; }
	}
	public interface ISupportDrawPreview {
		void BeforeContentDraw(BeforeContentDrawEventArgs e);
		void AfterContentDraw(AfterContentDrawEventArgs e);
	}
	public interface ISupportOperationValidation {
		event EventHandler OperationChanged;
		bool IsValid { get; }
	}
	public interface IToolSettingsControl {
		event EventHandler Changed;
		BaseGraphicOperation GetOperation();
	}
	public delegate void ImageEditorDialogClosedEventHandler(object sender, ImageEditorDialogClosedEventArgs e);
	public delegate void ImageEditorDialogShowingEventHandler(object sender, ImageEditorDialogShowingEventArgs e);
}
namespace CYMENEX.XtraEditors.Internal {
	public interface IGlyphLoader {
		Image Load();
	}
	public interface IHtmlItemsControl
	{
		void AddItem();
		void OnInitializeNewComponent();
	}
	/// <summary>
	/// ToolboxItem(false) and EditorBrowsable(Never) keep this interface off the designer toolbox
	/// and out of IntelliSense. TFilter is restricted to reference types.
	/// </summary>
	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
	public interface IMRUFilterPopup<TFilter> where TFilter : class {
		void Remove(MRUFilterPopupItem<TFilter> item);
		CYMENEX.Data.Filtering.CriteriaOperator GetCriteria(MRUFilterPopupItem<TFilter> item);
	}
	/// <summary>
	/// T must derive from XtraBaseArgs. CreateLogic receives an IMessageForm&lt;T&gt;, typically
	/// the form itself, to build its BaseMessageLogic.
	/// </summary>
	public interface IMessageForm<T> where T : XtraBaseArgs {
		T Message { get; set; }
		DialogResult ShowMessageBoxDialog(T args);
		void Close(DialogResult result);
		BaseMessageLogic CreateLogic(IMessageForm<T> client);
	}
	/// <summary>
	/// Delay and CanShowTimer are read-only inputs. TimerTick and TimerTextUpdate receive the timer
	/// value as an int, and StartTimer and StopTimer bracket the countdown.
	/// </summary>
	public interface ISupportAutoClose
	{
		int Delay { get; }
		bool CanShowTimer { get; }
		void TimerTick(int timer);
		void TimerTextUpdate(int timer);
		void StartTimer();
		void StopTimer();
	}
	public interface ISupportDoNotShowAgainCheckBox
	{
		/// <summary>
		/// Visibility is read-only here, while the check state has a separate getter and setter
		/// pair.
		/// </summary>
		bool DoNotShowAgainCheckBoxVisible { get; }
		bool GetDoNotShowAgainControlState();
		void SetDoNotShowAgainControlState(bool value);
	}
	/// <summary>
	/// None is 0, so an unset StackPanelAutoSizeMode is None, not Default.
	/// </summary>
	public enum StackPanelAutoSizeMode {
		None, Default, AutoSizeByOrientation
	}
}
namespace CYMENEX.XtraEditors.ListControls {
	public interface IDataInfo {
		string ValueMember { get; }
		string DisplayMember { get; }
	}
	public interface ILookUpDataFilter {
		/// <summary>
		/// RowCount is the filtered row count. GetRecordIndex maps a filtered row index back to the
		/// underlying record index, and FilteredListChanged signals that this mapping changed.
		/// </summary>
		int RowCount { get; }
		string FilterPrefix { get; set; }
		int GetRecordIndex(int rowIndex);
		event EventHandler FilteredListChanged;
	}
}
namespace CYMENEX.XtraEditors.Mask {
	public enum AutoCompleteType { Default, None, Strong, Optimistic }
	/// <summary>
	/// None is 0 and the default. The remaining members run from DateTime at 1 to
	/// TimeSpanAdvancingCaret at 9 in declaration order.
	/// </summary>
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, TimeSpanAdvancingCaret }
	/// <summary>
	/// Values are explicit and descend from Days 5 to None 0, so integer comparison orders the
	/// units. For example, Minutes (3) &gt; Seconds (2), and default(SeniorFormat) is None.
	/// </summary>
	public enum SeniorFormat { Days = 5, Hours = 4, Minutes = 3, Seconds = 2, Milliseconds = 1, None = 0 }
}
namespace CYMENEX.XtraEditors.Mask.Design {
	/// <summary>
	/// Internal generic service: Edit receives a value and returns a TValue, and the caller uses
	/// the returned value.
	/// </summary>
	interface IEditFormService<TValue>
	{
		TValue Edit(TValue value);
	}
}
namespace CYMENEX.XtraEditors.Native {
	public interface IChartCoreClientProvider {
		ChartRangeControlClient.Core.ChartCoreClient CoreClient { get; }
	}
}
namespace CYMENEX.XtraEditors.Popup {
	/// <summary>
	/// None is 0 in each of the three enums on these lines, so an unset value is None for both blob
	/// enums and Ok for CalcStatus.
	/// </summary>
	public enum BlobCloseButtonStyle { None, Caption, Glyph }
	public enum BlobSimpleButtonType { None, Ok, Cancel }
	public enum CalcStatus { Ok, OkEnteringDigits, Error }
	public enum ColorDialogType { Default, Advanced, Simple }
	public delegate void EnterColorEventHandler(object sender, EnterColorEventArgs e);
	/// <summary>
	/// Disposable dialog strategy: ShowDialog returns a DialogResult, and the chosen colour and the
	/// custom colours are read afterwards through GetColor and GetCustomColors.
	/// </summary>
	public interface IColorDialogStrategy : IDisposable {
		DialogResult ShowDialog(IWin32Window owner);
		Color GetColor();
		int[] GetCustomColors();
		Color InputColor { get; }
	}
	/// <summary>
	/// Both listed bases bring IPickItemsContainer, because ITouchCalendarControl already extends
	/// it. C# merges it into a single set of members, so an implementer writes them once.
	/// </summary>
	public interface IDateTouchCalendarControl : CYMENEX.XtraEditors.Popups.ITouchCalendarControl, CYMENEX.XtraEditors.Popups.IPickItemsContainer {
		DateTime GetMinValue();
		DateTime GetMaxValue();
		int GetSecondIncrement();
		int GetMinuteIncrement();
		bool ShowTime();
		string GetTouchCalendarMask();
		bool IsRightToLeft { get; }
	}
	public interface IPopupColorEdit {
		CYMENEX.XtraEditors.Repository.RepositoryItemColorEdit Properties { get; }
		CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		bool IsPopupOpen { get; }
		void ClosePopup();
		Color Color { get; }
		object EditValue { get; }
		void OnColorChanged();
		ColorEditTabControlBase CreateTabControl();
		ColorListBox CreateColorListBox();
	}
	/// <summary>
	/// Adds ClosePopup(PopupCloseMode) beside the inherited parameterless ClosePopup(), so an
	/// implementer must supply both overloads.
	/// </summary>
	public interface IPopupColorPickEdit : IPopupColorEdit {
		bool HasBorder { get; }
		IWin32Window OwnerWindow { get; }
		void ClosePopup(PopupCloseMode mode);
		ColorPickEditBase OwnerEdit { get; }
		void SetSelectedColorItem(ColorItem colorItem);
		void BeforeShowColorDialog();
		void AfterShowColorDialog();
	}
	public interface IPopupSizeableForm {
		Form Form { get; }
		Control OwnerEdit { get; }
		Size MinFormSize { get; }
		/// <summary>
		/// Takes a proposed minimum size and returns the size the implementer settles on.
		/// UpdateWidthWhenRightGrip does the same for a width.
		/// </summary>
		Size UpdateMinFormSize(Size minSize);
		int UpdateWidthWhenRightGrip(int width);
		CYMENEX.Utils.Drawing.SizeGripPosition GripPosition { get; }
		bool IsGripPoint(Point pt);
		System.Windows.Forms.Cursor CalcGripCursor(CYMENEX.Utils.Drawing.SizeGripPosition gripPos);
		CYMENEX.XtraEditors.Controls.ResizeMode CurrentPopupResizeMode { get; }
		void DrawSizingRect(bool show);
		/// <summary>
		/// Unlike GripPosition, this one is settable along with IsTopSizeBar, so a caller can write
		/// the grip being used during a resize.
		/// </summary>
		CYMENEX.Utils.Drawing.SizeGripPosition CurrentSizeGripPosition { get; set; }
		bool IsTopSizeBar { get; set; }
	}
	public interface IPopupWidthMode {
		PopupWidthMode PopupWidthMode { get; set; }
		bool AllowUpdatePopupWidth { get; }
	}
	public interface ISupportTopMost {
		bool IsTopMost { get; }
	}
	public interface ITimeSpanDropDownControl {
		DateTime SelectedDate { get; set; }
		Size GetSize();
		bool AllowSizing { get; }
	}
	public interface ITokenEditDropDownControl
	{
		/// <summary>
		/// Initialize receives both the TokenEdit and its popup form. The remaining members feed
		/// data and a filter, forward keyboard and wheel input, size the form and return the result
		/// value.
		/// </summary>
		void Initialize(TokenEdit tokenEdit, TokenEditPopupForm owner);
		void InitializeAppearances(CYMENEX.Utils.AppearanceObject appearanceDropDown);
		void OnShowingPopupForm();
		void DoPopupClosing();
		void SetDataSource(object dataSource);
		void SetFilter(string filter, string columnName);
		bool IsTokenSelected { get; }
		void ResetSelection();
		void ProcessKeyDown(KeyEventArgs e);
		void OnEditorMouseWheel(MouseEventArgs e);
		void ResetResultValue();
		int CalcFormWidth();
		/// <summary>
		/// Height is computed from an item count passed in, which a caller can take from
		/// GetItemCount.
		/// </summary>
		int CalcFormHeight(int itemCount);
		int GetItemCount();
		object GetResultValue();
	}
	public delegate void LookUpCustomDrawCellEventHandler(object sender, LookUpCustomDrawCellArgs e);
	public delegate void LookUpCustomDrawHeaderEventHandler(object sender, LookUpCustomDrawHeaderArgs e);
	public delegate void LookUpCustomDrawLineEventHandler(object sender, LookUpCustomDrawLineArgs e);
	public delegate void LookUpCustomDrawRowEventHandler(object sender, LookUpCustomDrawRowArgs e);
	/// <summary>
	/// Header is 0, HeaderEdge 1, Row 2 and Unknown 3, so an unset LookUpPopupHitType reads as
	/// Header, not Unknown.
	/// </summary>
	public enum LookUpPopupHitType { Header, HeaderEdge, Row, Unknown }
	public delegate void PopupAllowClickEventHandler(object sender, PopupAllowClickEventArgs e);
	public delegate void QueryAvailablePopupBoundsEventHandler(object sender, BoundsEventArgs e);
}
namespace CYMENEX.XtraEditors.Popups {
	public interface ITouchCalendarControl : IPickItemsContainer {
		TouchCalendarHandler Handler { get; }
		TouchCalendarViewInfo CalendarViewInfo { get; }
		Form OwnerForm { get; }
		Size Size { get; set; }
		CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		void Invalidate();
	}
}
namespace CYMENEX.XtraEditors.Registrator {
	/// <summary>
	/// Explicit, contiguous values from 0 to 22, so an int index in that range casts straight to a
	/// member. For example, (EditImageIndexes)14 is LookUpEdit.
	/// </summary>
	public enum EditImageIndexes
	{
		TextEdit = 0, ButtonEdit = 1, SpinEdit = 2, CheckEdit = 3, ComboBoxEdit = 4,
		ImageComboBoxEdit = 5, DateEdit = 6, CalcEdit = 7, ColorEdit = 8, MemoExEdit = 9,
		ImageEdit = 10, MemoEdit = 11, PictureEdit = 12, ProgressBarControl = 13, LookUpEdit = 14, PopupContainerEdit = 15, RadioGroup = 16, TimeEdit = 17,
		HyperLinkEdit = 18, MRUEdit = 19, ToggleSwitch = 20, SparklineEdit = 21, DateTimeOffsetEdit = 22
	}
	/// <summary>
	/// Anywhere is 0 and is the value of an unset ShowInContainerDesigner.
	/// </summary>
	public enum ShowInContainerDesigner { Anywhere, OnlyInBars, OnlyInGrids, Never }
}
