/*
 * Supplies the sunburst parts of HierarchicalChartController: a new InnerSunburst over a fresh
 * ModelContainer, and a SunburstConfigurator for it.
 */
using CYMENEX.Charts.Model;

namespace CYMENEX.XtraTreeMap.Native;

public class SunburstController : HierarchicalChartController
{
    protected override HierarchicalChartConfigurator CreateConfigurator(InnerHierarchicalControlBase innerHierarchicalControlBase)
    {
        return new SunburstConfigurator((InnerSunburst)innerHierarchicalControlBase);
    }

    protected override InnerHierarchicalControlBase CreateHierarchicalChart()
    {
        return new InnerSunburst(new ModelContainer(), true);
    }
}
