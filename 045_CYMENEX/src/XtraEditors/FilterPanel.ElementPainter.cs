/*
 * Measures and draws the separator, value and value-list elements of the filter panel. Each
 * separator kind has one shared painter instance, and an element's info args choose which instance
 * to use. The painter writes layout results back into the args: CalcObjectBounds measures the
 * text, centers it in the client rectangle and stores the result in Content. DrawObject later
 * draws into Content, so bounds must be calculated before drawing. Values build their display text
 * and editor settings lazily, and a list of values is laid out with comma separators between the
 * values.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;

namespace CYMENEX.XtraEditors;
public partial class FilterPanel {
    /// <summary>
    /// The private constructor and the static fields below make this a fixed set of shared
    /// instances; the nested subclasses can still call the private constructor because they are
    /// members of this class.
    /// </summary>
    protected class SeparatorElementPainter : TextElementPainter {
        public static readonly FilterElementPainter Word = new WordSeparatorElementPainter();
        public static readonly FilterElementPainter Symbol = new SymbolSeparatorElementPainter();
        public static readonly FilterElementPainter Dot = new DotSeparatorElementPainter();
        public static readonly FilterElementPainter DotGlyph = new DotSeparatorGlyphPainter();
        public static readonly FilterElementPainter Space = new SpaceSeparatorElementPainter();
        public static readonly FilterElementPainter Name = new NameSeparatorElementPainter();
        public static readonly FilterElementPainter Ellipsis = new EllipsisSeparatorElementPainter();

        SeparatorElementPainter() { }

        protected class WordSeparatorElementPainter : SeparatorElementPainter {
            protected override string GetBackgroundSkinElementName() => CommonSkins.SkinFilterPanelSeparatorWord;
            /// <summary>
            /// GetMargin is given the word separator skin element and a padding of 3 on the left
            /// and 3 on the right.
            /// </summary>
            protected override System.Windows.Forms.Padding GetClientMargin(FilterElementInfoArgs args) { return GetMargin(args, GetBackgroundSkinElementName(), new System.Windows.Forms.Padding(3, 0, 3, 0)); }
        }
        protected class SymbolSeparatorElementPainter : SeparatorElementPainter {
            protected override string GetBackgroundSkinElementName() => CommonSkins.SkinFilterPanelSeparator;
            /// <summary>
            /// Symbols such as the comma sit close to the preceding text: GetMargin is given a
            /// padding of 1 on the left and 3 on the right.
            /// </summary>
            protected override System.Windows.Forms.Padding GetClientMargin(FilterElementInfoArgs args) { return GetMargin(args, GetBackgroundSkinElementName(), new System.Windows.Forms.Padding(1, 0, 3, 0)); }
        }
        protected class DotSeparatorElementPainter : SymbolSeparatorElementPainter {
            /// <summary>
            /// Dots reuse the symbol skin element but get a symmetric padding of 1 on each side.
            /// </summary>
            protected override System.Windows.Forms.Padding GetClientMargin(FilterElementInfoArgs args) { return GetMargin(args, GetBackgroundSkinElementName(), new System.Windows.Forms.Padding(1, 0, 1, 0)); }
        }
        protected class DotSeparatorGlyphPainter : GlyphElementPainter {
            /// <summary>
            /// One glyph is registered and GetGlyphIndex always returns 0, so every dot uses the
            /// same image; HasDotGlyph queries this instance.
            /// </summary>
            public DotSeparatorGlyphPainter() : base(1) { }
            protected override int GetGlyphIndex(FilterElementInfoArgs args) { return 0; }
            protected override string GetBackgroundSkinElementName() => CommonSkins.SkinFilterPanelSeparatorDot;
        }
        protected class SpaceSeparatorElementPainter : SeparatorElementPainter {
            protected override string GetBackgroundSkinElementName() => CommonSkins.SkinFilterPanelSeparatorSpace;
            protected override System.Windows.Forms.Padding GetClientMargin(FilterElementInfoArgs args) { return GetMargin(args, GetBackgroundSkinElementName(), System.Windows.Forms.Padding.Empty); }
            protected virtual System.Drawing.Size GetSpaceSize(SeparatorElementInfoArgs args) {
                // When ApplyForeColorAndFont returns true for the space skin element, the space
                // has no text extent and is drawn only as skin background. Otherwise its size is
                // the separator text, measured with the symbol separator's font against a maximum
                // width of 1000.
                if(ApplyForeColorAndFont(args, GetBackgroundSkinElementName())) {
                    return System.Drawing.Size.Empty;
                }
                ApplyForeColorAndFont(args, CommonSkins.SkinFilterPanelSeparator);
                return args.Appearance.CalcTextSizeInt(args.Cache, GetText(args), 1000);
            }
            public override System.Drawing.Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
                var info = e as SeparatorElementInfoArgs;
                return CalcBoundsByClientRectangleCore(new System.Drawing.Rectangle(System.Drawing.Point.Empty, GetSpaceSize(info)), info);
            }
            public override System.Drawing.Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                var info = e as SeparatorElementInfoArgs;
                var client = GetObjectClientRectangle(info);
                // Content gets the space size centered in the client rectangle, the same placement
                // the base painter uses for text.
                info.Content = PlacementHelper.Arrange(GetSpaceSize(info), client, System.Drawing.ContentAlignment.MiddleCenter);
                return CalcBoundsByClientRectangleCore(info.Content, info);
            }
            public override void DrawObject(ObjectInfoArgs e) {
                var info = e as SeparatorElementInfoArgs;
                // Nothing is drawn unless the space skin element was applied; this painter never
                // draws the separator text itself.
                if(ApplyForeColorAndFont(info, GetBackgroundSkinElementName())) {
                    DrawSkinBackground(info, info.Bounds, false);
                }
            }
        }
        protected class NameSeparatorElementPainter : WordSeparatorElementPainter {
            public override void DrawObject(ObjectInfoArgs e) {
                var info = e as SeparatorElementInfoArgs;
                // Uses the same layout as a word separator but draws with NameColor instead of the
                // PropertyColor that the base DrawObject applies.
                ApplyForeColorAndFont(info, GetBackgroundSkinElementName(), NameColor);
                info.Appearance.DrawString(e.Cache, GetText(info), info.Content);
            }
        }
        protected class EllipsisSeparatorElementPainter : WordSeparatorElementPainter {
            /// <summary>
            /// Keeps the word skin element but uses a padding of 1 on each side, tighter than the
            /// word separator's 3.
            /// </summary>
            protected override System.Windows.Forms.Padding GetClientMargin(FilterElementInfoArgs args) { return GetMargin(args, GetBackgroundSkinElementName(), new System.Windows.Forms.Padding(1, 0, 1, 0)); }
        }

        /// <summary>
        /// Precondition: args must be a SeparatorElementInfoArgs, because the cast fails for any
        /// other type.
        /// </summary>
        protected override string GetText(FilterElementInfoArgs args) => ((SeparatorElementInfoArgs)args).Separator;
        public override System.Drawing.Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
            var info = e as SeparatorElementInfoArgs;
            ApplyForeColorAndFont(info, GetBackgroundSkinElementName());
            // The text is measured against a maximum width of 1000 and placed at the origin,
            // because only its size matters for the minimum bounds.
            var size = info.Appearance.CalcTextSizeInt(e.Cache, GetText(info), 1000);
            return CalcBoundsByClientRectangle(info, new System.Drawing.Rectangle(System.Drawing.Point.Empty, size));
        }
        public override System.Drawing.Rectangle CalcObjectBounds(ObjectInfoArgs e) {
            var info = e as FilterElementInfoArgs;
            ApplyForeColorAndFont(info, GetBackgroundSkinElementName());
            var size = info.Appearance.CalcTextSizeInt(e.Cache, GetText(info), 1000);
            var client = GetObjectClientRectangle(info);
            // Content is the centered text rectangle that DrawObject reads. Example: a 10x14 text
            // in a 30x20 client at (0,0) is placed at (10,3).
            info.Content = PlacementHelper.Arrange(size, client, System.Drawing.ContentAlignment.MiddleCenter);
            return CalcBoundsByClientRectangle(info, info.Content);
        }
        public override void DrawObject(ObjectInfoArgs e) {
            var info = e as SeparatorElementInfoArgs;
            ApplyForeColorAndFont(info, GetBackgroundSkinElementName(), PropertyColor);
            info.Appearance.DrawString(e.Cache, GetText(info), info.Content);
        }
        /// <summary>
        /// Asks the shared dot glyph painter whether it has a glyph for these args;
        /// DotElementInfoArgs uses the answer to choose between the glyph and the text dot.
        /// </summary>
        public static bool HasDotGlyph(FilterElementInfoArgs args) => ((GlyphElementPainter)DotGlyph).HasGlyph(args);
    }
    /// <summary>
    /// Holds the display value of one filter operand. The text and the editor settings are built on
    /// first use through Lazy instances created with LazyThreadSafetyMode.None, which gives no
    /// guarantee under concurrent first access.
    /// </summary>
    protected class ValueElementInfoArgs : FilterElementInfoArgs, IStringImageProvider, IStringSvgImageProvider {
        readonly Lazy<string> valueCore;
        readonly Lazy<Repository.RepositoryItem> repositoryItemCore;
        readonly Lazy<Utils.Filtering.Internal.IDisplayTextService> displayTextServiceCore;
        public ValueElementInfoArgs(IServiceProvider serviceProvider, string path, OperandValue value, string customFunctionName = null)
            : base(serviceProvider) {
            // A parameter operand shows its name, or its ToString when the name is null, and has
            // no display text service or editor. displayTextServiceCore stays null in this case,
            // and GetHtmlImages guards against that with ?. .
            if(((CriteriaOperator)value).Is<OperandParameter>(out var parameter)) {
                displayTextServiceCore = null;
                valueCore = new(() => parameter.ParameterName ?? (parameter).ToString(), LazyThreadSafetyMode.None);
                repositoryItemCore = new(() => null, LazyThreadSafetyMode.None);
            } else {
                displayTextServiceCore = new(() => GetDisplayTextService(serviceProvider, path), LazyThreadSafetyMode.None);
                // The raw value is captured now; the display text service is looked up by the
                // column path only when the text or the editor settings are first requested.
                object valueObj = value.Value;
                if(!string.IsNullOrEmpty(customFunctionName)) {
                    valueCore = new(() => GetDisplayText(customFunctionName, valueObj), LazyThreadSafetyMode.None);
                } else {
                    valueCore = new(() => GetDisplayText(valueObj), LazyThreadSafetyMode.None);
                }
                // The editor settings come from the same lazily created display text service, so
                // both Lazy fields share one lookup.
                repositoryItemCore = new(GetRepositoryItem, LazyThreadSafetyMode.None);
            }
        }

        public string Value => valueCore.Value;
        protected internal Repository.RepositoryItem RepositoryItem => repositoryItemCore.Value;

        public override ObjectPainter CreatePainter() => ValueElementPainter.Instance;

        /// <summary>
        /// Returns null when no factory is registered or when TryCreate produces no service for
        /// this path.
        /// </summary>
        static Utils.Filtering.Internal.IDisplayTextService GetDisplayTextService(IServiceProvider serviceProvider, string path) {
            var factory = GetService<Utils.Filtering.Internal.IDisplayTextServiceFactory>(serviceProvider);
            Utils.Filtering.Internal.IDisplayTextService service = null;
            factory?.TryCreate(path, out service);
            return service;
        }
        string GetDisplayText(object valueObj) {
            // Prefers the display text service for the path; when there is none, falls back to the
            // default formatting below.
            if(displayTextServiceCore.Value is {} result) {
                return result.GetDisplayText(valueObj);
            }
            return GetDefaultDisplayText(valueObj);
        }
        string GetDisplayText(string customFunctionName, object valueObj) {
            // The custom function helper receives both the raw value and its ordinary display
            // text.
            return FilterControlHelpers.GetCustomFunctionDisplayValue(customFunctionName, valueObj, GetDisplayText(valueObj));
        }
        static string GetDefaultDisplayText(object value) {
            // Date and time types use the current culture's short formats, so a DateTime is shown
            // without its time part. Other values use ToString, and a null value yields null.
            if(value is DateTime) {
                return ((DateTime)value).ToShortDateString();
            }
            if(value is DateOnly) {
                return ((DateOnly)value).ToShortDateString();
            }
            if(value is DateTimeOffset) {
                return ((DateTimeOffset)value).ToString("d");
            }
            if(value is TimeOnly) {
                return ((TimeOnly)value).ToShortTimeString();
            }
            return value?.ToString();
        }
        Repository.RepositoryItem GetRepositoryItem() {
            var result = displayTextServiceCore.Value;
            if(result == null) {
                return null;
            }
            return result.GetEditorProperties() as Repository.RepositoryItem;
        }

        System.Drawing.Image IStringImageProvider.GetImage(string id)
            => HtmlImageCollectionHelper.GetImage(GetHtmlImages(), id, null, null);
        System.Drawing.Image IStringSvgImageProvider.GetImage(string id, Utils.Design.ISvgPaletteProvider palette)
            => HtmlImageCollectionHelper.GetImage(GetHtmlImages(), id, palette, null);
        object GetHtmlImages() {
            var displayTextService = displayTextServiceCore?.Value;
            var images = displayTextService?.GetHtmlImages();
            // The editor's own HtmlImages take priority; when there is no editor or it has no
            // images, the service's images are returned, which may be null.
            return RepositoryItem is null
                ? images
                : RepositoryItem.HtmlImages ?? images;
        }
    }
    protected class ValueElementPainter : TextElementPainter {
        public static readonly ValueElementPainter Instance = new ValueElementPainter();
        ValueElementPainter() { }
        /// <summary>
        /// Values always draw the value skin background, and sealing prevents derived classes from
        /// changing that or the skin element.
        /// </summary>
        protected sealed override bool ShouldDrawBackground => true;
        protected sealed override string GetBackgroundSkinElementName() => CommonSkins.SkinFilterPanelValue;
        protected override string GetText(FilterElementInfoArgs args) => ((ValueElementInfoArgs)args).Value;
        protected override bool AllowHtmlDraw(FilterElementInfoArgs args) {
            var item = ((ValueElementInfoArgs)args).RepositoryItem;
            // HTML markup in a value is rendered only when the column has an editor that allows
            // it, so parameters and values without an editor draw as plain text.
            return item is not null && item.GetAllowHtmlDraw();
        }
        public override void DrawObject(ObjectInfoArgs e) {
            // The value color is applied before the base draw so that the text uses it.
            ApplyForeColorAndFont((ValueElementInfoArgs)e, ValueColor);
            base.DrawObject(e);
        }
    }
    protected class ValuesElementInfoArgs : CompositeElementInfoArgs {
        /// <summary>
        /// Starts empty so that zero values produce no children; otherwise it holds the values at
        /// even indexes and comma separators between them.
        /// </summary>
        readonly FilterElementInfoArgs[] valuesAndSeparators = [];
        public ValuesElementInfoArgs(IServiceProvider serviceProvider, FilterElementInfoArgs[] values) {
            if(values.Length != 0) {
                // Example: three values give a length of 5, filled as v0, comma, v1, comma, v2,
                // with j advancing only on even indexes.
                valuesAndSeparators = new FilterElementInfoArgs[values.Length * 2 - 1];
                for(int i = 0, j = 0; i < valuesAndSeparators.Length; i++) {
                    if(i % 2 == 0) {
                        valuesAndSeparators[i] = values[j++];
                    } else {
                        valuesAndSeparators[i] = new CommaElementInfoArgs();
                    }
                }
            }
        }
        public ValuesElementInfoArgs(IServiceProvider serviceProvider, string path, ICollection<OperandValue> values) {
            if(values.Count > 0) {
                valuesAndSeparators = new FilterElementInfoArgs[values.Count * 2 - 1];
                using var enumerator = values.GetEnumerator();
                for(int i = 0; i < valuesAndSeparators.Length; i++) {
                    if(i % 2 == 0) {
                        // If the collection yields fewer items than its Count reported,
                        // construction stops with InvalidOperationException instead of leaving
                        // null slots.
                        if(enumerator.MoveNext()) {
                            valuesAndSeparators[i] = new ValueElementInfoArgs(serviceProvider, path, enumerator.Current);
                        } else {
                            throw new InvalidOperationException();
                        }
                    } else {
                        valuesAndSeparators[i] = new CommaElementInfoArgs();
                    }
                }
            }
        }

        public sealed override System.Collections.Generic.IEnumerable<FilterElementInfoArgs> Children => valuesAndSeparators;
        protected internal override bool AlignChildrenWithMargins => false;

        public static FilterElementInfoArgs Create(IServiceProvider serviceProvider, FilterElementInfoArgs[] values) {
            // A single value is returned as-is with no wrapper or comma; any other count,
            // including zero, gets a ValuesElementInfoArgs.
            if(values.Length == 1) {
                return values[0];
            }
            return new ValuesElementInfoArgs(serviceProvider, values);
        }
    }
}
