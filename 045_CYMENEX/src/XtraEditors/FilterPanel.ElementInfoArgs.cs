/*
 * Picks the painter for each kind of filter-panel separator element and supplies its default text.
 * Comma and dot separators take localized text when none is given. A comma is drawn as a plain
 * space when the active skin defines a separator-space element. A dot is drawn as a glyph whenever
 * the shared dot glyph painter reports one.
 */
using System;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors;
public partial class FilterPanel {
    protected partial class SpaceElementInfoArgs : SeparatorElementInfoArgs {
        public override ObjectPainter CreatePainter() => SeparatorElementPainter.Space;
    }
    protected class CommaElementInfoArgs : SeparatorElementInfoArgs {
        public CommaElementInfoArgs(string comma = null)
            : base(comma ?? FilterPanelLocalizer.GetString(FilterPanelLocalizerStringId.CommaSeparator)) {
        }
        public override ObjectPainter CreatePainter() => ForceSpaces(this) ? SeparatorElementPainter.Space : SeparatorElementPainter.Symbol;
        /// <summary>
        /// The space form is used only when a skin is active (its name is non-empty) and that skin
        /// has the separator-space element; in every other case the comma is drawn as a symbol.
        /// </summary>
        static bool ForceSpaces(SeparatorElementInfoArgs args) => !string.IsNullOrEmpty(args.Cache.ActiveSkinName) && CommonSkins.GetSkin(args.Cache)[CommonSkins.SkinFilterPanelSeparatorSpace] != null;
    }
    protected class DotElementInfoArgs : SeparatorElementInfoArgs {
        public DotElementInfoArgs(string dot = null)
            : base(dot ?? FilterPanelLocalizer.GetString(FilterPanelLocalizerStringId.DotSeparator)) {
        }
        public override ObjectPainter CreatePainter() => SeparatorElementPainter.HasDotGlyph(this) ? SeparatorElementPainter.DotGlyph : SeparatorElementPainter.Dot;
    }
    protected class EllipsisElementInfoArgs : SeparatorElementInfoArgs {
        public EllipsisElementInfoArgs(string range = "…") : base(range) {
        }
        public override ObjectPainter CreatePainter() => SeparatorElementPainter.Ellipsis;
    }
    protected class SeparatorNameElementInfoArgs : SeparatorElementInfoArgs {
        /// <summary>
        /// The names source is resolved from the service provider once and getName runs during
        /// construction, so the text stays fixed for the element's lifetime.
        /// </summary>
        public SeparatorNameElementInfoArgs(IServiceProvider serviceProvider, Func<ILocalaizableCriteriaToStringProcessorOpNamesSource, string> getName)
            : base(getName(GetService<ILocalaizableCriteriaToStringProcessorOpNamesSource>(serviceProvider))) {
        }
        public override ObjectPainter CreatePainter() => SeparatorElementPainter.Name;
    }
}
