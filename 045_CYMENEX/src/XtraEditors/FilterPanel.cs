/*
 * Keeps a filter criteria expression, reduces it column by column into a simpler form, maps that
 * form to a tree of element info objects, and measures, paints and hit-tests the tree inside the
 * owner's bounds. Two criteria are held: the outer one exchanged with the outside and the reduced
 * one the tree is built from and that clicks change. Setting FilterCriteria flows outer to
 * reduced, while a click flows reduced to outer and on to the owner, with a shared reentrancy
 * counter keeping the two paths from feeding into each other. When MRU is allowed the tree is
 * wrapped in a container with an MRU button, and MRU list items are cached per criteria for
 * measuring and drawing.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Filtering;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Popup;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Drawing;
using System.Collections.Generic;
namespace CYMENEX.XtraEditors {
    public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IDisposable {
        /// <summary>
        /// Host that supplies bounds, appearance, skin, DPI scaling and display settings, and
        /// receives invalidations and applied criteria; it is null after Dispose, and
        /// owner-dependent members then return empty or default results.
        /// </summary>
        IFilterPanelOwner owner;
        /// <summary>
        /// outerCriteria is what FilterCriteria returns and what is passed to
        /// owner.ApplyFilterCriteria; criteria is its reduced form, which element info is built
        /// from and which DoDefaultAction receives on a click.
        /// </summary>
        CriteriaOperator outerCriteria, criteria;
        /// <summary>
        /// Reentrancy depth: while above zero, the FilterCriteria setter, Rebuild and
        /// UpdateFilterCriteria return at once, so work triggered during an update cannot start
        /// another update.
        /// </summary>
        int updatingFilterCriteria;
        /// <summary>
        /// Root of the displayed element tree; null means nothing to show (IsEmpty), except that
        /// with MRU allowed a container around MruEmptyArgs is kept instead.
        /// </summary>
        FilterElementInfoArgs infoArgs;
        static readonly object filterCriteriaChanged = new object();
        static readonly PropertyChangedEventArgs FilterCriteriaChangedArgs = new PropertyChangedEventArgs("FilterCriteria");
        readonly EventHandlerList Events = new EventHandlerList();
        /// <summary>
        /// MRU item info keyed by the criteria passed to EnsureMRUItem, before reduction; entries
        /// stay until RemoveItem is called with that criteria.
        /// </summary>
        readonly Dictionary<CriteriaOperator, FilterElementInfoArgs> mruItemsCache = new Dictionary<CriteriaOperator, FilterElementInfoArgs>();
        /// <summary>
        /// Placeholder content for an MRU container with no criteria; UpdateMRUInfo recognizes it
        /// by its EmptyElementInfoArgs type when unwrapping.
        /// </summary>
        readonly EmptyElementInfoArgs MruEmptyArgs = new EmptyElementInfoArgs();
        /// <summary>
        /// Reused by every DrawEmpty call, which overwrites its text, bounds and settings each
        /// time.
        /// </summary>
        readonly EmptyElementInfoArgs EmptyArgs = new EmptyElementInfoArgs();
        /// <summary>
        /// Created on first Map and reused afterwards.
        /// </summary>
        IMapper<FilterElementInfoArgs> mapper;
        /// <summary>
        /// Last AllowMRU value seen by UpdateMRUInfo; it starts false.
        /// </summary>
        bool allowMRU;
        /// <summary>
        /// Whether the last location given to UpdateMouseHere was inside the owner's VisualBounds.
        /// </summary>
        bool mouseHere;
        /// <summary>
        /// Elements currently put into Pressed and Hot state by the mouse handlers; SetHitArgs is
        /// the only place they change.
        /// </summary>
        FilterElementInfoArgs pressedArgs;
        FilterElementInfoArgs hotArgs;
        IFilterCriteriaBindingTarget bindingTarget;
        
        /// <summary>
        /// Returns null when the provider is null or its service is not a TService.
        /// </summary>
        protected static TService GetService<TService>(IServiceProvider serviceProvider) where TService : class {
            return serviceProvider == null ? null : serviceProvider.GetService(typeof(TService)) as TService;
        }
        public FilterPanel(IFilterPanelOwner owner) {
            this.owner = owner;
        }
        /// <summary>
        /// Drops the event handlers and every reference to criteria, tree and owner; afterwards
        /// OnFilterCriteriaChanged returns at once because owner is null.
        /// </summary>
        void IDisposable.Dispose() {
            Events.Dispose();
            outerCriteria = criteria = null;
            infoArgs = null;
            owner = null;
            GC.SuppressFinalize(this);
        }
        protected Rectangle Bounds {
            get { return owner == null ? Rectangle.Empty : owner.VisualBounds; }
        }
        public CriteriaOperator FilterCriteria {
            get { return outerCriteria; }
            set {
                // Equality is checked against the outer value, so assigning the same criteria
                // again does not rebuild the tree.
                if(IsUpdatingFilterCriteria || Equals(outerCriteria, value))
                    return;
                updatingFilterCriteria++;
                outerCriteria = value;
                // Only the tree is rebuilt here; PropertyChanged and owner.ApplyFilterCriteria are
                // not raised, since the value came from outside.
                criteria = GetColumnsCriteria(value);
                OnFilterCriteriaChanged(criteria);
                updatingFilterCriteria--;
            }
        }
        /// <summary>
        /// Recomputes the reduced criteria and the tree from the current outer criteria without
        /// comparing values, so it runs even when nothing was assigned.
        /// </summary>
        public void Rebuild() {
            if(IsUpdatingFilterCriteria)
                return;
            updatingFilterCriteria++;
            criteria = GetColumnsCriteria(outerCriteria);
            OnFilterCriteriaChanged(criteria);
            updatingFilterCriteria--;
        }

        protected bool IsUpdatingFilterCriteria { get { return updatingFilterCriteria > 0; } }
        /// <summary>
        /// Path taken after a user action: the new reduced value is stored, the outer value is
        /// derived from it by Unwrap, the tree is rebuilt, PropertyChanged is raised, and only then
        /// is the owner told to apply the outer criteria.
        /// </summary>
        protected void UpdateFilterCriteria(CriteriaOperator value) {
            if(IsUpdatingFilterCriteria || Equals(criteria, value))
                return;
            try {
                updatingFilterCriteria++;
                criteria = value;
                outerCriteria = Unwrap(value);
                OnFilterCriteriaChanged(value);
                RaiseFilterCriteriaChanged();
                if(owner != null)
                    owner.ApplyFilterCriteria(outerCriteria);
            } finally {
                // Decremented in finally so a throwing handler or owner does not leave the panel
                // locked against further updates.
                updatingFilterCriteria--;
            }
        }
        /// <summary>
        /// NotReducer runs once on the whole expression; then each column's part goes through the
        /// chain below in a fixed order, each reducer receiving the previous one's output.
        /// </summary>
        CriteriaOperator GetColumnsCriteria(CriteriaOperator value) {
            value = NotReducer.Apply(value);
            return ProcessColumns(value, (property, criteria) => {
                criteria = SetReducer.Apply(property, criteria);
                criteria = RangeReducer.Apply(property, criteria);
                criteria = QuartersReducer.Apply(property, criteria);
                criteria = DateRangeReducer.Apply(property, criteria);
                criteria = DateFunctionsReducer.Apply(property, criteria);
                criteria = TimeRangeReducer.Apply(property, criteria);
                criteria = CustomFunctionsReducer.Apply(property, criteria);
                criteria = StringFunctionsReducer.Apply(property, criteria);
                return criteria;
            });
        }
        /// <summary>
        /// SplitByColumnNames yields per-column parts in Item2, which are reduced one by one, and a
        /// remainder in Item1, which OrReducer handles with the same reduce function; all results
        /// are joined with the &amp; operator, starting from null.
        /// </summary>
        CriteriaOperator ProcessColumns(CriteriaOperator value, Func<string, CriteriaOperator, CriteriaOperator> reduce) {
            // Null input returns null before any splitting.
            if(value.ReferenceEqualsNull()) return null;
            var result = CriteriaColumnAffinityResolver.SplitByColumnNames(value, null);
            CriteriaOperator reduced = null;
            foreach(var item in result.Item2) {
                reduced = reduced & reduce(item.Key, item.Value);
            }
            return reduced & OrReducer.Apply(result.Item1, reduce);
        }
        /// <summary>
        /// Null criteria yields no element; with the DisplayText style forced the result is always
        /// a plain text element, otherwise the mapped tree, falling back to a text element when the
        /// mapper returns null.
        /// </summary>
        protected virtual FilterElementInfoArgs CreateInfo(CriteriaOperator criteria) {
            if(ReferenceEquals(criteria, null))
                return null;
            return ForceDisplayText ? CreateDisplayTextInfo() : Map(criteria, GetServiceProvider()) ?? CreateDisplayTextInfo();
        }
        
        /// <summary>
        /// The cache key is the unreduced criteria, while the item is built from its reduced form;
        /// null criteria returns null and is not cached.
        /// </summary>
        protected virtual FilterElementInfoArgs EnsureMRUItem(CriteriaOperator criteria) {
            FilterElementInfoArgs res = null;
            if(!criteria.ReferenceEqualsNull() && !mruItemsCache.TryGetValue(criteria, out res)) {
                res = CreateMRUItem(CreateInfo(GetColumnsCriteria(criteria)));
                mruItemsCache.Add(criteria, res);
            }
            return res;
        }
        protected internal void RemoveItem(CriteriaOperator criteria) {
            if(!criteria.ReferenceEqualsNull()) {
                mruItemsCache.Remove(criteria);
            }
        }


        /// <summary>
        /// Set by each Calc from skin metrics.
        /// </summary>
        protected internal int MRUPopupOffset { get; private set; }

        /// <summary>
        /// Empty when the root is not an MRU container, for example with MRU off or no tree.
        /// </summary>
        protected internal virtual Rectangle MRUButtonBounds {
            get {
                var container = infoArgs as MRUContainerInfoArgs;
                return container != null ? container.Button.Bounds : Rectangle.Empty;
            }
        }

        protected internal virtual ObjectState MRUButtonState {
            get {
                var container = infoArgs as MRUContainerInfoArgs;
                return container != null ? container.Button.State : ObjectState.Normal;
            }
            // Assignments are ignored when the root is not an MRU container.
            set {
                var container = infoArgs as MRUContainerInfoArgs;
                if(container != null)
                    container.Button.State = value;
            }
        }
        protected virtual MRUContainerInfoArgs CreateMRUContainer(FilterElementInfoArgs info) {
            return new MRUContainerInfoArgs(info);
        }
        protected virtual MRUItemInfoArgs CreateMRUItem(FilterElementInfoArgs info) {
            return new MRUItemInfoArgs(info);
        }
        /// <summary>
        /// If the provider gives a display names source that implements IDisposable, it is disposed
        /// once mapping ends; otherwise the using block receives null and disposes nothing.
        /// </summary>
        FilterElementInfoArgs Map(CriteriaOperator criteria, IServiceProvider serviceProvider) {
            using (GetService<IDisplayNamesSource>(serviceProvider) as IDisposable) {
                return criteria.Accept(EnsureMapper(serviceProvider));
            }
        }
        /// <summary>
        /// Only the provider from the first call is kept; later providers are ignored while the
        /// cached mapper lives.
        /// </summary>
        IMapper<FilterElementInfoArgs> EnsureMapper(IServiceProvider serviceProvider) {
            if(mapper == null) {
                mapper = new FilterElementInfoArgsMapper(serviceProvider ?? GetServiceProvider(), this) ;
            }
            return mapper;
        }
        protected virtual IServiceProvider GetServiceProvider() {
            // Null with no owner; otherwise the owner's ServiceProvider, or the owner itself when
            // that is null and the owner implements IServiceProvider.
            return owner == null ? owner as IServiceProvider : owner.ServiceProvider ?? owner as IServiceProvider;
        }
        protected virtual FilterElementInfoArgs CreateDisplayTextInfo() {
            // Text comes from the panel's current reduced criteria field, not from the criteria
            // passed to CreateInfo.
            return new LegacyElementInfoArgs(GetDisplayText(criteria)) { MaxHeight = MaxDisplayTextHeight };
        }
        protected bool ForceDisplayText { get { return owner != null && WindowsFormsSettings.GetFilterCriteriaDisplayStyle(owner.DisplayStyle, false) == FilterCriteriaDisplayStyle.DisplayText; } }
        
        public int MaxDisplayTextHeight { get; set; }

        protected string GetDisplayText(CriteriaOperator criteria) {
            // The owner's Text wins whenever it is not null; criteria.ToString() is used only
            // without owner or text.
            return owner == null ? criteria.ToString() : owner.Text ?? criteria.ToString();
        }
        protected internal bool IsStandaloneFilterPanel { get { return owner is FilterPanelControl; } }
        protected FilterPanelControl FilterPanelControl { get { return owner as FilterPanelControl; } }
        protected internal bool IsEmpty { get { return infoArgs == null; } }
        protected bool AllowMRU { get { return allowMRU; } }
        /// <summary>
        /// Acts only when the flag changes. Turning MRU on wraps the current tree, or the empty
        /// placeholder, in a container; turning it off unwraps the content, going back to null when
        /// the content was the placeholder.
        /// </summary>
        protected internal void UpdateMRUInfo(FilterPanelInfoArgsBase args) {
            if (allowMRU == args.AllowMRU)
                return;
            allowMRU = args.AllowMRU;
            var container = infoArgs as MRUContainerInfoArgs ;
            if (AllowMRU) {
                if (container == null) {
                    infoArgs = CreateMRUContainer(infoArgs ?? MruEmptyArgs);
                }
            } else if (container != null) {
                infoArgs = container.ContentArgs is EmptyElementInfoArgs ? null : container.ContentArgs;
            }

            if (infoArgs != null) {
                infoArgs.Bounds = Bounds;
            }
        }
        /// <summary>
        /// Does nothing without an owner. The element is wrapped in an MRU container when MRU is
        /// allowed, unless CreateInfo already returned one, and a placeholder container is used
        /// when there is no element.
        /// </summary>
        protected void OnFilterCriteriaChanged(CriteriaOperator criteria) {
            if(owner == null) return;
            // Despite its name this is true when a tree existed before; comparing it with the new
            // presence detects the panel appearing or disappearing.
            bool wasEmpty = infoArgs != null;
            infoArgs = CreateInfo(criteria);
            if(infoArgs != null) {
                var container = infoArgs as MRUContainerInfoArgs;
                if(AllowMRU) {
                    infoArgs = container ?? CreateMRUContainer(infoArgs);
                }
            } else if(AllowMRU) {
                infoArgs = CreateMRUContainer(MruEmptyArgs);
            }
            if(infoArgs != null) {
                infoArgs.Bounds = Bounds;
            }
            // A standalone FilterPanelControl whose panel appears or vanishes needs a layout pass
            // rather than a repaint, so it returns without invalidating.
            if(wasEmpty != (infoArgs != null) && IsStandaloneFilterPanel) {
                FilterPanelControl.VisualLayoutChanged();
                return;
            }
            Invalidate(Bounds);
        }
        /// <summary>
        /// Measures the cached MRU item for a list row; null criteria gives Size.Empty.
        /// </summary>
        public Size MeasureItem(GraphicsCache cache, CriteriaOperator criteria) {
            var info = EnsureMRUItem(criteria);
            return info != null ? CalcMinSizeCore(info, cache) : Size.Empty;
        }
        public Size CalcMinSize(GraphicsCache cache) {
            if(infoArgs == null)
                return Size.Empty;
            return CalcMinSizeCore(infoArgs , cache);
        }
        protected virtual Size CalcMinSizeCore(FilterElementInfoArgs args, GraphicsCache cache) {
            // The cache is attached only for this call and cleared in finally so the info object
            // does not hold on to it.
            args.Cache = EnsureLookAndFeelAndScaleDpi(cache);
            try {
                Rectangle res = EnsurePaintInfo(args).CalcObjectMinBounds(args);
                return res.Size;
            } finally {
                args.Cache = null;
            }
        }
        /// <summary>
        /// Does nothing without a tree; otherwise it marks the tree dirty so the layout is
        /// recomputed for the new bounds.
        /// </summary>
        public void Calc(GraphicsCache cache, Rectangle bounds) {
            if(infoArgs == null)
                return;
            infoArgs.Cache = EnsureLookAndFeelAndScaleDpi(cache);
            try {
                MRUPopupOffset = CalcMRUPopupOffset(cache);
                infoArgs.SetDirty();
                infoArgs.Bounds = bounds;
                ObjectPainter painter = EnsurePaintInfo(infoArgs);
                infoArgs.Calc(painter);
            } finally {
                infoArgs.Cache = null;
            }
        }

        /// <summary>
        /// Offset between the highlighted item skin's left content margin and the left edge of
        /// popup border bounds computed for an empty client area; with margin 4 and a computed left
        /// of -2 the result is 6, and it is 0 when the skin has no such element.
        /// </summary>
        protected virtual int CalcMRUPopupOffset(GraphicsCache cache) {
            SkinElement element = CommonSkins.GetSkin(cache)[CommonSkins.SkinHighlightedItem];
            if(element != null) {
                SkinPopupFormBorderPainter painter = new SkinPopupFormBorderPainter(cache);
                ObjectInfoArgs info = new ObjectInfoArgs(cache, Rectangle.Empty, ObjectState.Normal);
                Rectangle bounds = painter.CalcBoundsByClientRectangle(info);
                return element.ContentMargins.Left - bounds.Left;
            }
            return 0;
        }
        /// <summary>
        /// Draws a text-only placeholder with the shared EmptyArgs; null or empty text, or empty
        /// bounds, draws nothing.
        /// </summary>
        public void DrawEmpty(GraphicsCache cache, string text, Rectangle bounds) {
            if(string.IsNullOrEmpty(text) ||  bounds.IsEmpty)
                return;
            EmptyArgs.Text = text;
            EmptyArgs.MaxHeight = MaxDisplayTextHeight;
            EmptyArgs.Bounds = bounds;
            EmptyArgs.RightToLeft = EnsureRightToLeft();
            EmptyArgs.Cache = EnsureLookAndFeelAndScaleDpi(cache);
            try {
                using(GraphicsClipState clipState = cache.ClipInfo.SaveAndSetClip(bounds)) {
                    ObjectPainter painter = EmptyArgs.CreatePainter();
                    EmptyArgs.Calc(painter);
                    painter.DrawObject(EmptyArgs);
                    // Trimming is drawn only when the computed content is wider than the clip
                    // bounds.
                    if (EmptyArgs.Content.Width > bounds.Width) {
                        FilterElementPainter.DrawTrimming(painter, EmptyArgs);
                    }
                    cache.ClipInfo.RestoreClip(clipState);
                }
            } finally {
                EmptyArgs.Cache = null;
            }
        }
        /// <summary>
        /// Nothing is drawn until the tree has non-empty bounds, set by Calc or by a rebuild with
        /// the owner's bounds.
        /// </summary>
        public void Draw(GraphicsCache cache) {
            if(infoArgs == null || infoArgs.Bounds.IsEmpty) 
                return;
            DrawCore(infoArgs, cache);
        }
        /// <summary>
        /// Cached MRU items are shared by every row showing the same criteria, so layout and state
        /// are reset from this row's bounds and selection before each draw.
        /// </summary>
        public void DrawItem(ListBoxDrawItemEventArgs drawArgs, CriteriaOperator criteria, Rectangle bounds) {
            var info = EnsureMRUItem(criteria);
            if(info != null) {
                info.SetDirty();
                info.Bounds = bounds;
                // Any state that includes the Selected flag counts as selected, even when it is
                // combined with other flags.
                bool selected = (drawArgs.State & DrawItemState.Selected) != 0 ;
                UpdateStateRecursive(info, selected ? ObjectState.Selected : ObjectState.Normal);
                DrawCore(info, drawArgs.Cache);
            }
        }
        /// <summary>
        /// Layout is recomputed from args.Bounds on every draw, then the element is painted clipped
        /// to its bounds, with trimming when the content is wider.
        /// </summary>
        protected virtual void DrawCore(FilterElementInfoArgs args, GraphicsCache cache) {
            args.Cache = EnsureLookAndFeelAndScaleDpi(cache);
            try {
                using(GraphicsClipState clipState = cache.ClipInfo.SaveAndSetClip(args.Bounds)) {
                    ObjectPainter painter = EnsurePaintInfo(args);
                    args.Calc(painter);
                    painter.DrawObject(args);
                    if (args.Content.Width > args.Bounds.Width) {
                        FilterElementPainter.DrawTrimming(painter, args);
                    }
                    cache.ClipInfo.RestoreClip(clipState);
                }
            } finally {
                args.Cache = null;
            }
        }
        /// <summary>
        /// Default colors and font come from the owner's current appearance, or the empty
        /// appearance without owner.
        /// </summary>
        AppearanceDefault IFilterPanelDefaultAppearanceProvider.CreateDefault() {
            AppearanceObject appearance = EnsureAppearance();
            return new AppearanceDefault(appearance.ForeColor, appearance.BackColor, appearance.Font);
        }
        AppearanceObject IFilterPanelDefaultAppearanceProvider.CreateEmpty()  { 
            return new FrozenAppearance(EnsureAppearance());
        }
        /// <summary>
        /// Right-to-left and appearance are set again on each call, so owner changes take effect on
        /// the next measure or draw.
        /// </summary>
        ObjectPainter EnsurePaintInfo(FilterElementInfoArgs args) {
            ObjectPainter painter = args.CreatePainter();
            args.RightToLeft = EnsureRightToLeft();
            args.SetAppearance(EnsureAppearance());
            return painter;
        }
        /// <summary>
        /// Changes the passed cache in place, setting the owner's skin and DPI scaling when
        /// available, and returns that same cache.
        /// </summary>
        GraphicsCache EnsureLookAndFeelAndScaleDpi(GraphicsCache cache) {
            if(owner != null) {
                if(owner.LookAndFeel != null) {
                    cache.SetActiveSkinInfo(owner.LookAndFeel);
                }
                if(owner.ScaleHelper != null) {
                    cache.ScaleDPI = owner.ScaleHelper;
                }
            }
            return cache;
        }
        AppearanceObject EnsureAppearance() {
            return owner == null ? AppearanceObject.EmptyAppearance : owner.Appearance;
        }
        bool EnsureRightToLeft() {
            return owner != null && owner.RightToLeft ;
        }
        /// <summary>
        /// Grows the area by 2 pixels on each side: bounds at (10,5) sized 100x20 invalidate (8,3)
        /// sized 104x24. Areas with zero or negative size are skipped.
        /// </summary>
        protected void Invalidate(Rectangle bounds) {
            if (owner != null && bounds.Width > 0 && bounds.Height > 0)
                owner.Invalidate(Rectangle.Inflate(bounds, 2, 2));
        }

        public bool RequireMouse(MouseEventArgs args) {
            if(infoArgs == null || owner == null || args == null)
                return false;
            return owner.VisualBounds.Contains(args.Location);
        }
        /// <summary>
        /// Converts the arguments to DXMouseEventArgs when possible so a handler can mark them
        /// handled; returns true only then, and of the handlers here only OnMouseUp sets Handled.
        /// </summary>
        public bool ProcessEvent(EventType eventType, MouseEventArgs args) {
            if(infoArgs == null)
                return false;
            DXMouseEventArgs de = DXMouseEventArgs.GetMouseArgs(args);
            if(eventType == EventType.Down) OnMouseDown(de ?? args);
            if(eventType == EventType.Move) OnMouseMove(de ?? args);
            if(eventType == EventType.Up) OnMouseUp(de ?? args);
            if(eventType == EventType.Leave) OnMouseLeave(de ?? args);
            return (de != null && de.Handled);
        }
        /// <summary>
        /// Reacts only when the pointer crosses the owner's bounds: leaving clears the hot element,
        /// entering hit-tests at once to set one.
        /// </summary>
        public void UpdateMouseHere(MouseEventArgs args) {
            if(infoArgs == null || owner == null || args == null) return;
            bool newValue = owner.VisualBounds.Contains(args.Location);
            if(mouseHere != newValue) {
                mouseHere = newValue;
                if(!newValue) OnMouseLeave(args);
                else OnMouseMove(args);
            }
        }

        /// <summary>
        /// The element under the pointer becomes Pressed and any previously pressed one returns to
        /// Normal.
        /// </summary>
        public void OnMouseDown(MouseEventArgs e) {
            if(infoArgs == null)
                return;
            FilterElementInfoArgs hotArgs =  infoArgs.HitTest(e.Location);
            SetHitArgs(ref pressedArgs, hotArgs, ObjectState.Pressed);
        }
        public void OnMouseUp(MouseEventArgs e) {
            if(infoArgs == null)
                return;
            // A click counts only when the release hits the same element that was pressed and that
            // element is interactive.
            if(pressedArgs == infoArgs.HitTest(e.Location) && pressedArgs != null && pressedArgs.IsInteractive ) {
                // Releasing any button but the left only clears the pressed state.
                if(e.Button != MouseButtons.Left) {
                    SetHitArgs(ref pressedArgs, null, ObjectState.Pressed);
                    return;
                }
                CriteriaOperator res = pressedArgs.DoDefaultAction(criteria);
                SetHitArgs(ref pressedArgs, null, ObjectState.Pressed);
                DXMouseEventArgs de = DXMouseEventArgs.GetMouseArgs(e);
                // Marked handled only when the action produced criteria different from the current
                // reduced ones.
                if(de != null) de.Handled = !Equals(res, criteria);
                // The binding lock is null until a binding target exists; a using block with null
                // disposes nothing.
                using(LockFilterCriteriaBinding()) {
                    UpdateFilterCriteria(res);
                }
            } else
                SetHitArgs(ref pressedArgs, null, ObjectState.Pressed);
        }
        public void OnMouseMove(MouseEventArgs e) {
            if(infoArgs == null)
                return;
            FilterElementInfoArgs hitArgs =  infoArgs.HitTest(e.Location) ;
            SetHitArgs(ref hotArgs, hitArgs, ObjectState.Hot);
        }
        public void OnMouseLeave(MouseEventArgs e) {
            SetHitArgs(ref hotArgs, null, ObjectState.Hot);
        }
        /// <summary>
        /// No-op when the element is unchanged; otherwise the old element and its enclosing
        /// elements go back to Normal and the new ones get the given state, each affected area
        /// being invalidated.
        /// </summary>
        void SetHitArgs(ref FilterElementInfoArgs args, FilterElementInfoArgs hitArgs, ObjectState state = ObjectState.Normal) {
            if (hitArgs != args) {
                if (args != null) {
                    Invalidate(UpdateStateRecursive(args, x => {
                        x.State = ObjectState.Normal;
                    }));
                }
                args = hitArgs;
                if (args != null) {
                    Invalidate(UpdateStateRecursive(args, x => {
                        x.State = state;
                    }));
                }
            }
        }
        /// <summary>
        /// Walks the whole tree, skipping stateless elements. The target gets the update and its
        /// bounds; any other element whose bounds contain the target's is treated as enclosing it,
        /// updated too, and its bounds are added when its state changed. With no tree it returns
        /// Empty, and with nothing recorded it returns the target's bounds.
        /// </summary>
        Rectangle UpdateStateRecursive(FilterElementInfoArgs args, Action<FilterElementInfoArgs>  updateState) {
            Rectangle invalid = Rectangle.Empty;
            if(infoArgs == null) return invalid;
            infoArgs.Visit(x => {
                if(x.Stateless) return;
                if(x == args) {
                    updateState(x);
                    invalid = x.Bounds;
                    return;
                }
                if(x.Bounds.Contains(args.Bounds)) {
                    ObjectState prev = x.State;
                    updateState(x);
                    if(prev != x.State) {
                        if(invalid.IsEmpty) invalid = x.Bounds; 
                        else invalid = Rectangle.Union(invalid, x.Bounds); 
                    }
                }
            });
            return invalid.IsEmpty ? args.Bounds : invalid;
        }
        /// <summary>
        /// Gives the same state to every non-stateless element reached from args, marking changed
        /// ones dirty so they are laid out again.
        /// </summary>
        void UpdateStateRecursive(FilterElementInfoArgs args, ObjectState state) {
            if(args == null) return;
            args.Visit(x => {
                if(!x.Stateless && x.State != state) {
                    x.State = state;
                    x.SetDirty();
                }
            });
        }
        /// <summary>
        /// Created on first access; until then LockFilterCriteriaBinding returns null.
        /// </summary>
        IFilterCriteriaBindingTarget IFilterCriteriaBindingAware.BindingTarget {
            get {
                if(bindingTarget == null) {
                    bindingTarget = CreateFilterCriteriaBindingTarget();
                }
                return bindingTarget;
            }
        }

        internal IDisposable LockFilterCriteriaBinding() {
            return bindingTarget == null ? null : bindingTarget.Lock();
        }

        IFilterCriteriaBindingTarget CreateFilterCriteriaBindingTarget() {
            return new FilterCriteriaBindingTarget(this);
        }

        void RaiseFilterCriteriaChanged() {
            // Handlers are stored in Events under filterCriteriaChanged and called with one shared
            // FilterCriteria argument instance.
            var handler = Events[filterCriteriaChanged] as PropertyChangedEventHandler;
            if(handler != null)
                handler(this, FilterCriteriaChangedArgs);
        }
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
            add { Events.AddHandler(filterCriteriaChanged, value); }
            remove { Events.RemoveHandler(filterCriteriaChanged, value); }
        }

        /// <summary>
        /// Button element for the MRU container, supplying MRU-specific button info, skin painter
        /// and element painter.
        /// </summary>
        protected class MRUButtonElementInfoArgs : ButtonElementInfoArgs {
            public MRUButtonElementInfoArgs(MRUContainerInfoArgs parentArgs)
                : base(parentArgs) {
            }
            protected override EditorButtonObjectInfoArgs CreateButtonInfo() { return new MRUButtonInfoArgs(); }
            protected override SkinEditorButtonPainter CreatePainter(ISkinProvider skinProvider) {
                return new MRUButtonPainter(skinProvider);
            }
            public override ObjectPainter CreatePainter() {
                return MRUButtonElementPainter.Default;
            }
        }
        protected class DeleteButtonElementInfoArgs : ButtonElementInfoArgs {
            /// <summary>
            /// Shared instance with no parent element.
            /// </summary>
            public static readonly DeleteButtonElementInfoArgs Default = new DeleteButtonElementInfoArgs(null);
            public DeleteButtonElementInfoArgs(CompositeElementInfoArgs parentArgs)
                : base(parentArgs) {
            }
            protected override EditorButtonObjectInfoArgs CreateButtonInfo() { return new DeleteFilterButtonInfoArgs(); }
            protected override SkinEditorButtonPainter CreatePainter(ISkinProvider x) {
                return new DeleteFilterButtonPainter(x);
            }
        }
        protected partial class MRUContainerInfoArgs : CompositeElementInfoArgs {
            readonly FilterElementInfoArgs[] elements;
            /// <summary>
            /// The container always has two children, the content first and the MRU button after
            /// it.
            /// </summary>
            public MRUContainerInfoArgs(FilterElementInfoArgs infoArgs) {
                var mruButton = new MRUButtonElementInfoArgs(this);
                elements = new FilterElementInfoArgs[]{infoArgs, mruButton };
            }
            public sealed override IEnumerable<FilterElementInfoArgs> Children { get { return elements; } }
        }

        /// <summary>
        /// Delegates to UnwrapReducer; UpdateFilterCriteria uses it to turn reduced criteria back
        /// into the outer form.
        /// </summary>
        public static CriteriaOperator Unwrap(CriteriaOperator value) {
            return UnwrapReducer.Apply(value);
        }
    }
}
