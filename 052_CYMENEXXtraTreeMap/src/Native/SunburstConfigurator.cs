/*
 * Copies settings from a chart model sunburst onto the InnerSunburst it wraps, as the sunburst
 * part of HierarchicalChartConfigurator. Its overrides install a colorizer in which item colors
 * can override the palette. They rebuild the model's flat or hierarchical data adapter as a
 * matching sunburst adapter bound to the model's data source. They also apply angle, hole size,
 * border and label styling.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Charts.Model.Helpers;
using Color = System.Drawing.Color;

namespace CYMENEX.XtraTreeMap.Native;

public class SunburstConfigurator : HierarchicalChartConfigurator
{
    /// <summary>
    /// The constructor takes an InnerSunburst and hands it to the base class, which this cast
    /// relies on.
    /// </summary>
    public InnerSunburst Sunburst => (InnerSunburst)HierarchicalChart;

    public SunburstConfigurator(InnerSunburst sunburst)
        : base(sunburst)
    {
    }

    protected override void SetColorizer(HierarchicalChart treeMapModel, Palette palette, bool hasGroupData)
    {
        // Colors vary inside a group only when the data has no group level.
        Sunburst.Colorizer = new SunburstColorObjectColorizer
        {
            Palette = palette,
            VaryColorInGroup = !hasGroupData
        };
    }

    protected override void SetDataAdapter(HierarchicalChart model)
    {
        var dataAdapter = model.DataAdapter;
        // With no model adapter, the sunburst keeps its current adapter.
        if (dataAdapter == null)
            return;
        var hierarchicalChartFlatDataAdapter = dataAdapter as HierarchicalChartFlatDataAdapter;
        // Any adapter that is not flat is cast to the hierarchical type, so another adapter type
        // throws InvalidCastException.
        Sunburst.DataAdapter = hierarchicalChartFlatDataAdapter != null ? CreateFlatAdapter(hierarchicalChartFlatDataAdapter, model.DataSource) : CreateHierarchicalAdapter((HierarchicalChartHierarchicalDataAdapter)model.DataAdapter, model.DataSource);
    }

    private ISunburstDataAdapter CreateFlatAdapter(HierarchicalChartFlatDataAdapter modelFlatDataAdapter, object dataSource)
    {
        var flatAdapter = new SunburstFlatDataAdapter
        {
            LabelDataMember = modelFlatDataAdapter.LabelDataMember,
            ValueDataMember = modelFlatDataAdapter.ValueDataMember,
            ColorDataMember = modelFlatDataAdapter.ColorDataMember
        };
        // A null group list adds no groups; otherwise the groups are copied in order.
        if (modelFlatDataAdapter.GroupDataMembers != null)
            foreach (var groupDataMember in modelFlatDataAdapter.GroupDataMembers)
                flatAdapter.GroupDataMembers.Add(groupDataMember);
        flatAdapter.DataSource = dataSource;
        return flatAdapter;
    }

    private ISunburstDataAdapter CreateHierarchicalAdapter(HierarchicalChartHierarchicalDataAdapter modelHierarchicalDataAdapter, object dataSource)
    {
        var hierarchicalDataAdapter = new SunburstHierarchicalDataAdapter();
        // Each model mapping is copied into a new sunburst mapping, so later edits to model
        // mappings do not reach the sunburst.
        foreach (var mapping in modelHierarchicalDataAdapter.Mappings)
            hierarchicalDataAdapter.Mappings.Add(new SunburstHierarchicalDataMapping
            {
                LabelDataMember = mapping.LabelDataMember,
                ValueDataMember = mapping.ValueDataMember,
                ChildrenDataMember = mapping.ChildrenDataMember,
                Type = mapping.Type
            });
        hierarchicalDataAdapter.DataSource = dataSource;
        return hierarchicalDataAdapter;
    }

    protected override void ConfigureCore(HierarchicalChart model)
    {
        var cymenexSunburstModel = (CYMENEX.Charts.Model.Sunburst)model;
        // Highlighting is turned off whatever the model says.
        Sunburst.HighlightMode = SunburstHighlightMode.None;
        Sunburst.StartAngle = cymenexSunburstModel.StartAngle;
        Sunburst.HoleRadiusPercent = cymenexSunburstModel.HoleRadiusPercent;
        // A hidden border is expressed as a transparent border color.
        Sunburst.ItemStyle.BorderColor = cymenexSunburstModel.ItemAppearance.BorderVisible ? cymenexSunburstModel.ItemAppearance.BorderColor.ToColor() : Color.Transparent;
        CYMENEX.Charts.Model.LabelAppearance labelAppearance = cymenexSunburstModel.ItemAppearance.LabelAppearance;
        Sunburst.Label.Visible = labelAppearance.Visible;
        Sunburst.ItemStyle.BorderBrightnessCoeff = cymenexSunburstModel.ItemAppearance.BorderBrightnessCoeff;
        Sunburst.ItemStyle.ShowLabel = labelAppearance.Visible;
        // Empty text and glow colors keep the sunburst's current colors.
        if (!labelAppearance.TextColor.IsEmpty)
            Sunburst.ItemStyle.TextColor = labelAppearance.TextColor.ToColor();
        if (!labelAppearance.TextGlowColor.IsEmpty)
            Sunburst.ItemStyle.TextGlowColor = labelAppearance.TextGlowColor.ToColor();
        // A null result from the helper keeps the existing font.
        var configuratedFont = FontConfiguratorHelper.ConfigureDXFont(labelAppearance.Font, Sunburst.ItemStyle.DXFont.Name);
        if (configuratedFont != null)
            Sunburst.ItemStyle.DXFont = configuratedFont;
    }
}
