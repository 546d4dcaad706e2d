using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap
{
    public interface ITreeMapColorizer
    {
        /// <summary>
        /// The colorizer gets the item together with its group info, not just the item.
        /// </summary>
        Color GetItemColor(ITreeMapItem item, TreeMapItemGroupInfo group);
        event ColorizerChangedEventHandler ColorizerChanged;
    }
    /// <summary>
    /// Handlers of DataAdapterChanged learn that Items may now differ.
    /// </summary>
    public interface ITreeMapDataAdapter {
        IEnumerable<ITreeMapItem> Items { get; }
        event DataAdapterChangedEventHandler DataAdapterChanged;
    }
    public interface ITreeMapLayoutAlgorithm {
        /// <summary>
        /// Width and height arrive as doubles, not integer pixels, together with the group level of
        /// the items being arranged.
        /// </summary>
        void Calculate(IEnumerable<ITreeMapItemLayout> items, double width, double height, int groupLevel);
        event LayoutAlgorithmChangedEventHandler LayoutAlgorithmChanged;
    }
    /// <summary>
    /// The scale factor is a SizeF, so horizontal and vertical DPI scaling can differ.
    /// </summary>
    public interface ITreeMapDpiProvider
    {
        SizeF DpiScaleFactor { get; }
        DXFont ScaleFont(DXFont font);
    }
    /// <summary>
    /// Represents the SunburstColorizer behavior.
    /// </summary>
    public interface ISunburstColorizer {
        Color GetItemColor(ISunburstItem item, SunburstItemGroupInfo group);
        event ColorizerChangedEventHandler ColorizerChanged;
    }
    public interface ISunburstDataAdapter {
        IEnumerable<ISunburstItem> Items { get; }
        event DataAdapterChangedEventHandler DataAdapterChanged;
    }
    /// <summary>
    /// Contains a color value to be mapped against a palette to produce an item color.
    /// </summary>
    public interface IColorizerValueProvider {
        /// <summary>
        /// Gets a value to be mapped against a palette to produce a color for the specified item.
        /// </summary>
        double GetValue(IHierarchicalItem item, int itemIndex);
    }
}
