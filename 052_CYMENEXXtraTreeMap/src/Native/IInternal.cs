/*
 * Declares the internal contracts that connect items, colorizers, selection, hit testing and
 * appearance settings to the hierarchical controls. ISupportPropertyChanged pairs PropertyChanging
 * with PropertyChanged, and PropertyChanged carries UpdateType flags that say which aspects
 * changed. Colorizing works on trees of IColorizerElement, while IColorizerController receives
 * each item's group position and value range, the same figures IItemGroupInfo exposes. Interactive
 * and hit-testable elements each form their own trees through Children. The appearance interfaces
 * layer tree-map and sunburst specifics on top of a shared IAppearanceProvider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraTreeMap.Native {
    using CYMENEX.Utils;

    /// <summary>
    /// Lets a component report a designer-visible edit on both sides, through a Changing call and a
    /// Changed call.
    /// </summary>
    public interface ISupportDesignerUpdate {
        void RaiseDesignerControlChanged();
        void RaiseDesignerControlChanging();
    }

    /// <summary>
    /// Color is settable, so a colorizer writes its result back into the element; Children lets it
    /// walk a group's subtree.
    /// </summary>
    public interface IColorizerElement {
        IHierarchicalItem Item { get; }
        Color Color { get; set; }
        bool IsGroup { get; }
        IEnumerable<IColorizerElement> Children { get; }
    }
    public interface IOwnedElement {
        HierarchicalElement Owner { get; set; }
    }
    
    /// <summary>
    /// T must implement both IOwnedElement and IHierarchicalItem, so each held item is hierarchical
    /// and also exposes a settable Owner.
    /// </summary>
    public interface IItemsHolder<T> : ISupportPropertyChanged
        where T : IOwnedElement, IHierarchicalItem
    {
        HierarchicalItemCollectionBase<T> Items { get; }
    }
    public interface IColorizerController {
        /// <summary>
        /// The arguments place the item: its group level against the deepest level, its group and
        /// item indexes, the item count, and the min and max values, matching the fields of
        /// IItemGroupInfo.
        /// </summary>
        Color GetItemColor(IColorizerElement item, int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue);
        /// <summary>
        /// maxGroupLevel is passed once for the whole sequence rather than per element.
        /// </summary>
        void ColorizeItems(IEnumerable<IColorizerElement> items, int maxGroupLevel);
        ILegendItemProvider LegendItemsProvider { get; }
    }
    public interface ISupportSelectionContainer {
        IEnumerable<IInteractiveElement> ActualItems { get; }
        GroupInfoManager GroupInfoManager { get; }
        void RaiseSelectionChanged();
    }
    /// <summary>
    /// HitTest returns a bool and also reports through its out flag whether the point lies in the
    /// element's range; Children lets a hit test descend into nested elements.
    /// </summary>
    public interface IHitTestableElement {
        object Object { get; }
        bool IsHitTestVisible { get; }
        bool HitTest(Point point, out bool isInElementRange);
        IEnumerable<IHitTestableElement> Children { get; }
    }
    public interface IHitTestableElementsContainer {
        IEnumerable<IHitTestableElement> HitTestableElements { get; }
    }
    public interface ITreeMapStyleOwner {
        void OnStyleChanged();
    }
    public interface IGroupValueProvider {
        object GroupValue { get; }
    }
    /// <summary>
    /// Because it extends IGroupValueProvider, every interactive element also exposes a group
    /// value; highlight and selection flags are settable per element.
    /// </summary>
    public interface IInteractiveElement : IGroupValueProvider {
        bool IsHighlighted { get; set; }
        bool IsSelected { get; set; }
        IEnumerable<IInteractiveElement> Children { get; }
        bool IsGroup { get; }
        object Source { get; }
    }
    public interface IControlEventHandler {
        void OnTitlesChanged(CollectionChangedEventArgs<Title> args);
        void OnLegendsChanged(CollectionChangedEventArgs<LegendBase> e);
    }
    /// <summary>
    /// MaxVisibleLevel comes in through IMaxVisibleLevelProvider. DpiScaleFactor is a SizeF, so
    /// horizontal and vertical scaling can differ.
    /// </summary>
    public interface IAppearanceProvider : IMaxVisibleLevelProvider {
        InsideRectangularBorder BorderOptions { get; }
        Color BackColor { get; }
        TreeMapPadding Padding { get; }
        string LeafTextPattern { get; }
        HierarchicalChartHatchBrush SelectedItemHatch { get; }
        HierarchicalChartHatchBrush HighlightedItemHatch { get; }
        Color TextColor { get; }
        Color OverlayFillColor { get; }
        Color OverlayBorderColor { get; }
        SizeF DpiScaleFactor { get; }
    }
    public interface ILayoutAlgorithmProvider {
        ITreeMapLayoutAlgorithm LayoutAlgorithm { get; set; }
    }
    public interface ISupportUpdateHierarchicalData {
        void UpdateData();
    }
    /// <summary>
    /// ItemIndex pairs with ItemCount and GroupLevel with MaxGroupLevel, the same pairs
    /// IColorizerController.GetItemColor takes as arguments.
    /// </summary>
    public interface IItemGroupInfo {
        int GroupIndex { get; }
        int GroupLevel { get; }
        int ItemIndex { get; }
        int MaxGroupLevel { get; }
        int ItemCount { get; }
        double MaxValue { get; }
        double MinValue { get; }
    }
    public interface IMaxVisibleLevelProvider {
        int MaxVisibleLevel { get; }
    }
    public interface ILabelAppearanceProvider {
        bool Visible { get; }
        bool AutoLayout { get; }
        SunburstLabelDisplayMode DisplayMode { get; }
    }
    public interface ICenterLabelAppearanceProvider {
        Color BackgroundColor { get; }
        Color ForegroundColor { get; }
        DXFont DXTextFont { get; }
        string TextPattern { get; }
    }
    public interface ISupportPropertyChanged {
        void PropertyChanged(UpdateType updateType);
        void PropertyChanging();
    }
    /// <summary>
    /// Each member is its own bit, so values combine: Data | Layout is 0x06, and each bit can be
    /// tested separately. None is 0 and sets no bit.
    /// </summary>
    [Flags]
    public enum UpdateType {
        None = 0x00,
        NonSpecific = 0x01,
        Data = 0x02,
        Layout = 0x04,
        Appearance = 0x08
    }
    public interface ISunburstDefaultStyleProvider {
        SunburstItemStyle DefaultStyle { get; }
        HierarchicalItemStyle DefaultCenterLabelStyle { get; }
    }
    public interface ISunburstAppearanceProvider : IAppearanceProvider, IMaxVisibleLevelProvider {
        SunburstItemStyle ItemStyle { get; }
        SunburstSweepDirection SweepDirection { get; }
        double StartAngle { get; }
        int HoleRadiusPercent { get; }
        bool ShowCenterLabel { get; }
        ICenterLabelAppearanceProvider CenterLabel { get; }
        ILabelAppearanceProvider Label { get; }
        SunburstDefaultStyleProvider DefaultStyleProvider { get; }
    }
    /// <summary>
    /// A colorizer that takes change notifications and also offers a DefaultPalette.
    /// </summary>
    public interface ISupportingPropertyChangedColorizer : ISupportPropertyChanged {
        Palette DefaultPalette { get; }
    }
    public interface ITreeMapAppearanceProvider : IAppearanceProvider, IMaxVisibleLevelProvider {
        Utils.DefaultBoolean LeafBorderVisible { get; }
        Utils.DefaultBoolean GroupBorderVisible { get; }
        string GroupTextPattern { get; }
        TreeMapItemLeafStyle LeafStyle { get; }
        TreeMapItemGroupStyle GroupStyle { get; }
        TreeMapItemLeafStyle SelectedLeafStyle { get; }
        TreeMapItemLeafStyle HighlightedLeafStyle { get; }
        TreeMapItemStyleProvider DefaultStyleProvider { get; }
    }
}
