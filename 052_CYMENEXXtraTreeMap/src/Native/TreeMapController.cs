/*
 * Specializes the hierarchical controller for tree maps. It creates an InnerTreeMap hosted by a
 * ModelContainer and a TreeMapConfigurator for it; the configurator's cast relies on the chart
 * created here being an InnerTreeMap.
 */
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Data;
using CYMENEX.Charts.Model;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap.Native
{
	public class TreeMapController: HierarchicalChartController
	{
		protected override InnerHierarchicalControlBase CreateHierarchicalChart()
		{
			return new InnerTreeMap(new ModelContainer(), true);
		}
		protected override HierarchicalChartConfigurator CreateConfigurator(InnerHierarchicalControlBase innerHierarchicalControlBase)
		{
			return new TreeMapConfigurator((InnerTreeMap)innerHierarchicalControlBase);
		}
	}
}
