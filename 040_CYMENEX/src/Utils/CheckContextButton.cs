/*
 * Defines a checkable context button with its view info and painter, a graphics-args class for a
 * context item collection, and a track bar context button. CheckContextButton stores a Checked
 * flag and checked and hover-checked images through typed image options. The view info it creates
 * keeps its own copy of Checked, picks one of four glyphs from the checked and hovered state, and
 * toggles the item when a click lands inside the content bounds. TrackBarContextButton holds an
 * integer range, a value and an optional middle tick, and its setters keep Minimum at or below
 * Maximum and Middle strictly inside the range. Checked and the track button's value, range and
 * flag setters all ignore unchanged values and report the old and new value through OnItemChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using CYMENEX.Utils.MVVM;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors;
namespace CYMENEX.Utils
{
    #region CheckContextButton
    /// <summary>
    /// Context button with a two-state Checked flag. It adds separate images for the checked and
    /// hovered-checked states on top of the base button's normal and hover glyphs.
    /// </summary>
    public class CheckContextButton : ContextButtonBase
    {
        bool isChecked;
        public CheckContextButton()
        {
        }
        /// <summary>
        /// Copies the checked state and both checked images from another item after the base copy.
        /// If the source is not a CheckContextButton, only the base properties are copied.
        /// </summary>
        protected override void AssignProperties(ContextItem item)
        {
            base.AssignProperties(item);
            CheckContextButton checkBtn = item as CheckContextButton;
            if (checkBtn == null) return;
            Checked = checkBtn.Checked;
            CheckedGlyph = checkBtn.CheckedGlyph;
            HoverCheckedGlyph = checkBtn.HoverCheckedGlyph;
        }
        [DXCategory("Appearance")]
        [DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Returning early on an equal value keeps OnItemChanged from firing for no-op
                // assignments, such as setting true twice.
                if (Checked == value) return;
                bool oldValue = Checked;
                isChecked = value;
                OnItemChanged("Checked", oldValue, Checked);
            }
        }

        /// <summary>
        /// Hides the base collection behind a typed view. The 'as' cast yields the collection
        /// created by CreateImageOptionsCollection below, or null if the base holds some other
        /// type.
        /// </summary>
        [DXCategory("Appearance")]
        [Description("Provides access to image-related settings for each CheckContextButton visual state - Normal, Hovered, Checked, HoveredChecked.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new CheckContextButtonImageOptionsCollection ImageOptionsCollection { get { return base.ImageOptionsCollection as CheckContextButtonImageOptionsCollection; } }
        protected override ContextItemImageOptionsCollection CreateImageOptionsCollection()
        {
            return new CheckContextButtonImageOptionsCollection(this);
        }
        [DXCategory("Appearance")]
        [Description("Provides access to all properties related to the CheckContextButton icon.")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new CheckContextButtonImageOptions ImageOptions { get { return base.ImageOptions as CheckContextButtonImageOptions; } }
        /// <summary>
        /// The image options are built on top of the typed collection, so the checked images set
        /// through them are stored there.
        /// </summary>
        protected override ContextItemImageOptions CreateImageOptions() { return new CheckContextButtonImageOptions(ImageOptionsCollection); }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DXCategory("Appearance")]
        [DefaultValue(null)]
        [Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        public Image CheckedGlyph { get { return this.ImageOptions.CheckedImage; } set { this.ImageOptions.CheckedImage = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DXCategory("Appearance")]
        [DefaultValue(null)]
        [Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        public Image HoverCheckedGlyph { get { return this.ImageOptions.HoverCheckedImage; } set { this.ImageOptions.HoverCheckedImage = value; } }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Caption { get; set; }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DefaultBoolean AllowHtmlText { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color HyperLinkColor { get; set; }

        /// <summary>
        /// True when a raster checked image is set or when any SVG image is set. An SVG image
        /// counts for every state, because the glyph getters render it with a state palette.
        /// </summary>
        [Browsable(false)]
        public bool HasCheckedGlyph
        {
            get
            {
                return CheckedGlyph != null || ImageOptions.CheckedImage != null || ImageOptions.HasSvgImage;
            }
        }

        /// <summary>
        /// Same test as HasCheckedGlyph, but for the hover-checked raster image; an SVG image also
        /// makes it true.
        /// </summary>
        [Browsable(false)]
        public bool HasHoverCheckedGlyph
        {
            get
            {
                return HoverCheckedGlyph != null || ImageOptions.HoverCheckedImage != null || ImageOptions.HasSvgImage;
            }
        }
        /// <summary>
        /// An SVG image takes priority and is rendered with the palette for the Selected object
        /// state from the given skin provider. Otherwise the raster checked image is returned,
        /// which may be null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image GetActualCheckedGlyph(ISkinProvider provider = null)
        {
            if (ImageOptions.HasSvgImage)
                return ImageOptions.GetImage(SvgPaletteHelper.GetSvgPalette(provider, ObjectState.Selected));
            return ImageOptions.CheckedImage ?? CheckedGlyph;
        }
        /// <summary>
        /// Uses the same Selected-state palette as GetActualCheckedGlyph, so with SVG the checked
        /// and hover-checked results are rendered alike. Only the raster path differs, returning
        /// HoverCheckedImage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image GetActualHoverCheckedGlyph(ISkinProvider provider = null)
        {
            if (ImageOptions.HasSvgImage)
                return ImageOptions.GetImage(SvgPaletteHelper.GetSvgPalette(provider, ObjectState.Selected));
            return ImageOptions.HoverCheckedImage ?? HoverCheckedGlyph;
        }
        protected internal override ContextItemViewInfo CreateViewInfo(ContextItemCollectionViewInfo collectionViewInfo)
        {
            return new CheckContextButtonViewInfo(this, collectionViewInfo);
        }

        /// <summary>
        /// Binds a command object: the first delegate subscribes Click to the command's execute
        /// action, and the second derives Checked from the command's can-execute delegate. The
        /// returned IDisposable comes from CommandHelper.Bind.
        /// </summary>
        public override IDisposable BindCommand(object command, Func<object> queryCommandParameter = null)
        {
            return CommandHelper.Bind(this, (button, execute) =>
            {
                button.Click += (s, e) => execute();
            },
            (button, canExecute) => { button.Checked = (!((bool)canExecute.DynamicInvoke())); },
            command,
            queryCommandParameter);
        }

        /// <summary>
        /// Same wiring as the object overload, but the command is chosen by an expression evaluated
        /// against the given source.
        /// </summary>
        public override IDisposable BindCommand(Expression<Action> commandSelector, object source, Func<object> queryCommandParameter = null)
        {
            return CommandHelper.Bind(this, (button, execute) =>
            {
                button.Click += (s, e) => execute();
            }
              ,
            (button, canExecute) => { button.Checked = (!((bool)canExecute.DynamicInvoke())); },
            commandSelector, source, queryCommandParameter);
        }

        /// <summary>
        /// Generic overload for commands with a typed parameter. When no parameter provider is
        /// given, the wrapper lambda passes default(T) instead of calling a null delegate.
        /// </summary>
        public override IDisposable BindCommand<T>(Expression<Action<T>> commandSelector, object source, Func<T> queryCommandParameter = null)
        {
            return CommandHelper.Bind<CheckContextButton, T>(this, (button, execute) =>
            {
                button.Click += (s, e) => execute();
            }
              ,
            (button, canExecute) => { button.Checked = (!((bool)canExecute.DynamicInvoke())); },
            commandSelector, source, () => queryCommandParameter != null ? queryCommandParameter() : default(T));

        }
    }
    #endregion CheckContextButton

    #region CheckContextButtonViewInfo
    /// <summary>
    /// Per-layout state for a CheckContextButton. It keeps its own Checked copy and lazily loads
    /// default skin glyphs for the unchecked, hovered, checked and hover-checked states.
    /// </summary>
    public class CheckContextButtonViewInfo : ContextButtonViewInfoBase
    {
        /// <summary>
        /// The four default-glyph fields are filled on first access from the skin and then reused
        /// for the lifetime of this view info.
        /// </summary>
        Image defaultGlyph;
        Image defaultCheckedGlyph;
        Image defaultHoverCheckedGlyph;
        Image defaultHoverGlyph;
        public CheckContextButtonViewInfo(CheckContextButton owner, ContextItemCollectionViewInfo collectionViewInfo)
            : base(owner, collectionViewInfo)
        {
            // Captures the item's state at creation so the first GetActualGlyph matches the item
            // before any layout pass.
            Checked = owner.Checked;
        }
        /// <summary>
        /// Reports the cached layout as current only while the copied Checked still equals the
        /// item's Checked. Toggling the item from code therefore makes this return false.
        /// </summary>
        protected override bool CheckViewInfoCore(Rectangle bounds)
        {
            return Checked == CheckItem.Checked;
        }

        /// <summary>
        /// Runs the base layout first, then re-syncs the copied Checked with the item so
        /// CheckViewInfoCore holds again.
        /// </summary>
        public override void CalcViewInfo(Rectangle bounds)
        {
            base.CalcViewInfo(bounds);
            Checked = CheckItem.Checked;
        }
        /// <summary>
        /// Fetches one image by index from the context-item check box skin element. The default
        /// glyph properties below pass the indexes 0, 1, 4 and 5.
        /// </summary>
        Image GetCheckButtonSkinImage(int index)
        {
            return GetSkinElementImage(EditorsSkins.SkinContextItemCheckBox, index, false);
        }
        /// <summary>
        /// The whole content area is the glyph, so CalcHitInfo treats any hit in the content as a
        /// glyph hit.
        /// </summary>
        protected internal override Rectangle GlyphBounds { get { return ContentBounds; } }
        protected internal override Image DefaultGlyph
        {
            get
            {
                // Null means not yet loaded. If the skin returns null, it is fetched again on the
                // next access.
                if (defaultGlyph == null)
                {
                    defaultGlyph = GetCheckButtonSkinImage(0);
                }
                return defaultGlyph;
            }
        }
        protected internal virtual Image DefaultCheckedGlyph
        {
            get
            {
                if (defaultCheckedGlyph == null)
                {
                    defaultCheckedGlyph = GetCheckButtonSkinImage(4);
                }
                return defaultCheckedGlyph;
            }
        }
        /// <summary>
        /// Scaling is allowed only when the base allows it and the item has its own glyph.
        /// </summary>
        protected override bool AllowScale()
        {
            return base.AllowScale() && Item.HasGlyph;
        }
        /// <summary>
        /// Uses an image registered under "ItemChecked" for the Normal state if there is one, and
        /// otherwise the skin's default checked glyph.
        /// </summary>
        protected internal virtual Image CheckedGlyph
        {
            get
            {
                return GetImageFromImageOptionsCollection("ItemChecked", ObjectState.Normal) ?? DefaultCheckedGlyph;
            }
        }
        protected internal override void CalcBestSize()
        {
            base.CalcBestSize();
            // The base best size is enlarged by the padding, and that result replaces Size.
            this.Size = GetSizeWithPadding(Size);
        }
        protected internal virtual Image DefaultHoverCheckedGlyph
        {
            get
            {
                if (defaultHoverCheckedGlyph == null)
                {
                    defaultHoverCheckedGlyph = GetCheckButtonSkinImage(5);
                }
                return defaultHoverCheckedGlyph;
            }
        }
        protected internal override Image DefaultHoverGlyph
        {
            get
            {
                if (defaultHoverGlyph == null)
                {
                    defaultHoverGlyph = GetCheckButtonSkinImage(1);
                }
                return defaultHoverGlyph;
            }
        }
        /// <summary>
        /// Asks the collection with the key "ItemHoverChecked", passing "ItemChecked" as the second
        /// key, for the Hot state. If neither yields an image, the skin default is used.
        /// </summary>
        protected internal virtual Image HoverCheckedGlyph
        {
            get
            {
                return GetImageFromImageOptionsCollection("ItemHoverChecked", "ItemChecked", ObjectState.Hot) ?? DefaultHoverCheckedGlyph;
            }
        }

        protected override ContextItemPainter CreatePainter()
        {
            return new CheckContextButtonPainter(this);
        }

        /// <summary>
        /// Layout-side copy of the item's Checked, read by GetActualGlyph. It is written in the
        /// constructor, in CalcViewInfo and on a glyph click.
        /// </summary>
        public bool Checked { get; set; }
        public CheckContextButton Button { get { return (CheckContextButton)Item; } }
        protected CheckContextButton CheckItem { get { return (CheckContextButton)Item; } }
        /// <summary>
        /// Only a click whose hit test is Glyph toggles the state; the base click handling runs
        /// either way. Both the item and the local copy are set, so the item's setter raises its
        /// change notification and CheckViewInfoCore stays true.
        /// </summary>
        public override void OnItemClick(System.Windows.Forms.MouseEventArgs e)
        {
            if (HitInfo.HitTest == ContextItemHitTest.Glyph)
                CheckItem.Checked = Checked = (!Checked);
            base.OnItemClick(e);
        }
        /// <summary>
        /// Chooses one of four glyphs: checked and not hovered gives CheckedGlyph, checked and
        /// hovered gives HoverCheckedGlyph, unchecked gives Glyph or HoverGlyph depending on hover.
        /// </summary>
        public override Image GetActualGlyph()
        {
            if (Checked)
            {
                if (!IsHovered) return CheckedGlyph;
                else return HoverCheckedGlyph;
            }
            if (!IsHovered) return Glyph;
            return HoverGlyph;
        }

        /// <summary>
        /// Takes the base hit info and replaces its hit test with Glyph when the point is inside
        /// GlyphBounds, or None otherwise. A null result from the base is returned unchanged.
        /// </summary>
        protected internal override ContextItemHitInfo CalcHitInfo(Point hitPoint)
        {
            ContextItemHitInfo hitInfo = base.CalcHitInfo(hitPoint);
            if (hitInfo == null) return hitInfo;
            ContextItemHitTest glyphHitTest = GlyphBounds.Contains(hitPoint) ? ContextItemHitTest.Glyph : ContextItemHitTest.None;
            hitInfo.SetHitTest(glyphHitTest);
            return hitInfo;
        }
    }
    #endregion CheckContextButtonViewInfo

    #region CheckContextButtonPainter
    public class CheckContextButtonPainter : ContextButtonPainterBase
    {
        public CheckContextButtonPainter(CheckContextButtonViewInfo viewInfo)
            : base(viewInfo)
        {
        }
        /// <summary>
        /// Typed access to the painted view info; the 'as' cast gives null for a view info of
        /// another type.
        /// </summary>
        public new CheckContextButtonViewInfo ItemInfo { get { return base.ItemInfo as CheckContextButtonViewInfo; } }
    }
    #endregion CheckContextButtonPainter

    #region ContextItemCollectionInfoArgs
    /// <summary>
    /// Drawing arguments that carry the collection view info being painted, along with the graphics
    /// data set up by the base class.
    /// </summary>
    public class ContextItemCollectionInfoArgs : GraphicsInfoArgs
    {
        /// <summary>
        /// Builds the arguments from a graphics cache and bounds.
        /// </summary>
        public ContextItemCollectionInfoArgs(ContextItemCollectionViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
            : base(cache, bounds)
        {
            ViewInfo = viewInfo;
        }
        /// <summary>
        /// Builds the arguments from existing graphics info args with new bounds, then attaches the
        /// view info.
        /// </summary>
        public ContextItemCollectionInfoArgs(ContextItemCollectionViewInfo viewInfo, GraphicsInfoArgs info, Rectangle bounds)
            : base(info, bounds)
        {
            ViewInfo = viewInfo;
        }
        public ContextItemCollectionViewInfo ViewInfo { get; set; }
        /// <summary>
        /// Extra flag carried with the arguments. It is false unless a caller sets it.
        /// </summary>
        public bool SuppressDrawAutoItems { get; set; }
    }
    #endregion ContextItemCollectionInfoArgs

    #region TrackBarContextButton
    /// <summary>
    /// Context item that shows an integer track with optional zoom buttons and an optional middle
    /// tick. Its setters clamp values into [Minimum, Maximum] and move or disable the middle tick
    /// when the range changes.
    /// </summary>
    public class TrackBarContextButton : ContextItem
    {
        /// <summary>
        /// The default middle of 100 lies strictly inside the default range 0 to 500, so it is
        /// already valid when the constructor stores it.
        /// </summary>
        const int defaultMinimum = 0, defaultMaximum = 500, defaultValue = 100, defaultMiddle = 100, defaultTrackWidth = -1;
        const int defaultSmallChange = 1;

        int minimum, maximum, value, middle, trackWidth, smallChange;
        bool showZoomButtons, allowUseMiddleValue;
        /// <summary>
        /// Assigns the fields directly, so construction raises no change notifications and runs no
        /// clamping or middle checks.
        /// </summary>
        public TrackBarContextButton()
        {
            minimum = defaultMinimum;
            maximum = defaultMaximum;
            value = defaultValue;
            showZoomButtons = true;
            trackWidth = defaultTrackWidth;
            smallChange = defaultSmallChange;
            allowUseMiddleValue = false;
            middle = defaultMiddle;
        }
        /// <summary>
        /// Copies every track setting through the public setters, so clamping, middle validation
        /// and change notifications apply as they would for a user assignment. A source of another
        /// type copies only base properties.
        /// </summary>
        protected override void AssignProperties(ContextItem item)
        {
            base.AssignProperties(item);
            TrackBarContextButton trackButton = item as TrackBarContextButton;
            if (trackButton == null) return;
            Value = trackButton.Value;
            Minimum = trackButton.Minimum;
            Maximum = trackButton.Maximum;
            ShowZoomButtons = trackButton.ShowZoomButtons;
            TrackWidth = trackButton.TrackWidth;
            SmallChange = trackButton.SmallChange;
            AllowUseMiddleValue = trackButton.AllowUseMiddleValue;
            Middle = trackButton.Middle;
        }
        protected internal override ContextItemViewInfo CreateViewInfo(ContextItemCollectionViewInfo collectionViewInfo)
        {
            return new TrackBarContextButtonViewInfo(this, collectionViewInfo);
        }

        [DXCategory("Behavior")]
        [Description("Gets the minimum track value."), DefaultValue(0)]
        public int Minimum
        {
            get
            {
                return minimum;
            }
            // A new minimum above Maximum is clamped to Maximum, so the range never inverts.
            // Example: with Maximum 500, setting 600 stores 500.
            set
            {
                if (Minimum == value) return;
                int oldValue = minimum;
                if (value > Maximum) value = Maximum;
                minimum = value;
                OnItemChanged("Minimum", oldValue, minimum);
                // If the range change leaves Middle on or outside a bound, the middle is
                // recomputed or the feature is switched off.
                if (!IsMiddleValidCore(Middle)) RefreshMiddleCore();
            }
        }

        [DXCategory("Behavior")]
        [Description("Gets the maximum track value."), DefaultValue(defaultMaximum)]
        public int Maximum
        {
            get { return maximum; }
            // Mirrors Minimum: a value below Minimum is clamped up to it, and the middle is then
            // rechecked.
            set
            {
                if (Maximum == value) return;
                int oldValue = maximum;
                if (value < Minimum) value = Minimum;
                maximum = value;
                OnItemChanged("Maximum", oldValue, maximum);
                if (!IsMiddleValidCore(Middle)) RefreshMiddleCore();
            }
        }

        [DXCategory("Behavior")]
        [Description("Gets or sets the track value."), DefaultValue(defaultValue)]
        public int Value
        {
            // The stored value is clamped on every read, so narrowing the range hides an
            // out-of-range value without changing it. Example: stored 100 with Maximum set to 50
            // reads 50; raising Maximum to 200 reads 100 again.
            get
            {
                return CheckValue(value);
            }
            // The equality check uses the clamped current value and the unclamped input. Clamping
            // then keeps the stored value inside the current range.
            set
            {
                if (Value == value) return;
                int oldValue = this.value;
                if (value < Minimum) value = Minimum;
                if (value > Maximum) value = Maximum;
                this.value = value;
                OnItemChanged("Value", oldValue, value);
            }
        }
        /// <summary>
        /// Returns the value bounded by the current Minimum and Maximum, the same bounds the Value
        /// setter uses.
        /// </summary>
        protected internal virtual int CheckValue(int val)
        {
            if (val < Minimum) return Minimum;
            if (val > Maximum) return Maximum;
            return val;
        }

        [DXCategory("Appearance")]
        [Description("Gets or sets whether the zoom buttons are displayed."), DefaultValue(true)]
        public bool ShowZoomButtons
        {
            get
            {
                return showZoomButtons;
            }
            set
            {
                if (ShowZoomButtons == value) return;
                showZoomButtons = value;
                // Because the early return guarantees a change, !showZoomButtons after the
                // assignment is the previous value.
                OnItemChanged("ShowZoomButtons", !showZoomButtons, showZoomButtons);
            }
        }

        [DXCategory("Layout")]
        [Description("Gets or sets the length, in pixels, of the track."), DefaultValue(defaultTrackWidth)]
        public int TrackWidth
        {
            get
            {
                return trackWidth;
            }
            set
            {
                // Stored as given with no range check.
                if (TrackWidth == value) return;
                int oldValue = trackWidth;
                trackWidth = value;
                OnItemChanged("TrackWidth", oldValue, trackWidth);
            }
        }

        [DXCategory("Behavior")]
        [Description("Gets or sets the value to be added to or subtracted from the TrackBarContextButton.Value property when one of the zoom buttons is clicked."), DefaultValue(defaultSmallChange)]
        public int SmallChange
        {
            get
            {
                return smallChange;
            }
            set
            {
                // Stored as given with no range check.
                if (SmallChange == value) return;
                int oldValue = smallChange;
                smallChange = value;
                OnItemChanged("SmallChange", oldValue, smallChange);
            }
        }

        [DXCategory("Behavior")]
        [Description("Gets or sets the value located in the middle of the track."), DefaultValue(defaultMiddle)]
        public int Middle
        {
            get
            {
                return middle;
            }
            set
            {
                // While AllowUseMiddleValue is false every assignment is ignored, so
                // AssignProperties copies AllowUseMiddleValue first and then Middle.
                if (Middle == value || !AllowUseMiddleValue) return;
                // A value equal to either bound or outside the range is dropped silently, with no
                // notification. Example: with range 0 to 500, setting 0 or 500 leaves Middle
                // unchanged.
                if (!IsMiddleValidCore(value)) return;
                int oldValue = middle;
                middle = value;
                OnItemChanged("Middle", oldValue, middle);
            }
        }

        [DXCategory("Appearance")]
        [Description("Gets or sets whether the tick is displayed in the middle of the track and enables using a custom middle tick value.")]
        [DefaultValue(false)]
        public bool AllowUseMiddleValue
        {
            get
            {
                return allowUseMiddleValue;
            }
            // Turning the flag off leaves Middle as it is. Turning it on rechecks Middle against
            // the current range.
            set
            {
                if (AllowUseMiddleValue == value) return;
                bool oldValue = allowUseMiddleValue;
                allowUseMiddleValue = value;
                OnItemChanged("AllowUseMiddleValue", oldValue, allowUseMiddleValue);
                // Runs once the flag is set, so the Middle setter accepts the recomputed value.
                if (value && !IsMiddleValidCore(Middle)) RefreshMiddleCore();
            }
        }
        /// <summary>
        /// The test is strict, so the middle can never equal Minimum or Maximum. A range of width 0
        /// or 1 therefore has no valid middle.
        /// </summary>
        protected virtual bool IsMiddleValidCore(int value)
        {
            return value < Maximum && value > Minimum;
        }
        protected virtual void RefreshMiddleCore()
        {
            // With no integer strictly between the bounds, the feature is switched off instead of
            // storing an invalid middle. Example: Minimum 3, Maximum 4 gives a difference of 1.
            // Called from the AllowUseMiddleValue setter, this nested assignment raises a second
            // change notification that reverts the flag.
            if (AllowUseMiddleValue && (Maximum - Minimum) <= 1)
            {
                AllowUseMiddleValue = false;
                return;
            }
            // Needs AllowUseMiddleValue to be true, because the Middle setter ignores writes while
            // it is false; AllowUseMiddleValue calls this after setting its flag. Example:
            // Minimum 0, Maximum 500 gives a middle of 250.
            Middle = (Maximum + Minimum) / 2;
        }

        /// <summary>
        /// Re-exposes the base collection only to hide it from the designer and from serialization.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public new ContextItemImageOptionsCollection ImageOptionsCollection { get { return base.ImageOptionsCollection; } }

        /// <summary>
        /// Passes straight through to the base glyph; the override exists to hide it from the
        /// designer.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image Glyph
        {
            get { return base.Glyph; }
            set { base.Glyph = value; }
        }

        /// <summary>
        /// Same pass-through as Glyph, here for the hover glyph.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image HoverGlyph
        {
            get { return base.HoverGlyph; }
            set { base.HoverGlyph = value; }
        }
    }
    #endregion TrackBarContextButton
}
