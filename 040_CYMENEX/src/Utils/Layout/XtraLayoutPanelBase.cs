/*
 * Abstract panel that hands the sizing and arrangement of its child controls to a layout engine, a
 * property bag and a child-control manager, each created on first use by a subclass factory.
 * Property setters funnel into OnLayoutChanged, which can refresh the engine's properties, then
 * clears the cached preferred size and requests a layout pass. A counter wrapped around
 * SuspendLayout/ResumeLayout tracks nesting: child-control updates are skipped while any
 * suspension is open and run again when the outermost resume brings the count to zero. The display
 * rectangle handed to the view info is the client rectangle, or the scrolled display rectangle,
 * shrunk by the content padding of an indents bag that is cached and marked dirty when
 * UseSkinIndents changes. The nested control collection notifies the panel before each add or
 * remove, and can be locked so that child reordering is ignored.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.Layout
{
    public abstract class XtraLayoutPanelBase : XtraEditors.PanelControl, IXtraLayoutPanel, IExtenderProvider
    {
        /// <summary>
        /// Null until the LayoutEngine getter first creates it through CreateLayoutEngine.
        /// </summary>
        private XtraLayoutEngineBase layoutEngine;
        private XtraLayoutPropertyBag properties;
        private XtraLayoutChildControlManagerBase childControlManager;
        /// <summary>
        /// Starts at (1,1) and is combined with every factor passed to ScaleControl; the layout
        /// engine reads it through IXtraLayoutPanel.ScaleFactorSz.
        /// </summary>
        private SizeF scaleFactorSz;
        private bool autoTabOrder;
        /// <summary>
        /// Nesting depth of SuspendLayout calls made through this type; any nonzero value makes
        /// IsLayoutSuspended true.
        /// </summary>
        private int layoutSuspendCount;
        private bool useSkinIndents;
        private LabelVertAlignment labelVertAlignment;
        /// <summary>
        /// Null means stale; the next LayoutEngineGetPreferredSize call recomputes it through the
        /// layout engine.
        /// </summary>
        private Size? cachedPreferredSize;
        private ValueCache<IXtraLayoutPanelIndentsBag> indentsBagCache;

        #region API
        [DXCategory("Behavior")]
        [DefaultValue(true)]
        [Description("Gets or sets whether the panel maintains an automatic tab order of its child controls.")]
        public bool AutoTabOrder
        {
            get => autoTabOrder;

            set
            {
                // Returning early on an unchanged value avoids a needless notification and layout
                // pass.
                if (AutoTabOrder == value)
                    return;
                autoTabOrder = value;
                OnAutoTabOrderChanged();
            }
        }


        [DXCategory("Layout")]
        [DefaultValue(LabelVertAlignment.Default)]
        [Description("Gets or sets how LabelControls are vertically aligned in relation to the text editors displayed to the label’s right (to the label’s left in right-to-left locales).")]
        public LabelVertAlignment LabelVertAlignment
        {
            get => labelVertAlignment;

            set
            {
                if (LabelVertAlignment == value)
                    return;
                labelVertAlignment = value;
                // Passing true makes the engine re-read its properties, so the new alignment is in
                // effect before the layout pass runs.
                OnLayoutChanged(nameof(LabelVertAlignment), updateLayoutEngineProperties: true);
            }
        }


        [DXCategory("Layout")]
        [DefaultValue(false)]
        [Description("Gets or sets whether Stack and Table panels obtain their margins and paddings from the current skin.")]
        public bool UseSkinIndents
        {
            get => useSkinIndents;

            set
            {
                if (UseSkinIndents == value)
                    return;
                useSkinIndents = value;
                OnUseSkinIndentsChanged();
            }
        }

        private void OnUseSkinIndentsChanged()
        {
            // Indents are invalidated first so that the layout pass started below reads padding
            // from the bag matching the new setting.
            InvalidateIndents();
            OnLayoutChanged(nameof(UseSkinIndents), updateLayoutEngineProperties: true);
        }

        #region AutoScroll
        [DXCategory("Layout")]
        [Description("Gets or sets whether the panel enables scrollbars that allow you to scroll to any controls placed outside the panel’s visible boundaries.")]
        [DefaultValue(false)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoScroll
        {
            get => base.AutoScroll;
            set => base.AutoScroll = value;
        }

        [DXCategory("Layout")]
        [Description("Gets or sets the minimum screen size allocated to the automatic scroll bars.")]
        [Localizable(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Size AutoScrollMinSize
        {
            get => base.AutoScrollMinSize;
            set => base.AutoScrollMinSize = value;
        }


        [DXCategory("Layout")]
        [Description("Gets or sets the distance between child controls and the edges of the XtraLayoutPanel. The size of auto-scroll margins is added to the combined size of child controls inside this panel to determine whether scroll bars are needed.")]
        [Localizable(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Size AutoScrollMargin
        {
            get => base.AutoScrollMargin;
            set => base.AutoScrollMargin = value;
        }

        /// <summary>
        /// Standard WinForms designer convention: the value is written to designer code only when
        /// it is not (0,0).
        /// </summary>
        private bool ShouldSerializeAutoScrollMinSize() => !AutoScrollMinSize.Equals(new Size(0, 0));

        private bool ShouldSerializeAutoScrollMargin() => !AutoScrollMargin.Equals(new Size(0, 0));
        #endregion

        /// <summary>
        /// This hides rather than overrides Control.SuspendLayout, so only calls made through this
        /// type or a subclass update the counter.
        /// </summary>
        public new void SuspendLayout()
        {
            layoutSuspendCount++;
            base.SuspendLayout();
        }

        public new void ResumeLayout()
        {
            ResumeLayout(true);
        }

        /// <summary>
        /// The base resume runs first, then the cached size is cleared; once the decrement reaches
        /// zero, the outermost resume updates the child controls.
        /// </summary>
        public new void ResumeLayout(bool performLayout)
        {
            base.ResumeLayout(performLayout);
            ResetPreferredSize();
            if (--layoutSuspendCount == 0)
                OnResumeLayout();
        }

        /// <summary>
        /// Passes Size.Empty as the proposed size and returns the cached value when one exists.
        /// </summary>
        public Size CalcBestSize()
        {
            return LayoutEngineGetPreferredSize(Size.Empty);
        }
        #endregion

        /// <summary>
        /// ViewInfo is null until the base control creates it, so the layout handlers check this
        /// before touching it.
        /// </summary>
        internal bool IsReady => ViewInfo != null;

        internal bool HasBorder => BorderStyle != XtraEditors.Controls.BorderStyles.NoBorder;

        /// <summary>
        /// Default resolves to the subclass's DefaultLabelVertAlignment; any explicit value is
        /// returned unchanged.
        /// </summary>
        internal LabelVertAlignment TextAlignment => LabelVertAlignment == LabelVertAlignment.Default ? DefaultLabelVertAlignment : LabelVertAlignment;


        /// <summary>
        /// Example: ClientRectangle (0,0,340,140), DisplayRect empty and content padding 5 on every
        /// side give (5,5,330,130).
        /// </summary>
        internal Rectangle DisplayRectangleInternal
        {
            get
            {
                Rectangle result = ClientRectangle;
                // After scrolling, the origin comes from DisplayRect, but its width or height is
                // used only on an axis with a visible scrollbar; e.g. DisplayRect (-50,0,600,140)
                // with only the horizontal bar and padding 5 gives (-45,5,590,130).
                if (!DisplayRect.IsEmpty)
                {
                    result.X = DisplayRect.X;
                    result.Y = DisplayRect.Y;
                    if (HScrollVisible)
                        result.Width = DisplayRect.Width;
                    if (VScrollVisible)
                        result.Height = DisplayRect.Height;
                }
                result.X += IndentsBag.ContentPadding.Left;
                result.Y += IndentsBag.ContentPadding.Top;
                result.Width -= IndentsBag.ContentPadding.Horizontal;
                result.Height -= IndentsBag.ContentPadding.Vertical;
                return result;
            }
        }

        /// <summary>
        /// Engine properties are refreshed before notifying, and the cached size is cleared before
        /// PerformLayout, so the layout pass does not reuse a size computed under the old settings.
        /// </summary>
        protected void OnLayoutChanged(string propertyName, bool updateLayoutEngineProperties = false)
        {
            if (updateLayoutEngineProperties)
            {
                XtraLayoutEngine.UpdateProperties();
                OnLayoutEnginePropertiesChanged();
            }

            OnPropertiesChanged();

            ResetPreferredSize();
            PerformLayout(this, propertyName);
        }

        /// <summary>
        /// Tells the designer's change service that the panel changed; it does nothing at run time,
        /// while loading, or while the designer host is loading.
        /// </summary>
        protected void FireChanged()
        {
            if (Site == null || !DesignMode || IsLoading)
                return;
            IDesignerHost service = Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (service != null && service.Loading)
                return;
            (Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService)?.OnComponentChanged(this, null, null, null);
        }

        protected void ResetPreferredSize() => cachedPreferredSize = null;

        protected virtual void OnResumeLayout()
        {
            UpdateControlsIfRequired();
        }

        protected void InvalidateIndents()
        {
            // A null cache means the bag was never built, so there is nothing to invalidate.
            indentsBagCache?.SetDirty();
        }

        private void OnAutoTabOrderChanged()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // ScalePadding scales differently once a handle exists, so a size cached before handle
            // creation may be wrong.
            ResetPreferredSize();
        }

        protected override void OnAutoSizeModeChanged()
        {
            base.OnAutoSizeModeChanged();
            OnLayoutChanged(nameof(AutoSizeMode));
        }

        /// <summary>
        /// The view info is marked dirty before the base layout and re-checked and repainted after
        /// it; both steps are skipped until ViewInfo exists.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (IsReady)
                SetLayoutDirty();

            base.OnLayout(levent);

            if (IsReady)
            {
                CheckInfo(false);
                Invalidate();
            }
        }

        /// <summary>
        /// The custom collection makes Add and Remove notify the panel first; ControlsInternal
        /// casts Controls to this type and relies on it.
        /// </summary>
        protected override ControlCollection CreateControlsInstance()
        {
            return new XtraLayoutPanelControlCollection(this);
        }

        protected virtual void SetLayoutDirty()
        {
            ResetPreferredSize();
            ViewInfo?.SetDirty();
        }

        /// <summary>
        /// The factor is recorded before base scaling, and the cached size is cleared afterwards
        /// because bounds and margins change.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            scaleFactorSz = scaleFactorSz.Multiply(factor);
            base.ScaleControl(factor, specified);
            ResetPreferredSize();
        }

        /// <summary>
        /// Uses the control's ScaleDPI once a handle exists and falls back to the default
        /// DpiProvider factor before that.
        /// </summary>
        internal Padding ScalePadding(Padding padding)
        {
            if (IsHandleCreated)
                return ScaleDPI.ScalePadding(padding);
            return ScaleUtils.ScalePadding(padding, DpiProvider.Default.DpiScaleFactor);
        }

        protected override void OnLookAndFeelStyleChangedCore(object sender)
        {
            base.OnLookAndFeelStyleChangedCore(sender);
            OnLayoutChanged(nameof(LookAndFeel), updateLayoutEngineProperties: true);
        }

        /// <summary>
        /// Scrolling moves the display rectangle, so it is recomputed; when adornments are drawn,
        /// layout is also marked dirty so the dashed border follows.
        /// </summary>
        protected override void OnScroll(object sender, XtraEditors.XtraScrollEventArgs e)
        {
            base.OnScroll(sender, e);
            UpdateDisplayInfoArgs(ViewInfo);
            if (ViewInfo.AllowDrawAdornments)
                SetLayoutDirty();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The display rectangle is not updated while loading; it is recomputed from OnScroll
            // or when view info properties are refreshed.
            if (IsLoading)
                return;
            UpdateDisplayInfoArgs(ViewInfo);
        }

        protected override void OnRightToLeftChanged()
        {
            base.OnRightToLeftChanged();
            OnLayoutChanged(nameof(RightToLeft), updateLayoutEngineProperties: true);
        }

        /// <summary>
        /// Called by the control collection before the base Add runs.
        /// </summary>
        protected virtual void OnControlAdding(ControlEventArgs e)
        {
            ResetPreferredSize();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateControlsIfRequired();
        }

        protected virtual void OnControlRemoving(ControlEventArgs e)
        {
            ResetPreferredSize();
        }

        /// <summary>
        /// The field is used rather than Properties, so removing a control never creates the bag
        /// just to clear an entry.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            properties?.OnControlRemoved(e.Control);
            ResetPreferredSize();
            UpdateControlsIfRequired();
        }

        protected override void OnLoaded()
        {
            UpdateControlsIfRequired();
            base.OnLoaded();
        }

        /// <summary>
        /// Adds the bottom and right dock padding to the requested margin; e.g. (10,10) with right
        /// 4 and bottom 6 gives (14,16).
        /// </summary>
        protected override Size CalcScrollMarginCore(Size requestedMargin)
        {
            var result = requestedMargin;
            result.Height += DockPadding.Bottom;
            result.Width += DockPadding.Right;
            return result;
        }

        /// <summary>
        /// Skipped while loading or suspended; OnLoaded and the outermost ResumeLayout call it
        /// again later.
        /// </summary>
        protected void UpdateControlsIfRequired()
        {
            if (IsLoading || IsLayoutSuspended)
                return;
            UpdateControls();
        }

        protected virtual void UpdateControls()
        {
            ChildControlManager.Update();
        }

        /// <summary>
        /// Adornments (design mode by default) force the panel to be drawn whatever the base
        /// decides.
        /// </summary>
        protected sealed override bool GetAllowDrawPanel()
        {
            if (GetAllowDrawAdornments())
                return true;
            return base.GetAllowDrawPanel();
        }

        protected sealed override void UpdateViewInfoProperties(GroupObjectInfoArgs e)
        {
            base.UpdateViewInfoProperties(e);
            // The base ViewInfo must be an XtraLayoutPanelObjectInfoArgsBase, or this cast throws
            // InvalidCastException.
            UpdateViewInfoPropertiesCore((XtraLayoutPanelObjectInfoArgsBase)e);
        }

        /// <summary>
        /// The result is cached without regard to proposedSize: after the first call, any proposed
        /// size returns the same value until ResetPreferredSize clears it.
        /// </summary>
        protected sealed override System.Drawing.Size LayoutEngineGetPreferredSize(System.Drawing.Size proposedSize)
        {
            if (!cachedPreferredSize.HasValue)
                cachedPreferredSize = XtraLayoutEngine.GetPreferredSize(proposedSize);
            return cachedPreferredSize.Value;
        }

        /// <summary>
        /// Showing or hiding scrollbars changes the display rectangle, so auto-scroll panels mark
        /// their layout dirty.
        /// </summary>
        protected override void AdjustFormScrollbars(bool displayScrollbars)
        {
            base.AdjustFormScrollbars(displayScrollbars);
            if (AutoScroll)
                SetLayoutDirty();
        }

        /// <summary>
        /// Example: display.X -30, control at X 100 with width 50, scroll margin width 10 and right
        /// margin 3 give 30+100+50+10+3 = 193.
        /// </summary>
        protected override int CalculateRequiredWidth(Rectangle display, Control control, Size scrollMarginSz)
        {
            return -display.X + control.Bounds.X + control.Bounds.Width + scrollMarginSz.Width + IndentsBag.GetControlMargin(control).Right;
        }

        protected override Size DefaultSize => new Size(340, 140);

        protected virtual void UpdateDisplayInfoArgs(XtraLayoutPanelObjectInfoArgsBase e)
        {
            e.DisplayRect = DisplayRectangleInternal;
        }

        protected virtual void UpdateViewInfoPropertiesCore(XtraLayoutPanelObjectInfoArgsBase e)
        {
            UpdateDisplayInfoArgs(e);
            e.AllowDrawAdornments = GetAllowDrawAdornments();
            e.AllowDrawUserPrompt = GetAllowDrawUserPrompt();
            // The user prompt uses the same colour as the adornment border.
            e.AdornmentColor = e.UserPromptColor = GetAdornmentColor();
        }

        /// <summary>
        /// Returns Color.Empty when adornments are off; otherwise the look-and-feel's control text
        /// colour.
        /// </summary>
        protected virtual Color GetAdornmentColor()
        {
            if (!GetAllowDrawAdornments())
                return Color.Empty;
            return LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.ControlText);
        }

        internal bool IsDesignMode => DesignMode;

        protected internal virtual bool GetAllowDrawUserPrompt()
        {
            // The drop prompt is shown only in design mode and only when ContainerIsEmpty is true
            // for this panel.
            return DesignMode && this.ContainerIsEmpty();
        }

        protected internal virtual bool GetAllowDrawAdornments()
        {
            return DesignMode;
        }

        protected internal bool IsLayoutSuspended => layoutSuspendCount != 0;

        protected virtual void OnLayoutEnginePropertiesChanged()
        {
            
        }

        #region IXtraLayoutPanel
        Rectangle IXtraLayoutPanel.DisplayRectangle => DisplayRectangleInternal;

        bool IXtraLayoutPanel.IsReady => IsReady;

        bool IXtraLayoutPanel.IsRightToLeft => IsRightToLeft;

        bool IXtraLayoutPanel.IsDesignMode => DesignMode;

        SizeF IXtraLayoutPanel.ScaleFactorSz => scaleFactorSz;

        bool IXtraLayoutPanel.IsHScrollVisible => HScrollVisible;

        bool IXtraLayoutPanel.IsVScrollVisible => VScrollVisible;

        ControlCollection IXtraLayoutPanel.Controls => Controls;

        /// <summary>
        /// Lock and Unlock adjust a counter, so calls must be balanced; while any lock is held,
        /// SetChildIndex requests are ignored.
        /// </summary>
        void IXtraLayoutPanel.LockControls() => ControlsInternal.Lock();

        void IXtraLayoutPanel.UnlockControls() => ControlsInternal.Unlock();

        bool IXtraLayoutPanel.ControlsLocked => ControlsInternal.IsLockSet;

        LabelVertAlignment IXtraLayoutPanel.TextAlignment => TextAlignment;

        IXtraLayoutPanelIndentsBag IXtraLayoutPanel.Indents => IndentsBag;

        #endregion



        /// <summary>
        /// Chooses the skin-based bag or the default bag according to UseSkinIndents at the time
        /// the cache is rebuilt.
        /// </summary>
        protected virtual IXtraLayoutPanelIndentsBag CreateIndentsBag()
        {
            return UseSkinIndents ? new XtraLayoutPanelSkinIndentsBag(this) : (IXtraLayoutPanelIndentsBag)new XtraLayoutPanelDefaultIndentsBag(this);
        }


        /// <summary>
        /// The cache is created on first access with CreateIndentsBag as its factory.
        /// </summary>
        internal IXtraLayoutPanelIndentsBag IndentsBag
        {
            get
            {
                if (indentsBagCache == null)
                    indentsBagCache = new ValueCache<IXtraLayoutPanelIndentsBag>(CreateIndentsBag);
                return indentsBagCache.Value;
            }
        }

        /// <summary>
        /// Sealed so that XtraLayoutEngine's cast to XtraLayoutEngineBase always holds; the engine
        /// is created on first access.
        /// </summary>
        public sealed override System.Windows.Forms.Layout.LayoutEngine LayoutEngine => layoutEngine ?? (layoutEngine = CreateLayoutEngine());
        protected abstract XtraLayoutEngineBase CreateLayoutEngine();

        /// <summary>
        /// Created on first access, so Dispose and OnControlRemoved touch it only if something has
        /// already used it.
        /// </summary>
        protected internal XtraLayoutPropertyBag Properties => properties ?? (properties = CreatePropertyBag());
        protected abstract XtraLayoutPropertyBag CreatePropertyBag();

        internal XtraLayoutEngineBase XtraLayoutEngine => (XtraLayoutEngineBase) LayoutEngine;

        #region ChildControlManager
        protected abstract LabelVertAlignment DefaultLabelVertAlignment { get; }

        /// <summary>
        /// Created the first time UpdateControls runs.
        /// </summary>
        internal XtraLayoutChildControlManagerBase ChildControlManager => childControlManager ?? (childControlManager = CreateChildControlManager());

        protected abstract XtraLayoutChildControlManagerBase CreateChildControlManager();
        #endregion

        #region IExtenderProvider
        bool IExtenderProvider.CanExtend(object obj)
        {
            // Extender properties appear only on direct child controls; a non-Control yields null,
            // which never equals this.
            return (obj as Control)?.Parent == this;
        }
        #endregion

        public XtraLayoutPanelBase()
        {
            layoutEngine = null;
            properties = null;
            childControlManager = null;
            layoutSuspendCount = 0;
            // Matches the DefaultValue(true) declared on AutoTabOrder, so the designer does not
            // serialize the default.
            autoTabOrder = true;
            useSkinIndents = false;
            cachedPreferredSize = null;
            scaleFactorSz = new SizeF(1f, 1f);
            labelVertAlignment = LabelVertAlignment.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                properties?.Dispose();
            base.Dispose(disposing);
        }

        protected XtraLayoutPanelControlCollection ControlsInternal => (XtraLayoutPanelControlCollection)Controls;

        protected override XtraEditors.Controls.BorderStyles DefaultBorderStyle => XtraEditors.Controls.BorderStyles.NoBorder;

        protected internal new XtraLayoutPanelObjectInfoArgsBase ViewInfo => (XtraLayoutPanelObjectInfoArgsBase)base.ViewInfo;

        /// <summary>
        /// Add and Remove notify the owner before the base call, so the cached preferred size is
        /// cleared before the collection changes.
        /// </summary>
        protected class XtraLayoutPanelControlCollection : ControlCollection
        {
            public XtraLayoutPanelControlCollection(XtraLayoutPanelBase owner) : base(owner)
            {

            }

            private int @lock;

            public bool IsLockSet => @lock != 0;

            public void Lock() => @lock++;

            public void Unlock() => @lock--;

            public override void Add(Control control)
            {
                Owner.OnControlAdding(new ControlEventArgs(control));
                base.Add(control);
            }

            public override void Remove(Control control)
            {
                Owner.OnControlRemoving(new ControlEventArgs(control));
                base.Remove(control);
            }

            /// <summary>
            /// While locked, reorder requests are silently dropped rather than queued.
            /// </summary>
            public override void SetChildIndex(Control child, int index)
            {
                if (IsLockSet)
                    return;
                base.SetChildIndex(child, index);
            }

            public XtraLayoutPanelBase Owner => (XtraLayoutPanelBase)base.Owner;
        }
    }
}
