/*
 * Four processors each accept only certain property names, checked in CanProcess after the base
 * check passes, and each answers with a single aggregator action. Bar and nested doughnut view
 * settings, the check-box setting and side-by-side bar spacing all lead to a series-groups
 * interaction update. The check-box setting also refreshes the crosshair. None of them returns a
 * series or axis action, so the aggregator only ORs their flags into its mask.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class BarSeriesViewPropertiesUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo, IBarSeriesView> { 
        protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
            // The && operator short-circuits, so the name is read only after the base check has
            // returned true.
            return base.CanProcess(updateInfo) && (
            (updateInfo as PropertyUpdateInfo).Name == "BarWidth" || 
            (updateInfo as PropertyUpdateInfo).Name == "BoxWidth" || 
            (updateInfo as PropertyUpdateInfo).Name == "BarSize");
        }
        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo, IBarSeriesView sender) {
            var list = new List<IUpdateAction>();
            // Width changes trigger only a series-groups interaction update, without touching any
            // series or axis group.
            list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction));
            return list;
            
        }
    }

    class NestedDoughnutSeriesViewPropertiesUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo, INestedDoughnutSeriesView> {
        protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
            // Any of these six names is accepted, and every other property name makes CanProcess
            // return false.
            return base.CanProcess(updateInfo) && (
            (updateInfo as PropertyUpdateInfo).Name == "HoleRadiusPercent" ||
            (updateInfo as PropertyUpdateInfo).Name == "ExplodeMode" ||
            (updateInfo as PropertyUpdateInfo).Name == "Weight" ||
            (updateInfo as PropertyUpdateInfo).Name == "InnerIndent" ||
            (updateInfo as PropertyUpdateInfo).Name == "Group" ||
            (updateInfo as PropertyUpdateInfo).Name == "ExplodedPoints");
        }
        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo, INestedDoughnutSeriesView sender) {
            var list = new List<IUpdateAction>();
            list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction));
            return list;

        }
    }      

    class UseCheckBoxesPropertyUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo> {
        protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
            // Only the UseCheckBoxes name passes this filter.
            return base.CanProcess(updateInfo) && (updateInfo as PropertyUpdateInfo).Name == "UseCheckBoxes";
        }
        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo) {
            var list = new List<IUpdateAction>();
            // Adds a crosshair update to the interaction update.
            list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair));
            return list;
        }
    }

    class SideBySideBarPropertiesUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo> {
        protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
            // Uses the same short-circuit name filter for the three side-by-side spacing
            // properties.
            return base.CanProcess(updateInfo) && (
                (updateInfo as PropertyUpdateInfo).Name == "SideBySideBarDistance" ||
                (updateInfo as PropertyUpdateInfo).Name == "SideBySideBarDistanceFixed" ||
                (updateInfo as PropertyUpdateInfo).Name == "SideBySideEqualBarWidth");
        }

        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo) {
            var list = new List<IUpdateAction>();
            list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction));
            return list;
        }
    }
}
