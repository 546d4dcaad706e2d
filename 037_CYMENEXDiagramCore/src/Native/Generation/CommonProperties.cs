/*
 * Builds the list of layout-related property descriptors for the diagram control, one entry per
 * layout option read off `IDiagramControl`. Entries are grouped by layout algorithm: tree,
 * Sugiyama, tip-over tree, circular, mind-map tree and org chart. Each entry is tagged with the
 * shared `Layout` diagram category and with an `OptionCategory` naming its algorithm. The caller
 * may supply one optional name callback, which is handed unchanged to every `Property` call, so a
 * single hook reaches the whole set. Nothing is cached or shared between calls.
 */
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Layout;
using System;
using System.Linq.Expressions;


namespace CYMENEX.Diagram.Core.Native.Generation
{
    public static partial class CommonProperties
    {
        /// <summary>
        /// Returns a new array on each call, so callers may reorder or filter it without affecting
        /// later calls. The optional `updatePropertyName` delegate receives a string and an
        /// `OptionCategory` and returns a string. It defaults to null and is forwarded as is to
        /// every entry, with no null check here. Any handling of a null callback therefore happens
        /// inside `Property`. Being private and static, the method is reachable only from other
        /// parts of the partial `CommonProperties` class.
        /// </summary>
        static PropertyInfo[] CreateDiagramControlLayoutPropertyInfos(Func<string, OptionCategory, string> updatePropertyName = null) {
            // Entries are listed in a fixed order, with each algorithm's options kept together:
            // nine tree, six Sugiyama, eight tip-over tree, three circular, eleven mind-map and
            // ten org chart. Anything that depends on position in the returned array relies on
            // this order, so insert new options inside their own group. Each entry pairs a lambda
            // selecting an `IDiagramControl` property with that property's declared type as the
            // second generic argument, for example `double` for spacings and `Alignment` for
            // alignments. The mind-map orientation entry passes every argument positionally rather
            // than by name. Its values include `PropertyModifier.Public` and `Platform.All`,
            // alongside the same `Layout` category, option category and `updatePropertyName` that
            // the named entries use. Changing the parameter order of `Property` would silently
            // shift that entry's arguments while leaving the named-argument entries unaffected.
            return new[] {
                Property<IDiagramControl, double>(x => x.TreeLayoutHorizontalSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.TreeLayoutVerticalSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, LayoutDirection>(x => x.TreeLayoutDirection, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.TreeLayoutAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, bool>(x => x.TreeLayoutIsCompact, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, SplitToConnectedComponentsMode>(x => x.TreeLayoutSplitMode, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TreeConnectorsRouting>(x => x.TreeLayoutConnectorsRouting, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.TreeLayoutBreadthAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.TreeLayoutDepthAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.TreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.SugiyamaLayoutColumnSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.SugiyamaLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.SugiyamaLayoutLayerSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.SugiyamaLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, LayoutDirection>(x => x.SugiyamaLayoutDirection, category: DiagramCategory.Layout, optionCategory: OptionCategory.SugiyamaLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, SugiyamaConnectorsRouting>(x => x.SugiyamaLayoutConnectorsRouting, category: DiagramCategory.Layout, optionCategory: OptionCategory.SugiyamaLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.SugiyamaLayoutColumnsAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.SugiyamaLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.SugiyamaLayoutLayersAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.SugiyamaLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TipOverDirection>(x => x.TipOverTreeLayoutDirection, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TipOverOffsetMode>(x => x.TipOverTreeLayoutOffsetMode, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.TipOverTreeLayoutOffset, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.TipOverTreeLayoutVerticalSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, SplitToConnectedComponentsMode>(x => x.TipOverTreeLayoutSplitMode, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TreeConnectorsRouting>(x => x.TipOverTreeLayoutConnectorsRouting, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.TipOverTreeLayoutHorizontalAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.TipOverTreeLayoutVerticalAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.TipOverTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.CircularLayoutNodesSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.CircularLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, CircularLayoutOrder>(x => x.CircularLayoutOrder, category: DiagramCategory.Layout, optionCategory: OptionCategory.CircularLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.CircularLayoutStartAngle, category: DiagramCategory.Layout, optionCategory: OptionCategory.CircularLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.MindMapTreeLayoutHierarchySpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.MindMapTreeLayoutNodeSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, OrientationKind>(x => x.MindMapTreeLayoutOrientation, null, null, null, null, null, null, null, DiagramCategory.Layout, null, null, PropertyModifier.Public, OptionCategory.MindMapTreeLayout, false, null, Platform.All, updatePropertyName, false, false, false),
                Property<IDiagramControl, double>(x => x.MindMapTreeLayoutRootSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.MindMapTreeLayoutSubTreeAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, IMindMapSubTreeSelector>(x => x.MindMapTreeLayoutSubTreeSelector, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, SubTreeDefaultSplitMode>(x => x.MindMapTreeLayoutSubTreeDefaultSplitMode, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, SplitToConnectedComponentsMode>(x => x.MindMapTreeLayoutSplitMode, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TreeConnectorsRouting>(x => x.MindMapTreeLayoutConnectorsRouting, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.MindMapTreeLayoutHierarchyAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.MindMapTreeLayoutNodeAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.MindMapTreeLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, int>(x => x.OrgChartLayoutTreeLevelCount, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, SplitToConnectedComponentsMode>(x => x.OrgChartLayoutSplitMode, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, LayoutDirection>(x => x.OrgChartLayoutDirection, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.OrgChartLayoutHierarchySpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, double>(x => x.OrgChartLayoutNodeSpacing, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, Alignment>(x => x.OrgChartLayoutTreeAlignment, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TipOverDirection>(x => x.OrgChartLayoutTipOverDirection, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TipOverOffsetMode>(x => x.OrgChartLayoutTipOverOffsetMode, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, TreeConnectorsRouting>(x => x.OrgChartLayoutConnectorsRouting, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName),
                Property<IDiagramControl, bool>(x => x.OrgChartLayoutIsCompact, category: DiagramCategory.Layout, optionCategory: OptionCategory.OrgChartLayout, updatePropertyName:updatePropertyName)};
        }
    }
}
