/*
 * Supplies a new TreeMapController on each request and inherits render-context creation from its
 * base.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Drawing.Internal;
using CYMENEX.TreeMap.Data;

namespace CYMENEX.XtraTreeMap.Native
{
	public class TreeMapModelControllerFactory : HierarchicalChartControllerFactory
	{
		public override IController CreateController()
		{
			return new TreeMapController();
		}
	}
}
