/*
 * Declares shared enums, flag sets, event delegate types and interfaces for the Utils namespace;
 * it holds no executable logic, so its contracts live entirely in member values and signatures.
 * Several flag enums combine single bits with bitwise OR, and some members are precomputed unions
 * of others. Many interfaces come in pairs that refer to each other, such as a pager and its
 * page-navigation client, an animation manager and its listener, and a scale-notification source
 * and its observers. Enum members are stored as integers, so renumbering one changes what any
 * stored or marshalled integer means.
 */
namespace CYMENEX.Utils {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections;
    using CYMENEX.Data;
    using CYMENEX.Utils;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using CYMENEX.Utils.Design;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.DPI;
    using CYMENEX.Utils.Win;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.Windows.Forms.Design;
    using System.Runtime.InteropServices;
    using CYMENEX.Skins;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Each member is a single bit, from bit 5 (32) through bit 8 (256), so borders can be ORed
    /// together and tested one by one; no member is 0, so an empty value prints as "0" rather than
    /// as a name.
    /// </summary>
    [Flags]
    public enum AccentFlags {
        DrawLeftBorder = 1 << 5,
        DrawTopBorder = 1 << 6,
        DrawRightBorder = 1 << 7,
        DrawBottomBorder = 1 << 8,
        /// <summary>
        /// Union of the four border bits, 32 | 64 | 128 | 256 = 480. Because an exact match is
        /// preferred, ToString of 480 gives DrawAllBorders rather than the four separate names.
        /// </summary>
        DrawAllBorders = DrawLeftBorder | DrawTopBorder | DrawRightBorder | DrawBottomBorder
    }

    /// <summary>
    /// There is no [Flags], so each value from 0 to 5 is one state, not a combination;
    /// ACCENT_DISABLED is 0 and is therefore what an uninitialized field holds.
    /// </summary>
    public enum AccentState {
        ACCENT_DISABLED = 0,
        ACCENT_ENABLE_GRADIENT = 1,
        ACCENT_ENABLE_TRANSPARENTGRADIENT = 2,
        ACCENT_ENABLE_BLURBEHIND = 3,
        ACCENT_ENABLE_ACRYLIC = 4,
        ACCENT_INVALID_STATE = 5
    }

    /// <summary>
    /// Has no access modifier, so it is internal. It has four 32-bit fields, since AccentState's
    /// underlying type is int, for 16 bytes in all. C# structs default to sequential layout, so if
    /// it is marshalled to native code the fields keep this order, and reordering or retyping any
    /// of them changes that layout.
    /// </summary>
    struct AccentPolicy {
        public AccentState AccentState;
        /// <summary>
        /// Declared as int rather than the AccentFlags enum, so callers must cast; for example,
        /// (int)AccentFlags.DrawAllBorders stores 480.
        /// </summary>
        public int AccentFlags;
        public int GradientColor;
        public int AnimationId;
    }

    public enum AnchorAlignment {
        Default,
        Top,
        Left,
        Right,
        Bottom
    }

    public enum AnimatedImageLoopMode {
        Default,
        UseSourceImageLoopCount,
        Infinite
    }

    /// <summary>
    /// Each named property is its own power of two, from 1 up to 1024, so any set of unsupported
    /// properties fits in one value. Empty is 0, and because every value contains 0, HasFlag(Empty)
    /// is true for every input; test for "no filter" with == Empty instead.
    /// </summary>
    [Flags]
    public enum AppearanceObjectPropertiesFilterType {
        /// <summary>
        /// All properties support is enabled (no filter).
        /// </summary>
        Empty = 0,
        /// <summary>
        /// The <b>BackColor</b> property is not supported.
        /// </summary>
        BackColor = 1,
        /// <summary>
        /// The <b>BackColor2</b> property is not supported.
        /// </summary>
        BackColor2 = 2,
        /// <summary>
        /// The <b>BorderColor</b> property is not supported.
        /// </summary>
        BorderColor = 4,
        /// <summary>
        /// The <b>Font</b> property is not supported.
        /// </summary>
        Font = 8,
        /// <summary>
        /// The <b>FontSizeDelta</b> property is not supported.
        /// </summary>
        FontSizeDelta = 16,
        /// <summary>
        /// The <b>FontStyleDelta</b> property is not supported.
        /// </summary>
        FontStyleDelta = 32,
        /// <summary>
        /// The <b>ForeColor</b> property is not supported.
        /// </summary>
        ForeColor = 64,
        /// <summary>
        /// The <b>GradientMode</b> property is not supported.
        /// </summary>
        GradientMode = 128,
        /// <summary>
        /// The <b>Image</b> property is not supported.
        /// </summary>
        Image = 256,
        /// <summary>
        /// The <b>Options</b> property is not supported.
        /// </summary>
        Options = 512,
        /// <summary>
        /// The <b>TextOptions</b> property is not supported.
        /// </summary>
        TextOptions = 1024,
        /// <summary>
        /// Precomputed union of the font-related bits: Font 8 + FontSizeDelta 16 + FontStyleDelta
        /// 32 + ForeColor 64 + TextOptions 1024 = 1144. Adding another member later does not change
        /// this value.
        /// </summary>
        HideAllFont = 1144,
        /// <summary>
        /// Union of BackColor 1 + BackColor2 2 + GradientMode 128 = 131; BorderColor (4) is not
        /// part of it.
        /// </summary>
        HideAllBackColor = 131
    }

    public enum BeakPanelBeakLocation {
        Default,
        Top,
        Bottom,
        Left,
        Right
    }

    public enum ColorFormat {
        RGB,
        Hex
    }

    public enum ContextAnchorStyle {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    /// <summary>
    /// Default (0) and None are separate members, so an unset field reads as Default, not None;
    /// ControlAnimationType below follows the same layout.
    /// </summary>
    public enum ContextAnimationType {
        Default,
        None,
        OpacityAnimation,
        OutAnimation,
        SequenceAnimation
    }

    public enum ContextButtonMode {
        Glyph,
        Caption,
        CaptionGlyph
    }

    /// <summary>
    /// Like the other delegates in this file, it takes the raising object as sender plus one
    /// specific event-args type, so events declared with it can only pass that args type to
    /// handlers.
    /// </summary>
    public delegate void ContextButtonToolTipEventHandler(object sender, ContextButtonToolTipEventArgs e);

    public delegate void ContextButtonValueChangedEventHandler(object sender, ContextButtonValueEventArgs e);

    /// <summary>
    /// Values start at 1, so default(ContextItemAlignment), which is 0, matches no named member,
    /// and code reading an unset field has to allow for it. Declaration order does not follow
    /// numeric order: MiddleTop is 3 but is declared after BottomFar, which is 5. String and
    /// designer conversions go through ContextAlignmentEnumConverter instead of the standard enum
    /// converter.
    /// </summary>
    [TypeConverter(typeof(ContextAlignmentEnumConverter))]
    public enum ContextItemAlignment {
        TopNear = 1,
        TopFar = 2,
        BottomNear = 4,
        BottomFar = 5,
        MiddleTop = 3,
        MiddleBottom = 6,
        NearBottom = 7,
        NearTop = 8,
        NearCenter = 9,
        FarBottom = 10,
        FarTop = 11,
        FarCenter = 12,
        CenterNear = 13,
        CenterFar = 14,
        Center = 15,
        [Obsolete("Use TopNear instead."), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        UpperLeft = TopNear,
        [Obsolete("Use BottomNear instead."), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        LowerLeft = BottomNear,
        [Obsolete("Use TopFar instead."), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        UpperRight = TopFar,
        [Obsolete("Use BottomFar instead."), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        LowerRight = BottomFar
    }

    public delegate void ContextItemClickEventHandler(object sender, ContextItemClickEventArgs e);

    /// <summary>
    /// None is 0, so a freshly created result field reads as None.
    /// </summary>
    public enum ContextItemHitTest {
        None,
        Glyph,
        Rating,
        Caption,
        TopPanel,
        BottomPanel,
        CenterPanel,
        TrackLine,
        Thumb,
        ZoomInButton,
        ZoomOutButton
    }

    public enum ContextItemPanel {
        Top,
        Bottom,
        Center,
        Left,
        Right
    }

    public enum ContextItemPosition {
        Near,
        Center,
        Far
    }

    public enum ContextItemState {
        Normal,
        Hot
    }

    public enum ContextItemVisibility {
        Auto,
        Hidden,
        Visible
    }

    public enum ControlAnimationType {
        Default,
        None,
        Slide,
        Fade,
        SlideFade
    }

    /// <summary>
    /// The members use bits 2, 4, 8 and 16 (Children is written 0x010, which is 16); 0 and 1 have
    /// no member, so a zero value means no parts are selected and prints as "0".
    /// </summary>
    [Flags]
    public enum DrawToBitmapFlags {
        NonClient = 0x02,
        Client = 0x04,
        EraseBackground = 0x08,
        Children = 0x010
    }

    public enum EditorShowMode {
        Default,
        MouseDown,
        MouseUp,
        Click,
        MouseDownFocused
    }

    public delegate void FlyoutPanelButtonCheckedEventHandler(object sender, FlyoutPanelButtonCheckedEventArgs e);

    public delegate void FlyoutPanelButtonClickEventHandler(object sender, FlyoutPanelButtonClickEventArgs e);

    public enum FlyoutPanelButtonPanelLocation {
        Default,
        Top, Bottom
    }
    public delegate void FlyoutPanelButtonUncheckedEventHandler(object sender, FlyoutPanelButtonUncheckedEventArgs e);
    public delegate void FlyoutPanelEventHandler(object sender, FlyoutPanelEventArgs e);
    public enum FormatRuleColorScaleMinMaxBehavior {
        Default,
        ColorMinMaxValues,
        ExcludeMinMaxValues
    }
    public delegate void GetLoadingImageEventHandler(object sender, GetLoadingImageEventArgs e);
    public enum GroupElementLocation {
        Default,
        BeforeText,
        AfterText
    }
    public enum GroupStyle {
        Inherited,
        Card,
        Light,
        Title
    }

    /// <summary>
    /// Default is the first member and so is 0, meaning an unset field already holds Default.
    /// String conversion goes through EnumTypeConverter rather than the standard enum converter.
    /// </summary>
    [ResourceFinder(typeof(ResFinder), "PropertyNamesRes")]
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum HKeyPrefix {
        /// <summary>
        /// Parents the value of this property from its owner object.
        /// </summary>
        Default,
        /// <summary>
        /// Ignores hot key prefixes.
        /// </summary>
        None,
        /// <summary>
        /// Shows the hot key prefix. That is, the text after '&amp;' is underlined.
        /// </summary>
        Show,
        /// <summary>
        /// Suppresses display of the hot key prefix for text display.
        /// </summary>
        Hide
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    /// <summary>
    /// AnchorElement returns another IAnchored, so anchors can form a chain; code that follows it
    /// repeatedly has to stop on null or on an element it has already seen.
    /// </summary>
    public interface IAnchored {
        Rectangle AnchorBounds { get; }
        IAnchored AnchorElement { get; }
        AnchorAlignment AnchorAlignment { get; }
        int AnchorIndent { get; }
        Point AnchorOffset { get; }
        Rectangle Bounds { get; }
        bool IsRightToLeft { get; }
    }

    /// <summary>
    /// The manager and its listener declare DrawFrame with the same GraphicsCache and bounds
    /// parameters, while the listener also gets Invalidate and OnEndAnimation; RunAnimation takes
    /// the source and target images, their indices and a right-to-left flag.
    /// </summary>
    public interface IAnimationManager {
        void SetListener(IAnimationManagerListener listener);
        void DrawFrame(GraphicsCache cache, Rectangle bounds);
        void RunAnimation(Image from, Image to, int indexFrom, int indexTo, bool animateRightToLeft);
    }

    public interface IAnimationManagerListener {
        void Invalidate();
        void OnEndAnimation();
        void DrawFrame(GraphicsCache cache, Rectangle bounds);
    }
    public interface IAppearanceDefaultFontProvider {
        Font DefaultFont { get; set; }
    }

    /// <summary>
    /// ComVisible(false) keeps this public interface out of COM exposure even if the assembly as a
    /// whole is COM-visible.
    /// </summary>
    [ComVisible(false)]
    public interface IAppearanceOwner {
        bool IsLoading { get; }
    }
    public interface IAsyncImageItemViewInfo {
        ImageLoadInfo ImageInfo { get; set; }
        Rectangle ImageContentBounds { get; }
    }
    public interface IAsyncImageLoaderClient {
        void AddAnimation(ImageLoadInfo info);
        void ForceItemRefresh(ImageLoadInfo info);
        /// <summary>
        /// Returns the args type rather than void, so the caller reads the outcome from the
        /// returned object.
        /// </summary>
        ThumbnailImageEventArgs RaiseGetThumbnailImage(ThumbnailImageEventArgs e);
        Image RaiseGetLoadingImage(GetLoadingImageEventArgs e);
        Control Control { get; }
    }
    public interface IComponentProperty {
        object Owner { get; }
        string PropertyName { get; }
    }

    /// <summary>
    /// Change callbacks here pass the property name with old and new values typed as object, so
    /// value-type values arrive boxed; compare them with Equals, since == on object compares
    /// references.
    /// </summary>
    public interface IContextItemChanged {
        void OnItemChanged(string propertyName, object oldValue, object newValue);
    }
    public interface IContextItemCollectionOptionsOwner {
        void OnOptionsChanged(string propertyName, object oldValue, object newValue);
        int ChangeIndex { get; set; }
        ContextAnimationType AnimationType { get; }
    }
    /// <summary>
    /// Shares the settable ChangeIndex with IContextItemCollectionOptionsOwner, but also receives
    /// the changed ContextItem and a collection-level change callback.
    /// </summary>
    public interface IContextItemCollectionOwner {
        void OnItemChanged(ContextItem item, string propertyName, object oldValue, object newValue);
        void OnCollectionChanged();
        bool IsDesignMode { get; }
        bool IsRightToLeft { get; }
        int ChangeIndex { get; set; }
    }
    public interface IDPIAwareImage {
        int ImageID { get; }
    }
    public interface IDPIAwareImageOwner {
        int GetImageID(IDPIAwareImage image);
        Image GetImage(IDPIAwareImage image);
    }
    /// <summary>
    /// The out modifier makes the interface covariant: an IDXGalleryImageInfo&lt;Image&gt; can be
    /// used where IDXGalleryImageInfo&lt;object&gt; is expected, which is allowed because T is
    /// limited to reference types.
    /// </summary>
    public interface IDXGalleryImageInfo<out T> : IImageInfo<T> where T : class {
        string Uri { get; set; }
    }
    public interface IDXImageUriClient {
        bool SupportsLookAndFeel { get; }
        bool SupportsGlyphSkinning { get; }
        CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
        void SetGlyphSkinningValue(bool value);
        bool IsDesignMode { get; }
    }
    interface IDxImageUriProvider {
        DxImageUri ImageUri { get; }
    }
    /// <summary>
    /// The constraint T : IImageInfo&lt;object&gt; also accepts types such as
    /// IImageInfo&lt;Image&gt;, because IImageInfo is covariant and Image is a class. AddRange
    /// takes a non-generic ICollection, so the item types it receives are not checked at compile
    /// time.
    /// </summary>
    public interface IEditableCollection<out T> : IEnumerable<T>, IEnumerable where T : IImageInfo<object> {
        void AddRange(ICollection items);
        void RemoveAt(int index);
        T GetItem(int index);
        T GetItem(string name);
    }

    /// <summary>
    /// The converter is named by an assembly-qualified string rather than typeof, so this assembly
    /// needs no compile-time reference to the design assembly; the type is looked up by name only
    /// when a converter is requested.
    /// </summary>
    [TypeConverter("CYMENEX.Utils.Design.FlyoutPanelTypeConverter, CYMENEX.Design, Culture=neutral")]
    public interface IFlyoutPanel {
        void ShowBeakForm(Point loc, bool immediate, Control ownerControl);
        /// <summary>
        /// Unlike the shorter overload, this one adds an offset and a popup controller, whose
        /// AllowCloseOnMouseMove receives the form bounds and pointer position.
        /// </summary>
        void ShowBeakForm(Point loc, bool immediate, Control ownerControl, Point offset, IFlyoutPanelPopupController controller);
        void HideBeakForm(bool immediate);
        bool IsPopupOpen { get; }

        FlyoutPanelOptions Options { get; }
        BeakPanelOptions OptionsBeakPanel { get; }
    }

    public interface IFlyoutPanelPopupController {
        bool AllowCloseOnMouseMove(Rectangle formBounds, Point pt);
    }

    /// <summary>
    /// Adds SetContext to the base controller; code holding only IFlyoutPanelPopupController must
    /// type-test for this interface before calling it.
    /// </summary>
    public interface IFlyoutPanelPopupControllerEx : IFlyoutPanelPopupController {
        void SetContext(FlyoutPanelPopupControllerContext context);
    }

    public interface IFocusablePopupForm {
        bool AllowFocus { get; }
    }
    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly, as are
    /// IDxImageUriProvider, IImageOptionsCollection and SuperToolTipItemType.
    /// </summary>
    interface IHtmlToolTipItemInfo {
        string Text { get; }
        object Image { get; }
        bool HasImage { get; }
        bool IsSeparator { get; }
        ToolTipItemType ItemType { get; }
        ToolTipIconSizeEx IconSize { get; }
        VertAlignment VAlignment { get; }
        HorzAlignment HAlignment { get; }
    }

    public interface IImageAnimationProviderListener {
        Image Image { get; }
        Control OwnerControl { get; }
        Control AnimatedControl { get; }
        Rectangle ImageBounds { get; }
        bool IsDesignMode { get; }
        bool CanAnimate { get; }
    }
    /// <summary>
    /// IComponent itself extends IDisposable, so implementations can be placed in a component
    /// container, which disposes them along with the container. GetImage is overloaded for an int
    /// id and a string key.
    /// </summary>
    public interface IImageCollection : IComponent, IDisposable {
        Size ImageSize { get; }
        int ImageCount { get; }
        bool IsScaled { get; }
        void AddImage(Image image);
        void AddImage(Image image, string name);
        void AddImageStrip(Image image);
        void Clear();
        void BeginUpdate();
        void EndUpdate();
        Image GetImage(int imageID);
        Image GetImage(string imageKey);
        void AddRange(IEnumerable<ImageInfo> images);
        bool Remove(ImageInfo imageInfo);
        ReadOnlyCollection<ImageInfo> GetImageList();
    }
    public interface IImageCollectionBase {
        void ClearImages();
        int ImageCount { get; }
        IEnumerable<IImageInfo<object>> GetImageInfo();
        void Add(IImageInfo<object> item);
        void Remove(IImageInfo<object> item);
    }
    public interface IImageCollectionHelper {
        Control OwnerControl { get; }
    }
    /// <summary>
    /// Both type parameters are covariant, and TInfo must be an IImageInfo&lt;TImage&gt;, so the
    /// info objects yield images of the collection's image type. Each GetImage overload takes an
    /// index or a name, plus an optional size and colorization mode that are null when omitted;
    /// ScaledImageSize is read-only, next to the settable ImageSize and the nullable
    /// ForcedScaleFactor.
    /// </summary>
    public interface IImageCollection<out TImage, out TInfo> : IImageCollectionBase, IEnumerable<TImage>, IComponent, IDisposable
        where TImage : class
        where TInfo : IImageInfo<TImage> {
        event EventHandler Changed;
        IEditableCollection<TInfo> ImageInfos { get; }
        Size ImageSize { get; set; }
        Size ScaledImageSize { get; }
        float? ForcedScaleFactor { get; set; }
        ImageInfoCreator InfoCreator { get; }
        int Count { get; }
        Image GetImage(int index, Size? size = null, SvgImageColorizationMode? imageColorizationMode = null);
        Image GetImage(int index, ISvgPaletteProvider palette, Size? size = null, SvgImageColorizationMode? imageColorizationMode = null);
        Image GetImage(string name, Size? size = null, SvgImageColorizationMode? imageColorizationMode = null);
        Image GetImage(string name, ISvgPaletteProvider palette, Size? size = null, SvgImageColorizationMode? imageColorizationMode = null);
        void Clear();
    }
    /// <summary>
    /// Bitmap is a settable object, while Image is a read-only getter of type T; Kind uses
    /// ImageCollectionItemKind to tell Empty, Raster and Vector apart, and RenderBitmap produces a
    /// raster Image at a requested size through a palette provider.
    /// </summary>
    public interface IImageInfo<out T> where T : class {
        ImageCollectionItemKind Kind { get; set; }
        string Name { get; set; }
        object Bitmap { get; set; }
        T Image { get; }
        Image RenderBitmap(Size size, ISvgPaletteProvider paletteProvider);
    }
    public interface IImageListOwner {
        object Images { get; }
    }
    interface IImageOptionsCollection {
        ImageOptions DefaultOptions { get; }
        bool AllowDisableSvgImageSizeProperty { get; }
    }
#pragma warning disable 1591
    /// <summary>
    /// From here until the matching restore, warning 1591, raised for a public member with no XML
    /// doc comment, is switched off; the interfaces declared after the restore are checked again.
    /// </summary>
    public interface IImagePreviewSupports {
        Image CreatePreview();
    }
    public interface IImageSource {
        ReadOnlyCollection<Image> GetImageList();
    }
    public interface IKeyboardActiveObject {
        bool IsSelected { get; }
        Rectangle Bounds { get; }
        SkinElementInfo GetSkinElementInfo();
    }
    public interface IKeyboardSelectionClient {
        void InitSelectedItem();
        void Invalidate();
        bool Focused { get; }
        IKeyboardActiveObject KeyboardActiveObject { get; }
    }
    public interface ILockService {
        bool CanChangeComponents(ICollection components);
        bool CanDeleteComponents(ICollection components);
    }
    public interface ILogicalOwner {
        IEnumerable<Component> GetLogicalChildren();
    }
    public interface IMouseWheelScrollClient {
        void OnMouseWheel(MouseWheelScrollClientArgs e);
        bool PixelModeHorz { get; }
        bool PixelModeVert { get; }
    }
    public interface IMouseWheelScrollClientEx : IMouseWheelScrollClient {
        int GetRemoteScrollDelay();
    }
    /// <summary>
    /// Pager and client refer to each other: this one exposes PageNavigationClient, and
    /// ISupportPageNavigation exposes Pager, both settable, so the two links are set separately.
    /// </summary>
    public interface IPagerControl {
        ISupportPageNavigation PageNavigationClient { get; set; }
        event EventHandler<CustomizePagerItemEventArgs> CustomizePagerItem;
        void Update();
    }
    public interface IProjectImageInfo<out T> : IImageInfo<T> where T : class {
        Type ResourceType { get; set; }
        string ResourceName { get; set; }
    }
    public interface IProjectReferenceImageInfo<out T> : IImageInfo<T> where T : class {
        string AssemblyName { get; set; }
        string ManifestResourceName { get; set; }
    }
    /// <summary>
    /// Many members match System.Windows.Forms.Control members (Handle, IsHandleCreated, Parent,
    /// Dock, Size, MinimumSize, MaximumSize), so a Control subclass satisfies them implicitly and
    /// only needs to supply the rest.
    /// </summary>
    public interface IResizableNavigationControl {
        bool IsHandleCreated { get; }
        IntPtr Handle { get; }
        bool IsRightToLeftLayout { get; }
        Control Parent { get; }
        DockStyle Dock { get; }
        Padding ContentMargin { get; }
        /// <summary>
        /// Message is a struct passed by value, so changes an implementation makes to it, such as
        /// setting Result, are not seen by the caller.
        /// </summary>
        void DrawNCArea(IntPtr handle, Message m);
        Rectangle HorzSplitterRect { get; }
        bool Expanded { get; set; }
        bool ShouldUpdatePosition { get; }
        int GetCollapsedWidth();
        void OnEndResizing();
        Size MinimumSize { get; set; }
        Size MaximumSize { get; set; }
        bool SuppressUpdateSize { get; }
        Size Size { get; set; }
    }

    public interface IScaleComponentNotification {
        Control Parent { get; }
        SizeF ScaleFactor { get; }
        ScaleHelper ScaleHelper { get; }
        ScaleControlNotificationAction Action { get; }
    }

    /// <summary>
    /// Observer side of the scale notifications: subscribers receive IScaleComponentNotification
    /// values through the standard IObserver OnNext, OnError and OnCompleted methods.
    /// </summary>
    public interface IScaleComponentNotificationClient : IObserver<IScaleComponentNotification> {
        Control Container { get; }
    }

    /// <summary>
    /// Observable side: the two notify methods line up with the two ScaleControlNotificationAction
    /// members, Scale and DpiChanged. Subscribe returns an IDisposable per subscriber, separate
    /// from disposing the source itself.
    /// </summary>
    public interface IScaleComponentNotificationSource : IObservable<IScaleComponentNotification>, IDisposable {
        void NotifyScaleControl(Control parent, ScaleHelper scaleHelper);
        void NotifyDpiChanged(Control parent, ScaleHelper scaleHelper);
    }

    public interface ISearchControl {
        bool Focus();
        void SetFilter(string text);
    }
    public interface ISearchControlClient {
        void SetSearchControl(ISearchControl searchControl);
        /// <summary>
        /// These attributes hide CreateSearchProvider from IntelliSense and from browsers that
        /// respect DXBrowsable, while leaving it callable.
        /// </summary>
        [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        SearchControlProviderBase CreateSearchProvider();
        void ApplyFindFilter(SearchInfoBase searchInfo);
        bool IsAttachedToSearchControl { get; }
    }
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISearchControlColumnsClient : ISearchControlClient {
        IEnumerable Columns { get; }
    }
#pragma warning restore 1591
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISearchControlColumnsProvider {
        IEnumerable Columns { get; }
    }
    [DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISearchControlCriteriaProvider : IDisposable {
        SearchInfoBase GetCriteriaInfo(SearchControlQueryParamsEventArgs args);
    }
    public interface ISkinElementDataProvider {
        SkinProductId ProductId { get; }
        string ElementName { get; }
    }

    /// <summary>
    /// The type parameter ties the value CalcHitInfo returns to what DoStartDragging accepts, and
    /// the class constraint lets CalcHitInfo return null.
    /// </summary>
    public interface IStartDragControllerClient<THitInfo> where THitInfo : class {
        bool IsDraggableElement(Point point);
        THitInfo CalcHitInfo(Point point);
        void DoStartDragging(THitInfo hitInfo);
    }
    public interface ISupportAppearanceObjectPropertiesFilter {
        /// <summary>
        /// Collections from TypeDescriptor.GetProperties are read-only, so filtering means building
        /// and returning a new PropertyDescriptorCollection rather than removing items from the
        /// argument.
        /// </summary>
        PropertyDescriptorCollection FilterPropertyDescriptorCollection(ITypeDescriptorContext context, PropertyDescriptorCollection properties);
    }
    /// <summary>
    /// Exposes three separate rectangles (display, activation and draw bounds), and Redraw is
    /// overloaded for the whole area or a given rectangle.
    /// </summary>
    public interface ISupportContextItems {
        ContextItemCollection ContextItems { get; }
        ContextItemCollectionOptions Options { get; }
        Rectangle DisplayBounds { get; }
        Rectangle ActivationBounds { get; }
        Rectangle DrawBounds { get; }
        void Redraw();
        void Redraw(Rectangle rect);
        void Update();
        Control Control { get; }
        CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
        ItemLocation GetGlyphLocation(ContextButton btn);
        ItemHorizontalAlignment GetGlyphHorizontalAlignment(ContextButton btn);
        ItemVerticalAlignment GetGlyphVerticalAlignment(ContextButton btn);
        ItemHorizontalAlignment GetCaptionHorizontalAlignment(ContextButton btn);
        ItemVerticalAlignment GetCaptionVerticalAlignment(ContextButton btn);
        int GetGlyphToCaptionIndent(ContextButton btn);
        bool CloneItems { get; }
        void RaiseCustomizeContextItem(ContextItem item);
        void RaiseContextItemClick(ContextItemClickEventArgs e);
        void RaiseCustomContextButtonToolTip(ContextButtonToolTipEventArgs e);
        bool DesignMode { get; }
        bool ShowOutsideDisplayBounds { get; }
    }
    public interface ISupportContextItemsCursor {
        void SetCursor(Cursor cursor);
    }
    public interface ISupportPageNavigation {
        IPagerControl Pager { get; set; }
        /// <summary>
        /// CurrentPage is settable and PageCount read-only; GetPage takes an int index and returns
        /// object, so callers cast to the page type they expect.
        /// </summary>
        int CurrentPage { get; set; }
        int PageCount { get; }
        object GetPage(int index);
    }
    public interface ISupportToolTipsForm {
        bool ShowToolTipsWhenInactive { get; }
        bool ShowToolTipsFor(Form form);
    }
    public interface ISupportsHighDPI {
        int[] GetSupportedDPIList();
    }
    public interface ISupportsListArrange {
        void Arrange();
    }
    /// <summary>
    /// Kept out of COM exposure like IAppearanceOwner; the Ex and WhithNcArea variants below extend
    /// it, so a client implementing them is also treated as a plain IToolTipControlClient.
    /// </summary>
    [ComVisible(false)]
    public interface IToolTipControlClient {
        ToolTipControlInfo GetObjectInfo(Point point);
        bool ShowToolTips { get; }
    }
    public interface IToolTipControlClientWhithNcArea : IToolTipControlClient {
        bool ContainsPoint(Point screenPoint);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IToolTipControllerInternal {
        void RequestActiveObjectInfo(ToolTipControllerGetActiveObjectInfoEventArgs e);
    }
    public interface IToolTipControlClientEx : IToolTipControlClient {
        void OnBeforeShow(ToolTipControllerShowEventArgs e);
    }
    public interface IToolTipWindowEx : IToolTipWindow, IDisposable {
        Control ContentControl { get; }
    }
    /// <summary>
    /// Explicitly internal, so only code in this assembly can implement or use it.
    /// </summary>
    internal interface IWorkspaceSerializeHelper {
        WorkspaceManagerSerializer Owner { get; }
    }
    public interface IWorkspace {
        string Name { get; }
        string Path { get; set; }
        object SerializationData { get; }
    }
    public interface IXtraDragControllerClient<TDragObject> where TDragObject : class {
        /// <summary>
        /// Returns void and fills a drag object supplied by the caller, so the caller creates that
        /// object and the implementation only updates it.
        /// </summary>
        void CalcDragObject(Point point, TDragObject dragObject);
        void GiveFeedback(TDragObject dragObject);
        bool AllowDragDrop(TDragObject dragObject);
        void DoDragDrop(TDragObject dragObject);
    }
    public interface IXtraSerializableChildren {
        string Name { get; }
    }
    public delegate void ImageCollectionGetImageSizeEventHandler(object sender, ImageCollectionGetImageSizeEventArgs e);

    /// <summary>
    /// Empty is 0, so an unset kind reads as Empty rather than Raster or Vector.
    /// </summary>
    public enum ImageCollectionItemKind {
        Empty,
        Raster,
        Vector
    }
    public delegate void ImageCollectionResolveImageEventHandler(object sender, ImageCollectionResolveImageEventArgs e);

    public enum ImageContentAnimationType {
        Expand,
        SegmentedFade,
        Slide,
        Push,
        None
    }
    /// <summary>
    /// Owner is a settable IDPIAwareImageOwner, and LoadImage takes an IDPIAwareImage whose ImageID
    /// identifies the image to load.
    /// </summary>
    public interface ImageLocator {
        InnerImage LoadImage(IDPIAwareImage awareImage);
        bool IsLocal { get; }
        IDPIAwareImageOwner Owner { get; set; }
    }
    public delegate void ImageOptionsChangedEventHandler(object sender, ImageOptionsChangedEventArgs args);
    public delegate void ImageOptionsChangingEventHandler(object sender, ImageOptionsChangingEventArgs args);
    public delegate void ImageOptionsCollectionItemChangedEventHandler(object sender, ImageOptionsCollectionItemChangedEventArgs e);
    public delegate void ImageOptionsCollectionItemChangingEventHandler(object sender, ImageOptionsCollectionItemChangingEventArgs e);
    public delegate void ImageUriChangedEventHandler(object sender, ImageUriChangedEventArgs e);
    public enum InformationPanelControlHitTest {
        None,
        Content,
        CloseButton
    }
    /// <summary>
    /// Values are set explicitly from 0 to 3, so reordering the declarations would not change them.
    /// </summary>
    public enum InformationPanelViewStyle {
        /// <summary>
        /// Use the in-built settings.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Use the settings aimed for notifying about critical errors.
        /// </summary>
        Critical = 1,
        /// <summary>
        /// Use the settings for notifying about warnings.
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Use the settings for notifying about infomational messages.
        /// </summary>
        Information = 3
    }
    public delegate void ItemCollectionChangedEventHandler(object sender, ItemCollectionChangedEventArgs e);
    public enum Locations {
        Default,
        Left,
        Right,
        Top,
        Bottom
    }
    public delegate void PropertyCancelEventHandler(object sender, PropertyCancelEventArgs ea);
    public enum RoundMode {
        Up,
        Down
    }
    /// <summary>
    /// Two actions, matching the two notify methods on IScaleComponentNotificationSource.
    /// </summary>
    public enum ScaleControlNotificationAction {
        Scale,
        DpiChanged
    }
    public enum SharedImageCollectionImageSizeMode {
        UseCollectionImageSize, UseImageSize
    }
    enum SuperToolTipItemType {
        Item,
        Title,
        Separator
    }
    /// <summary>
    /// Default (0) and None are distinct, so an unset field is Default; the trailing comma after
    /// None is legal C# and adds no member.
    /// </summary>
    public enum SvgImageColorizationMode {
        Default,
        Full,
        CommonPalette,
        None,
    }
    public delegate void ThumbnailImageEventHandler(object sender, ThumbnailImageEventArgs e);
    /// <summary>
    /// Default is 0, so an unset anchor field holds Default rather than Cursor or Object.
    /// </summary>
    public enum ToolTipAnchor {
        Default,
        Cursor,
        Object
    }
}
