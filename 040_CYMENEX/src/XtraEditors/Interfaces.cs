/*
 * Declares contracts, enums and event handler delegates for editors, forms, scroll bars and
 * pick-item containers. Pick items pass through one pipeline: an IItemsProvider hands out
 * per-index data with an IItemCalculator and IItemPainter, the calculator fills a PickItemInfo
 * from that data, and the painter draws it with colors and appearances from
 * IPickItemsContainerDrawInfo. Scroll bar contracts separate the bar, its owner, which takes
 * custom drawing and annotation styling, and an internal listener exposing bounds, widths and an
 * animation provider. Several flag enums define All as the union of their bits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors
{
    public interface ICustomDrawNonClientArea {
        bool IsCustomDrawNonClientArea { get; }
    }
    /// <summary>
    /// Exposes IsMdiDocking beside the BeginMdiDocking and EndMdiDocking pair and UpdateFormShadow;
    /// all three methods take no arguments and return nothing.
    /// </summary>
    public interface ICustomDrawNonClientAreaEx {
        bool IsMdiDocking { get; }
        void BeginMdiDocking();
        void EndMdiDocking();
        void UpdateFormShadow();
    }
	/// <summary>
	/// ComVisible(false) keeps this interface out of COM even when the assembly itself is
	/// COM-visible.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IDXControl {
        void OnAppearanceChanged(object sender);
        void OnLookAndFeelStyleChanged(object sender);
        Control Control { get; }
    }

    public interface IDirectXFormContainerControl {
        void Destroy();
    }

	/// <summary>
	/// ClientAreaSize has a setter as well as a getter, so callers can change the size and not just
	/// read it.
	/// </summary>
	public interface IFormClientAreaProvider {
		Size ClientAreaSize { get; set; }
	}
    /// <summary>
    /// All five members are parameterless void calls, so any reaction to style, activation,
    /// look-and-feel or DPI changes happens inside the implementer.
    /// </summary>
    public interface IFormIconOptionsInternal {
        void InitializeIconIfNecessary();
        void ProcessFormStyleChanged();
        void ProcessFormActivationChanged();
        void ProcessLookAndFeelStyleChanged();
        void ProcessFormDpiChanged();
    }
    /// <summary>
    /// Bundles what icon options read from their owner: the Form, its FormIconOptions, active
    /// state, whether an inactive icon may be colorized, and the skin provider, product id and
    /// element name.
    /// </summary>
    public interface IFormIconOptionsOwner {
        Form Form { get; }
        FormIconOptions IconOptions { get; }
        bool IsActive { get; }
        bool CanColorizeInactiveIcon { get; }
        CYMENEX.Skins.ISkinProvider SkinProvider { get; }
        CYMENEX.Skins.SkinProductId SkinProductId { get; }
        string SkinElementName { get; }
    }
    /// <summary>
    /// Extends IFormShadowClient by also exposing the FormShadow object itself.
    /// </summary>
    public interface IFormShadowClientEx : CYMENEX.Utils.FormShadow.IFormShadowClient {
        CYMENEX.Utils.FormShadow.FormShadow FormShadow { get; }
    }

    public interface IGlassForm {
        bool IsGlassForm { get; }
    }

    /// <summary>
    /// itemData is typed object, so an implementer has to cast it to the type it expects, such as
    /// what IItemsProvider.GetItemData returns.
    /// </summary>
    public interface IItemCalculator {
        void Calculate(GraphicsInfo gInfo, PickItemInfo info, object itemData);
    }

    /// <summary>
    /// Takes the same PickItemInfo type the calculator fills and draws through the GraphicsCache,
    /// with colors and appearances from the container draw info.
    /// </summary>
    public interface IItemPainter {
        void Draw(GraphicsCache cache, PickItemInfo info, IPickItemsContainerDrawInfo drawInfo);
    }

    /// <summary>
    /// Keeps the drawn range, FirstDrawingItemIndex to LastDrawingItemIndex, apart from
    /// FirstItemIndex, ItemsCount and MaxVisibleItemsCount. Calculator and painter are looked up
    /// per index, so one provider can return different ones for different items.
    /// </summary>
    public interface IItemsProvider {
        int ItemsCount { get; }
        int MaxVisibleItemsCount { get; }
        int FirstItemIndex { get; }
        int FirstDrawingItemIndex { get; }
        int LastDrawingItemIndex { get; }
        object GetItemData(int itemIndex);
        IItemCalculator GetItemCalculator(int itemIndex);
        IItemPainter GetItemPainter(int itemIndex);
        bool IsDateProvider { get; }
    }

    /// <summary>
    /// The date members take the IItemsProvider as an argument, so one container can answer for
    /// several providers; GetDateRangeForProvider returns an array of dates for a given date.
    /// </summary>
    public interface IPickItemsContainer {
        bool RaiseDisableCalendarDate(DateTime date);
        DateTime GetDateFromIndex(IItemsProvider provider, int itemIndex);
        DateTime[] GetDateRangeForProvider(IItemsProvider provider, DateTime date);
        Rectangle ClientRectangle { get; }
        Rectangle ContentRectangle { get; }
        void SelectedPickItemChanged();
        DateTime CheckUpdateValidDate();
    }

    /// <summary>
    /// Offers item appearances in normal, inactive and selected forms and description appearances
    /// in normal, selected and inactive forms, beside two background colors.
    /// </summary>
    public interface IPickItemsContainerDrawInfo {
        Color ContainerBackColor { get; }
        Color PanelBackColor { get; }
        AppearanceDefault CreateDefaultAppearance();
        AppearanceDefault CreateDefaultAppearanceInactive();
        AppearanceDefault CreateSelectedItemAppearance();
        AppearanceDefault CreateDescriptionAppearance();
        AppearanceDefault CreateSelectedDescriptionAppearance();
        AppearanceDefault CreateDescriptionAppearanceInactive();
    }

    /// <summary>
    /// Both properties match IItemsProvider members in name and type, so a class implementing both
    /// interfaces satisfies them with one pair of properties.
    /// </summary>
    public interface IPickItemsContainerKeyboardCommandInfo {
        int FirstItemIndex { get; }
        int ItemsCount { get; }
    }

    /// <summary>
    /// Returns BaseAccessible objects for the ruler and the viewport, with IsViewportAcessible as a
    /// flag for the viewport side.
    /// </summary>
    public interface IRangeControlAccessibleClient {
        BaseAccessible GetAccessibleRuler();
        bool IsViewportAcessible { get; }
        BaseAccessible GetAccessibleViewport();
    }
	/// <summary>
	/// Combines range values (Minimum, Maximum, LargeChange, Value, VisibleValue), layout and
	/// painting pieces, and Process* methods that take mouse and paint events for the bar.
	/// </summary>
	public interface IScrollBar {
		bool GetEnabled();
		System.Windows.Forms.RightToLeft RightToLeft { get; }
		int LargeChange { get; }
		int Maximum { get; }
		int Minimum { get; }
		ScrollBarType ScrollBarType { get; }
		int GetWidth();
		int GetHeight();
		bool IsOverlapScrollBar { get; }
		bool ContainsMouse();
		ScrollBarPainterBase Painter { get; }
		int VisibleValue { get; }
		int Value { get; }
		void Invalidate(System.Drawing.Rectangle rect);
		CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		ScrollBarViewInfo ViewInfo { get; }
		void ChangeValueBasedByState(ScrollBarState state);
		ScrollBarDrawMode DrawMode { get; }
		System.Windows.Forms.Control Parent { get; }
		void ProcessMouseDown(System.Windows.Forms.MouseEventArgs e);
		void ProcessMouseMove(System.Windows.Forms.MouseEventArgs e);
		void ProcessMouseUp(System.Windows.Forms.MouseEventArgs e);
		void ProcessMouseEnter();
		void ProcessMouseLeave();
		void ProcessPaint(System.Windows.Forms.PaintEventArgs e);
	}

    /// <summary>
    /// TType is limited to value types, so enum kinds such as ScrollAnnotationKind qualify; the
    /// owner also keeps the custom draw callback of IScrollBarOwner.
    /// </summary>
    public interface IScrollBarAnnotationsOwner<TType> : IScrollBarOwner where TType : struct {
        BaseScrollAnnotationsStyleEventArgs OnScrollAnnotationStyle(TType type, Color color, Alignment alignment);
    }

	/// <summary>
	/// The event args parameter is named range rather than e, which only matters to callers using
	/// named arguments.
	/// </summary>
	public delegate void RangeChangedEventHandler(object sender, RangeControlRangeEventArgs range);

    /// <summary>
    /// Internal, so only this assembly sees or implements it; it exposes the bar's
    /// FloatingScrollbar, Parent, bounds, collapsed and expanded widths and right-to-left state
    /// along with its ScrollBarExpandProvider.
    /// </summary>
    internal interface IScrollBarExpandProviderListener {
        FloatingScrollbarBase FloatingScrollbar { get; }
        Control Parent { get; }
        bool AllowExpandAnimation { get; }
        int GetCollapedWidth();
        int GetExpandedWidth();
        Rectangle Bounds { get; set; }
        void SetBoundsInternal(Rectangle bounds);
        ScrollBarType ScrollBarType { get; }
        ScrollBarExpandProvider AnimationProvider { get; }
        bool IsRightToLeft { get; }
    }

    public interface IScrollBarOwner {
        void OnCustomDrawScrollBar(ScrollBarCustomDrawEventArgs e);
    }

    /// <summary>
    /// Groups an auto-hide flag, the annotation draw info and a ShowTouchScroll call.
    /// </summary>
    public interface IScrollBarWithAnnotations {
        bool AllowAutoHide { get; }
        Annotations.ScrollAnnotationDrawInfo AnnotationInfo { get; }
        void ShowTouchScroll();
    }

    /// <summary>
    /// Receives painting, mouse, key, focus and capture callbacks shaped like the OnXxx methods of
    /// Control, and reports its XtraScrollableControl Owner; DoDraw gets a clip rectangle beside
    /// the GraphicsCache.
    /// </summary>
    public interface IScrollView {
        void DoDraw(GraphicsCache g, Rectangle clipRect);
        void OnMouseDown(MouseEventArgs e);
        void OnMouseLeave(EventArgs e);
        void OnMouseMove(MouseEventArgs e);
        void OnMouseUp(MouseEventArgs e);
        void OnKeyDown(KeyEventArgs e);
        void OnLostFocus(EventArgs e);
        void OnLostCapture();
        void Invalidate();
        void PerformLayout();
        Rectangle Bounds { get; set; }
        XtraScrollableControl Owner { get; }
        bool TouchMode { get; }
        bool IsOverlap { get; }
    }

    /// <summary>
    /// None is declared first, so it is the default value.
    /// </summary>
    public enum PanelState { None, Expanding, Collapsing, ForceExpanding, Expand };
    /// <summary>
    /// Handle and IsHandleCreated match the Control members of the same names and types, so a
    /// Control subclass satisfies them without extra code.
    /// </summary>
    public interface ISidePanel {
        SidePanelViewInfo ViewInfo { get; }
        IntPtr Handle { get; }
        bool RaiseOverlayResizeEnter(Control control, Point p);
        bool IsHandleCreated { get; }
        void RefreshResizeZone();
    }

    /// <summary>
    /// Extends INotifyPropertyChanged, so implementers also expose the PropertyChanged event
    /// besides IsChanged and Reset.
    /// </summary>
    public interface IStatefulObject : INotifyPropertyChanged {
        bool IsChanged { get; }
        void Reset();
    }

    public interface ISupportScrollBarColorize {
        Color ForeColor { get; }
        Color MaskColor { get; }
        bool UseMaskColor { get; }
    }

    /// <summary>
    /// Pairs the IsAdvancedMode flag with an AdvancedModeChanged event, so listeners can subscribe
    /// to changes.
    /// </summary>
    public interface ISupportsAdvancedMode {
        bool IsAdvancedMode { get; }
        event EventHandler AdvancedModeChanged;
    }

    public interface ISupportsAutoSize {
        bool Horizontal { get; }
        bool Vertical { get; }
    }

    public interface ISupportsBaselineAlignment {
        Point BaselinePosition { get; }
        bool IsEditable { get; }
        void EnsureViewInfo();
    }

    /// <summary>
    /// CustomizationMode is read-write; the placeholder hyperlink has both a bounds getter and a
    /// point hit test.
    /// </summary>
    public interface ISvgImageBox {
        bool CustomizationMode { get; set; }
        Rectangle GetPlaceholderHyperlinkBounds();
        bool CheckHitInPlaceholderHyperlink(Point point);
    }

	public enum InplaceEditorPostMode {
		Default,
		OnValidation,
		OnValueChanged
	}

	public enum InplaceEditorUpdateMode {
		Immediate,
		Postponed
	}

	public enum ItemHitTestType {
        Precise,
        BoundingBox,
    }

	/// <summary>
	/// Editors is 1 and NavigationAndTabs is 2, so All, written as the literal 3, equals their
	/// union.
	/// </summary>
	[Flags]
	public enum KeyboardNavigationExtensions {
		None = 0,
		Editors = 1,
		NavigationAndTabs = 2,
		All = 3,
	}

	/// <summary>
	/// None is declared last, so default(PickItemsContainerKeyCommandType) is HorzShift, not None.
	/// </summary>
	public enum PickItemsContainerKeyCommandType {
        HorzShift,
        Home,
        End,
        VertShift,
        Number,
        NumPadNumber,
        None
    }

	/// <summary>
	/// Each of these three enums begins with Default, its zero value.
	/// </summary>
	public enum PopupAnimation { Default, None, Office2016, System}
	public enum PopupShadowStyle { Default, Standard, Office2016 }
	public enum PopupWidthMode { Default, UseEditorWidth, ContentWidth }

	public enum PrintImageFormat {
		Bitmap,
		Metafile
	}
    public delegate void QueryUniqueItemIdEventHandler(object sender, QueryUniqueItemIdEventArgs e);
    public enum RatingItemFillPrecision {
        Full,
        Half,
        Exact
    }
    /// <summary>
    /// Each side is one bit; All is the literal 15, the union Left | Right | Top | Bottom.
    /// </summary>
    [Flags]
    public enum RoundedPanelBorder {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        All = 15
    }
    public enum RoundedPanelBorderStyle {
        Default,
        Rectangular,
        None,
        Hidden
    }
	
    public enum ScrollBarDrawMode { Desktop, Combined, TouchMode };

    /// <summary>
    /// The type of scroll bar: vertical or horizontal.
    /// </summary>
    public enum ScrollBarType {Horizontal, Vertical}

	public enum ScrollNotifyAction { MouseMove, Hide, Resize };

    /// <summary>
    /// Explicit values 0 and 1 match the ordinals of ScrollBarType.Horizontal and Vertical, so a
    /// cast between the two enums maps horizontal to horizontal.
    /// </summary>
    public enum ScrollOrientation {
		HorizontalScroll = 0, 
		VerticalScroll = 1
	}

    /// <summary>
    /// Browsable(false) hides Touch from the property grid, but it stays a valid value at run time.
    /// </summary>
    public enum ScrollUIMode {
		Default,
		Desktop,
		[System.ComponentModel.Browsable(false)]
		Touch,
        Fluent
    }
	/// <summary>
	/// Members run in ascending order from v16 (0) to Latest (14), so a relational comparison such
	/// as mode &gt;= v20_1 is true for v20_1 and every member after it.
	/// </summary>
	public enum SettingsCompatibilityMode {
		v16,
		v17_1,
		v17_2,
		v18_1,
		v18_2,
		v19_1,
		v19_2,
		v20_1,
		v20_2,
		v21_1,
		v21_2,
		v22_1,
		v22_2,
		v23_1,
		Latest
	}
	public enum SplitCollapsePanel { None, Panel1, Panel2 }
	public enum SplitFixedPanel { None, Panel1, Panel2 }
	public delegate void SplitGroupPanelCollapsedEventHandler(object sender, SplitGroupPanelCollapsedEventArgs e);
	public delegate void SplitGroupPanelCollapsingEventHandler(object sender, SplitGroupPanelCollapsingEventArgs e);
	public delegate void SplitMovingEventHandler(object sender, SplitMovingEventArgs e);
	public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    /// <summary>
    /// The two attributes hide Mica and Tabbed from the property grid and IntelliSense, but they
    /// remain ordinary values; Default is 0 and None is 1, so None is not the zero value.
    /// </summary>
    public enum SurfaceMaterial {
        Default,
        None,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Mica,
        Acrylic,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Tabbed
    }

    public delegate void SvgImageItemEventHandler(object sender, SvgImageItemEventArgs e);
    public delegate void SvgImageItemMouseEventHandler(object sender, SvgImageItemMouseEventArgs e);
    public enum SvgImageItemRegionType {
        Background,
        Border
    }
    public enum SvgImageItemSelectionMode {
        Default,
        Single,
        Multiple
    }
    /// <summary>
    /// Normal is 0, the absence of every flag, so state.HasFlag(SvgImageItemState.Normal) is always
    /// true; Normal is only detected by comparing the whole value with equality.
    /// </summary>
    [Flags]
    public enum SvgImageItemState {
        Normal = 0,
        Hovered = 1,
        Pressed = 2,
        Selected = 4,
        Disabled = 8
    }
    public delegate void SvgImagePopupMenuShowingEventHandler(object sender, SvgImagePopupMenuShowingEventArgs e);
    public delegate void SvgImageQueryHoveredItemEventHandler(object sender, SvgImageQueryHoveredItemEventArgs e);
    public enum SvgImageSelectionChangeAction {
        Select,
        Unselect,
        Clear
    }
    public delegate void SvgImageSelectionChangingEventHandler(object sender, SvgImageSelectionChangingEventArgs e);
    public enum SvgImageSizeMode {
        Clip,
        Squeeze,
        Stretch,
        Zoom
    }
    public enum TouchScrollBarState {Default, Collapsed, Expanded}

    public enum WindowCornerMode {
        Default,
        DoNotRound,
        Round,
        RoundSmall
    }

    /// <summary>
    /// Members are numbered in declaration order, so UseSegoeUI, declared last, is 7, while
    /// ForceSegoeUI is 6.
    /// </summary>
    public enum WindowsFormsFontBehavior {
        Default,
        UseControlFont,
        UseTahoma,
        UseWindowsFont,
        ForceWindowsFont,
        ForceTahoma,
        ForceSegoeUI,
        UseSegoeUI
    }

	/// <summary>
	/// Follows the (sender, args) event pattern with XtraScrollEventArgs.
	/// </summary>
	public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);
}
