/*
 * Declares the contracts between the hierarchical chart control and its views: where data comes
 * from, which styles apply, what the hosting container exposes, and how a view is refreshed, laid
 * out, colorized and rendered. ITreeMapView and ISunBurstView both extend IHierarchicalView and
 * add their own item collections. The tree map view also carries a replaceable layout algorithm. A
 * view gets its items, titles, legends and legend entries through IViewDataProvider rather than
 * from the control directly.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using CYMENEX.DataVisualization.Native;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.TreeMap;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraPrinting;
using SD = System.Drawing;
using Color = System.Drawing.Color;
using Rectangle = System.Drawing.Rectangle;

namespace CYMENEX.XtraTreeMap.Native {
    public interface IDataSourceProvider {
        object DataSource { get; }
        string DataMember { get; }
    }

    public interface IStyleProvider {
        TreeMapItemLeafStyle LeafStyle { get; }
        TreeMapItemGroupStyle GroupStyle { get; }
    }
    /// <summary>
    /// Lists what the view side can ask of the hosting control: change notifications, a repaint,
    /// design-mode state, client size, an exporter and a service provider.
    /// </summary>
    public interface ITreeMapContainer {
        void Changed();
        void Changing();
        void Invalidate();
        ITreeMapEventsListener EventsListener { get; }
        bool DesignMode { get; }
        System.Drawing.Size ClientSize { get; }
        ComponentExporter CreateComponentExporter();
        IServiceProvider ServiceProvider { get; }
    }
    public interface ITreeMapEventsListener {
        void OnSelectionChanged(SelectionChangedEventArgs e);
    }
    public interface IViewDataProvider {
        IEnumerable<IHierarchicalItem> HierarchicalItems { get; }
        TitleCollection Titles { get; }
        LegendCollection Legends { get; }
        IList<ILegendItem> ObtainLegendItems(LegendBase legend);
    }
    public interface ITreeMapView : IHierarchicalView {
        ITreeMapLayoutAlgorithm LayoutAlgorithm { get; set; }
        ViewDataCollection Items { get; }
    }
    public interface ISunBurstView : IHierarchicalView {
        SunburstViewDataCollection Items { get; }
    }
    /// <summary>
    /// Supplies fallback styles for leaves and groups, and for highlighted and selected leaves; no
    /// highlighted or selected group default is declared.
    /// </summary>
    public interface IDefaultStyleProvider {
        TreeMapItemLeafStyle DefaultLeafStyle { get; }
        TreeMapItemGroupStyle DefaultGroupStyle { get; }
        TreeMapItemLeafStyle DefaultHighlightedLeafStyle { get; }
        TreeMapItemLeafStyle DefaultSelectedLeafStyle { get; }
    }
    /// <summary>
    /// UpdateItems and CalculateLayout take the same IViewDataProvider, and CalculateLayout, Render
    /// and the design-mode placeholder each take the target bounds rectangle.
    /// </summary>
    public interface IHierarchicalView {
        IEnumerable<IInteractiveElement> InteractiveItems { get; }
        IEnumerable<IHitTestableElement> HitTestableItems { get; }
        IEnumerable<ILegendSourceItem> LegendItemsSourceHolder { get; }
        bool AllowAntiAliasing { get; }

        void ResetInnerBounds();
        void UpdateItems(IViewDataProvider dataProvider);
        void Render(Rectangle bounds);
        void RenderHighlightedItems();
        void CalculateLayout(IViewDataProvider dataProvider, Rectangle bounds);
        void ColorizeItems(IColorizerController colorizerController);
        void ApplyAppearance();
        void RenderDesignModeNoDataPresentation(Rectangle bounds);
        /// <summary>
        /// The flag says whether drawing targets a metafile, so a view can choose its rendering
        /// strategy for that kind of output.
        /// </summary>
        void UpdateStrategy(bool drawToMetaFile);
    }
}
