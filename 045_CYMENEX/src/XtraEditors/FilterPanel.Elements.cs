/*
 * Defines the visual elements of a filter panel and the painters that measure, lay out and draw
 * them. Each element is an info-args object whose CreatePainter returns a shared painter instance.
 * Calc runs the painter's CalcObjectBounds once and then skips it until SetDirty clears the ready
 * flag, and HitTest answers only for elements that have been calculated. Composite elements expose
 * their parts through Children, which drives dirty marking, hit testing, visiting and flattening,
 * so the order Children yields is the order parts are laid out and searched. Buttons forward their
 * default action to their owning composite, which runs a reducer built from its own criteria over
 * the whole filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Filtering;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Filtering;
using static CYMENEX.XtraEditors.Controls.EditorButtonHelper;

namespace CYMENEX.XtraEditors {
    #region Filter Panel

    public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IDisposable {
        protected partial class MRUContainerInfoArgs : CompositeElementInfoArgs {
            /// <summary>
            /// The first entry of the element list is the content; the painter lays it out to the
            /// left of the button, or to the right in right-to-left mode.
            /// </summary>
            protected internal FilterElementInfoArgs ContentArgs {
                get { return elements[0]; }
            }

            /// <summary>
            /// The second entry, cast with as, so this is null when that entry is some other
            /// element type.
            /// </summary>
            protected internal MRUButtonElementInfoArgs Button {
                get { return elements[1] as MRUButtonElementInfoArgs; }
            }

            public override sealed ObjectPainter CreatePainter() {
                return MRUContainerElementPainter.Default;
            }

            /// <summary>
            /// A default action on the container itself returns the filter unchanged, so it never
            /// edits the criteria.
            /// </summary>
            public override sealed CriteriaOperator DoDefaultAction(CriteriaOperator criteria) {
                return criteria;
            }
        }

        protected class MRUContainerElementPainter : FilterElementPainter {
            /// <summary>
            /// Single shared painter for every MRU container; the private constructor keeps this
            /// the only instance.
            /// </summary>
            public static readonly MRUContainerElementPainter Default = new MRUContainerElementPainter();

            private MRUContainerElementPainter() { }

            /// <summary>
            /// Content sits at its minimum size, centred vertically, and the button follows it
            /// unless that would overflow. For example, Bounds (0,0,200,30), content 150x20 and
            /// button 16x16 give content (0,5,150,20), button x = Min(184,150) = 150 at
            /// (150,7,16,16), and Content (0,5,184,20); a 190-wide content would pin the button at
            /// x 184.
            /// </summary>
            public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                var args = e as MRUContainerInfoArgs;

                var argsSz = CalcElementMinBounds(args, args.ContentArgs);
                var content = args.ContentArgs;
                content.Bounds = new Rectangle(args.Bounds.X, args.Bounds.Y + (args.Bounds.Height - argsSz.Height) / 2, argsSz.Width, argsSz.Height);

                var buttonSz = CalcElementMinBounds(args, args.Button);
                var x = Math.Min((args.Bounds.Right - buttonSz.Width), args.ContentArgs.Bounds.Right);

                args.Button.Bounds = args.Button.Content = new Rectangle(x, args.Bounds.Y + (args.Bounds.Height - buttonSz.Height) / 2, buttonSz.Width, buttonSz.Height);

                var h = Math.Max(buttonSz.Height, argsSz.Height);

                // The full bounds act as both border and hit box, so HitTest accepts a point
                // anywhere in the container, not only inside Content.
                args.Border = args.HitBox = args.Bounds;
                // Content is centred on the taller of the two parts and leaves the button's width
                // free on the right.
                args.Content = new Rectangle(args.Bounds.X, args.Bounds.Y + (args.Bounds.Height - h) / 2, args.Bounds.Width - buttonSz.Width, h);

                // Mirroring runs after the left-to-right layout, and each rectangle is flipped
                // inside Bounds.
                if (args.RightToLeft) {
                    args.Button.Bounds = args.Button.Content = FilterElementPainter.UpdateRTL(args.Button.Bounds, args.Bounds);
                    args.ContentArgs.Bounds = FilterElementPainter.UpdateRTL(args.ContentArgs.Bounds, args.Bounds);
                    args.Content = FilterElementPainter.UpdateRTL(args.Content, args.Bounds);
                }

                return CalcBoundsByClientRectangle(args, args.Content);
            }

            /// <summary>
            /// Minimum width is the content width alone, and height is the taller of content and
            /// button; e.g. content 150x20 and button 16x16 give 150x20, which
            /// CalcBoundsByClientRectangle turns into the element's bounds.
            /// </summary>
            public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
                var args       = e as MRUContainerInfoArgs;
                var buttonSize = CalcElementMinBounds(args, args.Button).Size;
                var contentSz  = CalcElementMinBounds(args, args.ContentArgs).Size;
                    
                var size = new Size(contentSz.Width, Math.Max(buttonSize.Height, contentSz.Height));
                    
                return CalcBoundsByClientRectangle(args, new Rectangle(Point.Empty, size));
            }

            /// <summary>
            /// Content is drawn with trimming into the Content rectangle, which leaves out the
            /// button width, and then the button is drawn in its own bounds.
            /// </summary>
            public override void DrawObject(ObjectInfoArgs e) {
                var args = e as MRUContainerInfoArgs;

                DrawElementWithTrimming(args, args.Content, args.ContentArgs);
                DrawElement(args, args.Button);
            }
        }

        /// <summary>
        /// Wraps one element as an MRU list item. The wrapped element is its only child, so hit
        /// testing and visiting reach it but never the delete button.
        /// </summary>
        protected class MRUItemInfoArgs : CompositeElementInfoArgs {
            private readonly FilterElementInfoArgs element;

            public MRUItemInfoArgs(FilterElementInfoArgs infoArgs) {
                element = infoArgs;
            }

            public override sealed IEnumerable<FilterElementInfoArgs> Children {
                get {
                    yield return element;
                }
            }

            protected internal FilterElementInfoArgs ContentArgs {
                get { return element; }
            }

            /// <summary>
            /// Returns the shared default delete button. It is used here only to measure a width;
            /// it is not a child and this item's painter never draws it.
            /// </summary>
            protected internal DeleteButtonElementInfoArgs Button {
                get { return DeleteButtonElementInfoArgs.Default; }
            }

            public override sealed ObjectPainter CreatePainter() {
                return MRUItemElementPainter.Default;
            }

            /// <summary>
            /// An MRU item has no reducer in this override, so the criteria pass through unchanged.
            /// </summary>
            public override sealed CriteriaOperator DoDefaultAction(CriteriaOperator criteria) {
                return criteria;
            }
        }

        protected class MRUItemElementPainter : FilterElementPainter {
            public static readonly MRUItemElementPainter Default = new MRUItemElementPainter();

            private MRUItemElementPainter() { }

            /// <summary>
            /// Width is the content width minus the delete button width and height is the content
            /// height alone; e.g. content 120x18 and button 14x14 give 106x18.
            /// </summary>
            public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
                var args        = e as MRUItemInfoArgs;
                var sizeButton  = CalcElementMinBounds(args, args.Button).Size;
                var sizeContent = CalcElementMinBounds(args, args.ContentArgs).Size;
                    
                var size = new Size(sizeContent.Width - sizeButton.Width, sizeContent.Height);
                    
                return CalcBoundsByClientRectangle(args, new Rectangle(Point.Empty, size));
            }

            public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                var args       = e as MRUItemInfoArgs;
                var buttonSz   = CalcElementMinBounds(args, args.Button);
                var argsSz     = CalcElementMinBounds(args, args.ContentArgs);
                // Content and the wrapped element share one rectangle. It is left-aligned, centred
                // vertically, and narrowed to the same width as the minimum bounds.
                args.Content = args.ContentArgs.Bounds = new Rectangle(args.Bounds.X,
                                                                       args.Bounds.Y + (args.Bounds.Height - argsSz.Height) / 2,
                                                                       argsSz.Width - buttonSz.Width, argsSz.Height);

                args.Border = args.HitBox = args.Bounds;

                if(args.RightToLeft) {
                    // Both rectangles are mirrored together so the wrapped element keeps matching
                    // Content.
                    args.ContentArgs.Bounds = args.Content = FilterElementPainter.UpdateRTL(args.Content, args.Bounds);
                }

                return CalcBoundsByClientRectangle(args, args.Content);
            }

            public override void DrawObject(ObjectInfoArgs e) {
                var args = e as MRUItemInfoArgs;

                // Only the wrapped element is drawn; the button measured above has no painting
                // step here.
                DrawElement(args, args.ContentArgs);
            }

            /// <summary>
            /// With an active skin, a selected item takes the MRU-specific highlighted element,
            /// falling back to the general one, and prefers its fade-colour option over its
            /// background solid colour. An unselected item takes the filter control back colour
            /// option, else the skin's mapping of the system window colour. With no skin, or a
            /// selected item with no highlight element, the result is Transparent.
            /// </summary>
            protected override Color GetClipColor(GraphicsCache cache, FilterElementInfoArgs args) {
                if(!string.IsNullOrEmpty(cache.ActiveSkinName)) { // skin is active
                    var skin = CommonSkins.GetSkin(cache);
                    if(args.State == ObjectState.Selected) {    // selected mru item
                        SkinElement el = skin[CommonSkins.SkinHighlightedItemMruFilter] ?? skin[CommonSkins.SkinHighlightedItem];
                        if(el != null) {
                            Color color = el.Properties.GetColor(CommonSkins.OptGridFilterPanelFadeColor);
                            if(!color.IsEmpty) {
                                return color;
                            }
                            return el.ActualInfo.GetSolidColor(0, SkinImagePart.BackgroundCenter, false, 0, null);
                        }
                    }
                    else {  // predefined combo / criteria behind  
                        Color color = skin.Properties.GetColor(CommonSkins.OptFilterControlBackColor);
                        if(!color.IsEmpty) {
                            return color;
                        }

                        return skin.GetSystemColor(SystemColors.Window);
                    }
                }

                return Color.Transparent;
            }
        }

        #region Aggregate | expression.[Avg|Count|Max|Min|Sum](any) [= | <= | >= | <> | < | > | is null | like] (const)

        /// <summary>
        /// Lays out an aggregate condition as property, dot, aggregate name, then the aggregated
        /// expression, an optional condition and a delete button.
        /// </summary>
        protected class AggregateElementInfoArgs : CompositeElementInfoArgs {
            private readonly FilterElementInfoArgs property;
            private readonly FilterElementInfoArgs dot;
            private readonly FilterElementInfoArgs name;
            private readonly FilterElementInfoArgs agregatedExpression;
            private readonly FilterElementInfoArgs condSpace;
            private readonly FilterElementInfoArgs condition;
            private readonly FilterElementInfoArgs deleteButton;

            public AggregateElementInfoArgs(IServiceProvider serviceProvider,
                                            AggregateOperand aggregate,
                                            FilterElementInfoArgs property,
                                            FilterElementInfoArgs agregatedExpression,
                                            FilterElementInfoArgs condition)
                : base(serviceProvider, aggregate) {
                this.property = property;
                dot = new DotElementInfoArgs(null); {
                    // The name text is the localized string for the aggregate type when one
                    // exists, otherwise the menu string for that type.
                    var type = aggregate.AggregateType;
                    name = new NameElementInfoArgs(serviceProvider, x => x.GetString(type) ?? OperationHelper.GetMenuStringByType(type));
                }

                // When an aggregated expression follows, the name's right margin is trimmed so
                // name and expression sit together. Index -1 is accepted because only Left trims
                // depend on the index.
                if(agregatedExpression != null) {
                    name.TrimMargins(-1, FilterElementInfoArgs.Margins.Right);
                    this.agregatedExpression = agregatedExpression;
                }

                // The space is created only together with a condition, so both are null or both
                // are set, and Children yields them as a pair.
                if(condition != null) {
                    this.condition = condition;
                    condSpace = new SpaceElementInfoArgs(" ");
                }

                deleteButton = new DeleteButtonElementInfoArgs(this);
            }

            /// <summary>
            /// This order is both the layout order and the hit-test order.
            /// </summary>
            public override sealed IEnumerable<FilterElementInfoArgs> Children {
                get {
                    yield return property;
                    yield return dot;
                    yield return name;

                    if(agregatedExpression != null) {
                        var index = 0;
                        // A nested aggregate contributes its parts without its delete button. Only
                        // the first yielded part (index 0) has its left margin trimmed, because
                        // TrimMargins ignores Left for any index above 0.
                        foreach(var child in AggregateElementInfoArgs.Flatten<AggregateElementInfoArgs>(agregatedExpression)) {
                            yield return child.TrimMargins(index++, FilterElementInfoArgs.Margins.Left);
                        }
                    }

                    if(condition != null) {
                        yield return condSpace;
                        yield return condition;
                    }

                    yield return deleteButton;
                }
            }

            /// <summary>
            /// Origin is taken from the property element, or null when there is none.
            /// </summary>
            protected internal override string GetOrigin() {
                if(property == null) return null;
                return property.GetOrigin();
            }
        }

        #endregion

        #region Empty

        /// <summary>
        /// Text-only placeholder element; MaxHeight limits the measured size.
        /// </summary>
        protected class EmptyElementInfoArgs : FilterElementInfoArgs {
            public int MaxHeight { get; set; }
            public string Text { get; set; }

            public override ObjectPainter CreatePainter() {
                return EmptyElementPainter.Instance;
            }
        }

        protected class EmptyElementPainter : FilterElementPainter {
            public static readonly EmptyElementPainter Instance = new EmptyElementPainter();

            private EmptyElementPainter() { }

            public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                var args = e as EmptyElementInfoArgs;

                // The separator-word font and colour are applied both before measuring and before
                // drawing, so the text is measured and drawn the same way.
                TextElementPainter.ApplyForeColorAndFont(args, CommonSkins.SkinFilterPanelSeparatorWord);

                return TextElementPainter.CalcTextSize(args, args.Text, args.MaxHeight);
            }

            public override void DrawObject(ObjectInfoArgs e) {
                var args = e as EmptyElementInfoArgs;

                TextElementPainter.ApplyForeColorAndFont(args, CommonSkins.SkinFilterPanelSeparatorWord);
                TextElementPainter.DrawText(args, args.Text);
            }
        }
        #endregion

        #region Button (+/x) buttons bases types

        /// <summary>
        /// Base for the panel's small buttons. It wraps an editor button info and obtains its skin
        /// painter lazily.
        /// </summary>
        protected abstract class ButtonElementInfoArgs : FilterElementInfoArgs {
            private readonly EditorButtonObjectInfoArgs info;
            private readonly CompositeElementInfoArgs parentArgs;
            private EditorButtonPainter buttonPainter;

            protected ButtonElementInfoArgs(CompositeElementInfoArgs parentArgs) {
                // CreateButtonInfo is virtual and runs in this base constructor before derived
                // fields are set, so an override must not depend on its own instance state.
                info = CreateButtonInfo();
                this.parentArgs = parentArgs;
            }

            public EditorButtonObjectInfoArgs Info {
                get {
                    return info;
                }
            }

            public CompositeElementInfoArgs ParentArgs {
                get {
                    return parentArgs;
                }
            }

            /// <summary>
            /// Cache and right-to-left flag are copied into the button info on every call because
            /// they can change between layouts. The painter is created once through GetPainter and
            /// reused until SetDirty drops it.
            /// </summary>
            public EditorButtonPainter EnsureButtonPainter() {
                info.Cache = Cache;
                info.RightToLeft = RightToLeft;
                if(buttonPainter == null) {
                    buttonPainter = GetPainter(Cache, CreatePainter);
                }
                return buttonPainter;
            }

            /// <summary>
            /// State lives only in the button info, so the state the element reports and the state
            /// the button painter reads are the same value.
            /// </summary>
            public override sealed ObjectState State {
                get {
                    return info.State;
                }
                set {
                    info.State = value;
                }
            }

            protected abstract EditorButtonObjectInfoArgs CreateButtonInfo();
            protected abstract SkinEditorButtonPainter CreatePainter(ISkinProvider x);

            /// <summary>
            /// A button is interactive only when it has a parent composite to act for.
            /// </summary>
            public override sealed bool IsInteractive {
                get {
                    return parentArgs != null;
                }
            }

            /// <summary>
            /// The button's action is its parent's action, so a delete button runs the parent's
            /// reducer over the whole filter.
            /// </summary>
            public override sealed CriteriaOperator DoDefaultAction(CriteriaOperator criteria) {
                return ParentArgs.DoDefaultAction(criteria);
            }

            /// <summary>
            /// Dropping the cached painter makes the next EnsureButtonPainter fetch a new one from
            /// the current cache.
            /// </summary>
            public override sealed void SetDirty() {
                base.SetDirty();
                buttonPainter = null;
            }

            public override ObjectPainter CreatePainter() {
                return ButtonElementPainter.Instance;
            }
        }

        #endregion

        #region Composite

        /// <summary>
        /// Base for elements built from parts; Children drives dirty marking, hit testing, visiting
        /// and flattening.
        /// </summary>
        protected abstract class CompositeElementInfoArgs : FilterElementInfoArgs {
            private readonly ICriteriaVisitor<CriteriaOperator> removeReducer;
                
            protected CompositeElementInfoArgs(IServiceProvider serviceProvider, CriteriaOperator criteria) : base(serviceProvider) {
                // The reducer is built from this element's own criteria, and the default action
                // runs it over the full filter.
                removeReducer = new RemoveReducer(criteria);
            }
            /// <summary>
            /// With no criteria there is no reducer, and DoDefaultAction passes the criteria
            /// through.
            /// </summary>
            protected CompositeElementInfoArgs() { removeReducer = null; }

            public virtual IEnumerable<FilterElementInfoArgs> Children {
                get {
                    yield break;
                }
            }

            public Rectangle Border { get; internal set; }

            /// <summary>
            /// Base default is true; BinaryElementInfoArgs returns true only for comparison
            /// operators.
            /// </summary>
            protected internal virtual bool AlignChildrenWithMargins {
                get { return true; }
            }

            protected virtual bool IsCompact {
                get { return DisplayOptions.Compact; }
            }

            /// <summary>
            /// Marking dirty cascades through Children so the next Calc recomputes each part. Only
            /// the parts Children currently yields are reset, and Between and Binary yield fewer
            /// parts in compact mode.
            /// </summary>
            public override void SetDirty() {
                base.SetDirty();
                foreach(var compositeElementInfoArgs in Children) {
                    compositeElementInfoArgs.SetDirty();
                }
            }

            public override ObjectPainter CreatePainter() {
                return CompositeElementPainter.Instance;
            }

            /// <summary>
            /// Children are tried in yield order and the first hit wins. A point inside this
            /// element but on no child returns the composite itself, and a child answers only once
            /// it has been calculated.
            /// </summary>
            protected override FilterElementInfoArgs HitTestCore(Point location) {
                foreach(var child in Children) {
                    var el = child.HitTest(location);
                    if(el != null) {
                        return el;
                    }
                }
                return this;
            }

            /// <summary>
            /// Post-order: each child subtree is visited before this element.
            /// </summary>
            protected internal override sealed void VisitCore(Action<FilterElementInfoArgs> visit) {
                foreach(var child in Children) {
                    child.VisitCore(visit);
                }
                base.VisitCore(visit);
            }

            /// <summary>
            /// Null criteria or a missing reducer return the input unchanged; otherwise the reducer
            /// is applied through Accept.
            /// </summary>
            public override CriteriaOperator DoDefaultAction(CriteriaOperator criteria) {
                return removeReducer == null || criteria == null ?
                    criteria : criteria.Accept(removeReducer);
            }

            protected static IEnumerable<FilterElementInfoArgs> Flatten(FilterElementInfoArgs element) {
                return Flatten<CompositeElementInfoArgs>(element);
            }

            /// <summary>
            /// An element of type T is replaced by its children minus buttons, one level deep. Any
            /// other element, including a composite not of type T, is yielded itself. For example,
            /// a nested aggregate yields its property, dot and name parts but not its delete
            /// button.
            /// </summary>
            protected static IEnumerable<FilterElementInfoArgs> Flatten<T>(FilterElementInfoArgs element) where T : CompositeElementInfoArgs {
                var info = element as T;
                if(info != null) {
                    foreach(var child in info.Children) {
                        if(!(child is ButtonElementInfoArgs)) yield return child;
                    }
                }
                else yield return element;
            }
        }
        #endregion

        #region CallInfo

        /// <summary>
        /// Base of every panel element. It holds the display options, an optional appearance
        /// provider, the ready flag set by Calc and the margin-trimming flags.
        /// </summary>
        protected abstract class FilterElementInfoArgs : StyleObjectInfoArgs {
            private readonly IFilterPanelDisplayOptions displayOptions;
            private readonly IFilterPanelDefaultAppearanceProvider appearanceProvider;
            private bool isReadyCore;
            /// <summary>
            /// Area HitTest accepts besides Content; composite painters set it to their full
            /// bounds.
            /// </summary>
            internal Rectangle HitBox;

            protected FilterElementInfoArgs() {
                // Elements built without a service provider use the default display options and
                // have no appearance provider.
                displayOptions = DefaultFilterPanelDisplayOptions.Instance;
            }

            protected FilterElementInfoArgs(IServiceProvider serviceProvider) {
                // Missing services fall back to the default display options and to a null
                // provider, which the appearance methods replace with plain defaults.
                displayOptions = GetService<IFilterPanelDisplayOptions>(serviceProvider) ?? DefaultFilterPanelDisplayOptions.Instance;
                appearanceProvider = GetService<IFilterPanelDefaultAppearanceProvider>(serviceProvider);
            }

            public Rectangle Content { get; set; }

            public virtual void SetDirty() {
                isReadyCore = false;
            }

            /// <summary>
            /// Bounds are computed only when the element is not ready; the flag is then set, so
            /// repeated calls do nothing until SetDirty.
            /// </summary>
            public void Calc(ObjectPainter painter) {
                if(!isReadyCore) {
                    painter.CalcObjectBounds(this);
                }
                isReadyCore = true;
            }

            public virtual ObjectPainter CreatePainter() {
                return ObjectPainter.Empty;
            }

            /// <summary>
            /// An element that was never calculated, or was marked dirty, returns null even when
            /// the point lies inside its old bounds.
            /// </summary>
            public FilterElementInfoArgs HitTest(Point location) {
                if(isReadyCore) {
                    if(Content.Contains(location) || HitBox.Contains(location)) {
                        return HitTestCore(location);
                    }
                }
                return null;
            }

            /// <summary>
            /// A null callback is ignored.
            /// </summary>
            public void Visit(Action<FilterElementInfoArgs> visit) {
                if(visit != null) VisitCore(visit);
            }

            public virtual bool IsInteractive { get { return false; } }

            protected internal virtual bool Stateless { get { return false; } }
            protected internal virtual bool Statefull { get { return displayOptions.Statefull; } }
            protected IFilterPanelDisplayOptions DisplayOptions { get { return displayOptions; } }

            protected virtual FilterElementInfoArgs HitTestCore(Point location) {
                return this;
            }

            protected internal virtual void VisitCore(Action<FilterElementInfoArgs> visit) {
                visit(this);
            }

            public virtual CriteriaOperator DoDefaultAction(CriteriaOperator criteria) {
                return criteria;
            }

            /// <summary>
            /// Flags so Left and Right can be combined; zero means no margin is trimmed.
            /// </summary>
            [Flags]
            public enum Margins { Left = 1, Right = 2 }

            protected internal virtual string GetOrigin() {
                return null;
            }

            /// <summary>
            /// Without a provider, each call creates a new blank default appearance.
            /// </summary>
            protected internal virtual AppearanceDefault CreateDefaultAppearance() {
                if(appearanceProvider == null) {
                    return new AppearanceDefault();
                }
                return appearanceProvider.CreateDefault();
            }

            /// <summary>
            /// Without a provider, the empty appearance is a FrozenAppearance.
            /// </summary>
            protected override AppearanceObject CreateEmptyAppearance() {
                if(appearanceProvider == null) {
                    return new FrozenAppearance();
                }
                return appearanceProvider.CreateEmpty();
            }

            protected internal bool HasTrimmedMargins {
                get {
                    return trimmedMarginsCore != 0;
                }
            }

            /// <summary>
            /// In right-to-left mode the stored flags are swapped, so callers get the visual side.
            /// For example, a stored Left reads as Right, and Left|Right stays Left|Right.
            /// </summary>
            protected internal Margins GetTrimmedMargins() {
                if (!RightToLeft) return trimmedMarginsCore;
                var val = (Margins)0;
                if ((trimmedMarginsCore & Margins.Left) == Margins.Left) {
                    val |= Margins.Right;
                }
                if ((trimmedMarginsCore & Margins.Right) == Margins.Right) {
                    val |= Margins.Left;
                }
                return val;
            }

            private Margins trimmedMarginsCore = (Margins)0;
            /// <summary>
            /// Replaces the stored flags instead of adding to them, and returns this so Children
            /// can yield the result directly.
            /// </summary>
            protected internal FilterElementInfoArgs TrimMargins(Margins margins) {
                trimmedMarginsCore = margins;
                return this;
            }

            /// <summary>
            /// Left is applied only at index 0 or below. Index 0 with Left sets it, index 1 with
            /// Left leaves the flags unchanged, and Right is applied at any index.
            /// </summary>
            protected internal FilterElementInfoArgs TrimMargins(int index, Margins margins) {
                if(margins == Margins.Left && index > 0) return this;

                trimmedMarginsCore = margins;
                return this;
            }
        }
        #endregion

        #region Legacy
        /// <summary>
        /// Plain text element; unlike the empty element, it sets no skin font or colour before
        /// measuring or drawing.
        /// </summary>
        protected class LegacyElementInfoArgs : FilterElementInfoArgs {
            public int MaxHeight { get; set; }

            private readonly string text;

            public LegacyElementInfoArgs(string text) {
                this.text = text;
            }

            public string Text { get { return text; } }
            public override ObjectPainter CreatePainter() { return LegacyElementPainter.Instance; }
        }

        protected class LegacyElementPainter : FilterElementPainter {
            public static readonly LegacyElementPainter Instance = new LegacyElementPainter();

            private LegacyElementPainter() { }

            /// <summary>
            /// Measured size of the text, limited by MaxHeight.
            /// </summary>
            public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                var args = e as LegacyElementInfoArgs;

                return TextElementPainter.CalcTextSize(args, args.Text, args.MaxHeight);
            }

            public override void DrawObject(ObjectInfoArgs e) {
                var args = e as LegacyElementInfoArgs;

                TextElementPainter.DrawText(args, args.Text);
            }
        }
        #endregion

        #region Between | expression [[not] between] (from, to)
        /// <summary>
        /// Lays out a between condition with its two bounds and a delete button.
        /// </summary>
        protected class BetweenElementInfoArgs : CompositeElementInfoArgs {
            private readonly FilterElementInfoArgs property;
            private readonly FilterElementInfoArgs name;
            private readonly FilterElementInfoArgs begin;
            private readonly FilterElementInfoArgs separator;
            private readonly FilterElementInfoArgs ellipsis;
            private readonly FilterElementInfoArgs end;
            private readonly FilterElementInfoArgs deleteButton;

            public BetweenElementInfoArgs(IServiceProvider serviceProvider,
                                          BetweenOperator between,
                                          FilterElementInfoArgs property,
                                          FilterElementInfoArgs begin,
                                          FilterElementInfoArgs end)
                : base(serviceProvider, between) {
                this.property = property;
                // The name text is the localizer's between string, looked up through the service
                // provider.
                name = new SeparatorNameElementInfoArgs(serviceProvider, x => x.GetBetweenString());
                this.begin = begin;
                this.end = end;
                separator = new SeparatorElementInfoArgs(FilterPanelLocalizer.GetString(FilterPanelLocalizerStringId.AndSeparator));
                // In compact mode only the two bounds are shown, joined by this ellipsis instead
                // of the separator.
                ellipsis = new EllipsisElementInfoArgs("…");
                deleteButton = new DeleteButtonElementInfoArgs(this);
            }

            /// <summary>
            /// Full form is property, name, begin, separator, end and delete button; compact form
            /// is begin, ellipsis, end and delete button.
            /// </summary>
            public override sealed IEnumerable<FilterElementInfoArgs> Children {
                get {
                    if(!IsCompact) {
                        yield return property;
                        yield return name;
                    }

                    yield return begin;

                    if(!IsCompact) {
                        yield return separator;
                    }
                    else {
                        yield return ellipsis;
                    }

                    yield return end;
                    yield return deleteButton;
                }
            }

            protected internal override string GetOrigin() {
                if(property == null) return null;
                return property.GetOrigin();
            }
        }
        #endregion

        #region Binary | expression BinaryOperatorType [Compare|Equals|LessOrEqual|...] expression

        protected partial class BinaryElementInfoArgs : CompositeElementInfoArgs {
            private readonly FilterElementInfoArgs left;
            private readonly FilterElementInfoArgs @operator;
            private readonly FilterElementInfoArgs right;
            private readonly FilterElementInfoArgs deleteButton;

            public BinaryElementInfoArgs(IServiceProvider serviceProvider, BinaryOperator binary, FilterElementInfoArgs left, FilterElementInfoArgs right)
                : base(serviceProvider, binary) {
                // The operator element is always a BinaryOperatorTypeElementInfoArgs, so the casts
                // below cannot fail.
                @operator = new BinaryOperatorTypeElementInfoArgs(serviceProvider, binary);
                this.left = left;
                this.right = right;
                deleteButton = new DeleteButtonElementInfoArgs(this);
            }

            /// <summary>
            /// Children align with margins only for comparison operators.
            /// </summary>
            protected internal override sealed bool AlignChildrenWithMargins {
                get { return ((BinaryOperatorTypeElementInfoArgs)@operator).IsComparison; }
            }

            /// <summary>
            /// Never compact when the left side is an aggregate, so the aggregate's parts stay
            /// visible.
            /// </summary>
            protected override sealed bool IsCompact {
                get { return base.IsCompact && !(left is AggregateElementInfoArgs); }
            }

            public override sealed IEnumerable<FilterElementInfoArgs> Children {
                get {
                    if (!IsCompact) {
                        // An aggregate on the left is spliced in as its parts without its delete
                        // button; any other left element is yielded as is.
                        foreach (var child in AggregateElementInfoArgs.Flatten<AggregateElementInfoArgs>(left)) {
                            yield return child;
                        }
                        yield return @operator;
                    }

                    // The right operand is shown in both compact and full mode.
                    yield return right;

                    // Only comparison operators get a delete button of their own.
                    if(((BinaryOperatorTypeElementInfoArgs)@operator).IsComparison) {
                        yield return deleteButton;
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
