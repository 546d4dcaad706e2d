/*
 * Hands out a new SunburstController on each CreateController call.
 */
using CYMENEX.Charts.Model;

namespace CYMENEX.XtraTreeMap.Native;

public class SunburstModelControllerFactory : HierarchicalChartControllerFactory
{
    public override IController CreateController()
    {
        return new SunburstController();
    }
}
