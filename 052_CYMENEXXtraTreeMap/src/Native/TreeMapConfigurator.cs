/*
 * Copies settings from a chart model tree map onto the InnerTreeMap it wraps, as the tree map part
 * of HierarchicalChartConfigurator. Leaf and group appearances are applied separately, each only
 * when the model has one. The colorizer lets item colors override the palette. The model's flat or
 * hierarchical data adapter is rebuilt as a matching tree map adapter bound to the model's data
 * source.
 */
using CYMENEX.Charts.Model.Helpers;
using CYMENEX.Utils;
using Color = System.Drawing.Color;
using HierarchicalChart = CYMENEX.Charts.Model.HierarchicalChart;
using HierarchicalChartFlatDataAdapter = CYMENEX.Charts.Model.HierarchicalChartFlatDataAdapter;
using HierarchicalChartHierarchicalDataAdapter = CYMENEX.Charts.Model.HierarchicalChartHierarchicalDataAdapter;
using HierarchicalItemAppearance = CYMENEX.Charts.Model.HierarchicalItemAppearance;

namespace CYMENEX.XtraTreeMap.Native;

public class TreeMapConfigurator : HierarchicalChartConfigurator
{
    /// <summary>
    /// The constructor takes an InnerTreeMap and hands it to the base class, which this cast relies
    /// on.
    /// </summary>
    public InnerTreeMap TreeMap => (InnerTreeMap)HierarchicalChart;

    public TreeMapConfigurator(InnerTreeMap treeMap)
        : base(treeMap)
    {
    }

    private ITreeMapDataAdapter CreateFlatAdapter(HierarchicalChartFlatDataAdapter modelFlatDataAdapter, object dataSource)
    {
        var flatAdapter = new TreeMapFlatDataAdapter
        {
            LabelDataMember = modelFlatDataAdapter.LabelDataMember,
            ValueDataMember = modelFlatDataAdapter.ValueDataMember,
            ColorDataMember = modelFlatDataAdapter.ColorDataMember
        };
        // A null group list adds no groups.
        if (modelFlatDataAdapter.GroupDataMembers != null)
            foreach (var groupDataMember in modelFlatDataAdapter.GroupDataMembers)
                flatAdapter.GroupDataMembers.Add(groupDataMember);

        flatAdapter.DataSource = dataSource;
        return flatAdapter;
    }

    private ITreeMapDataAdapter CreateHierarchicalAdapter(HierarchicalChartHierarchicalDataAdapter modelHierarchicalDataAdapter, object dataSource)
    {
        var hierarchicalDataAdapter = new TreeMapHierarchicalDataAdapter();
        // Each mapping is copied into a new tree map mapping, so later edits to the model do not
        // reach the tree map.
        foreach (var mapping in modelHierarchicalDataAdapter.Mappings)
            hierarchicalDataAdapter.Mappings.Add(new TreeMapHierarchicalDataMapping
            {
                LabelDataMember = mapping.LabelDataMember,
                ValueDataMember = mapping.ValueDataMember,
                ChildrenDataMember = mapping.ChildrenDataMember,
                Type = mapping.Type
            });
        hierarchicalDataAdapter.DataSource = dataSource;
        return hierarchicalDataAdapter;
    }

    private void ConfigureLeaf(HierarchicalItemAppearance itemAppearance)
    {
        var borderVisible = itemAppearance.BorderVisible;
        // Maps to True or False, never DefaultBoolean.Default, so the model always decides leaf
        // border visibility.
        var defaultBoolean = borderVisible ? DefaultBoolean.True : DefaultBoolean.False;
        TreeMap.LeafBorderVisible = defaultBoolean;
        // A hidden border keeps the previous leaf border color.
        if (borderVisible)
            TreeMap.LeafStyle.BorderColor = itemAppearance.BorderColor.ToColor();
        TreeMap.LeafStyle.LabelAlignment = itemAppearance.LabelAppearance.HorizontalAlignment;
        TreeMap.LeafStyle.LabelVerticalAlignment = itemAppearance.LabelAppearance.VerticalAlignment;
        TreeMap.LeafStyle.BorderBrightnessCoeff = itemAppearance.BorderBrightnessCoeff;
        TreeMap.LeafStyle.ShowLabel = itemAppearance.LabelAppearance.Visible;
        // Empty colors keep the current leaf text and glow colors.
        if (!itemAppearance.LabelAppearance.TextColor.IsEmpty)
            TreeMap.LeafStyle.TextColor = itemAppearance.LabelAppearance.TextColor.ToColor();
        if (!itemAppearance.LabelAppearance.TextGlowColor.IsEmpty)
            TreeMap.LeafStyle.TextGlowColor = itemAppearance.LabelAppearance.TextGlowColor.ToColor();

        var configuratedFont = FontConfiguratorHelper.ConfigureDXFont(itemAppearance.LabelAppearance.Font, TreeMap.LeafStyle.DXFont.Name);
        // The helper also gets the current font name; a null result keeps the current leaf font.
        TreeMap.LeafStyle.DXFont = configuratedFont ?? TreeMap.LeafStyle.DXFont;
    }

    private void ConfigureGroup(HierarchicalItemAppearance itemAppearance)
    {
        var borderVisible = itemAppearance.BorderVisible;
        var defaultBoolean = borderVisible ? DefaultBoolean.True : DefaultBoolean.False;
        TreeMap.GroupBorderVisible = defaultBoolean;
        if (borderVisible)
            TreeMap.GroupStyle.BorderColor = itemAppearance.BorderColor.ToColor();
        // Unlike leaves, group label alignment and border brightness are not set.
        TreeMap.GroupStyle.ShowLabel = itemAppearance.LabelAppearance.Visible;
        if (!itemAppearance.LabelAppearance.TextColor.IsEmpty)
        {
            var color = itemAppearance.LabelAppearance.TextColor.ToColor();
            TreeMap.GroupStyle.TextColor = color;
            // One text color serves both group and subgroup captions.
            TreeMap.GroupStyle.SubGroupTextColor = color;
        }

        if (!itemAppearance.LabelAppearance.TextGlowColor.IsEmpty)
            TreeMap.GroupStyle.TextGlowColor = itemAppearance.LabelAppearance.TextGlowColor.ToColor();

        var configuratedFont = FontConfiguratorHelper.ConfigureDXFont(itemAppearance.LabelAppearance.Font, TreeMap.GroupStyle.DXFont.Name);
        // A null result keeps the current group font.
        TreeMap.GroupStyle.DXFont = configuratedFont ?? TreeMap.GroupStyle.DXFont;
    }

    protected override void ConfigureCore(HierarchicalChart model)
    {
        // Throws if the model is not a tree map model.
        var treeMapModel = (CYMENEX.Charts.Model.TreeMap)model;

        var hierarchicalItemApperance = treeMapModel.ItemAppearance;
        // A missing appearance leaves the matching styles untouched.
        if (hierarchicalItemApperance != null)
            ConfigureLeaf(hierarchicalItemApperance);

        var groupAppearance = treeMapModel.GroupAppearance;
        if (groupAppearance != null)
            ConfigureGroup(groupAppearance);
    }

    protected override void SetColorizer(HierarchicalChart treeMapModel, Palette palette, bool hasGroupData)
    {
        // Groups get palette colors only when the data has group levels.
        TreeMap.Colorizer = new TreeMapColorObjectColorizer
        {
            Palette = palette,
            ColorizeGroups = hasGroupData
        };
    }

    protected override void SetDataAdapter(HierarchicalChart model)
    {
        var dataAdapter = model.DataAdapter;
        // With no model adapter, the tree map keeps its current adapter.
        if (dataAdapter == null)
            return;
        var hierarchicalChartFlatDataAdapter = dataAdapter as HierarchicalChartFlatDataAdapter;
        // Non-flat adapters are cast to hierarchical, so any other type throws
        // InvalidCastException.
        TreeMap.DataAdapter = hierarchicalChartFlatDataAdapter != null ? CreateFlatAdapter(hierarchicalChartFlatDataAdapter, model.DataSource) : CreateHierarchicalAdapter((HierarchicalChartHierarchicalDataAdapter)model.DataAdapter, model.DataSource);
    }
}
