/*
 * Property-change processors that turn one chart property update into update actions. Each one
 * filters in CanProcess on its update info type and, for several, on the property name. It then
 * returns a fixed set of actions, mostly an AggregatorUpdateAction whose CommonActionType flags
 * select what gets refreshed. Axis element and series point changes also produce an axis scale-map
 * action or a series point action.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native {
    class PropertyDataSourceUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo> {
		/// <summary>
		/// Only DataSource is handled. The cast runs only after base.CanProcess has passed, because
		/// &amp;&amp; short-circuits.
		/// </summary>
		protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
			return base.CanProcess(updateInfo) && ((PropertyUpdateInfo)updateInfo).Name == "DataSource";
		}
		protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			// A new data source needs range deserialization as well as measure units and
			// animation.
			actions.Add(new AggregatorUpdateAction(CommonActionType.DeserializeRange | CommonActionType.UpdateMeasureUnits | CommonActionType.AnimateChart));
			return actions;
		}
	}
	
	class PropertyDiagramUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo<IDiagram>> {
		protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo<IDiagram> updateInfo) {
			var actions = new List<IUpdateAction>();
			// Switching to a diagram that is not IXYDiagram yields an empty action list.
			if(updateInfo.NewValue is IXYDiagram)
				actions.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.UpdateMeasureUnits | CommonActionType.AnimateChart));
			return actions;
		}
	}
	
	class CrosshairOptionsPropertiesUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo, ICrosshairOptions> {
		protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
			// SnapMode is the only crosshair option handled; other option changes produce nothing
			// here.
			return base.CanProcess(updateInfo) && ((PropertyUpdateInfo)updateInfo).Name == "SnapMode";
		}
		protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo, ICrosshairOptions sender) {
			var actions = new List<IUpdateAction>();
			actions.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.UpdateMeasureUnits));
			return actions;
		}
	}
	class CrosshairUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo> {
		protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
			return base.CanProcess(updateInfo) && ((PropertyUpdateInfo)updateInfo).Name == "CrosshairEnabled";
		}
		protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			actions.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair));
			return actions;
		}
	}
	class AxisElementUpdateProcessor : TypedUpdateProcessor<AxisElementUpdateInfo> {
		protected override IList<IUpdateAction> TypedProcess(AxisElementUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			// Any axis element change rebuilds the scale map of its own axis and then requests a
			// crosshair refresh.
			actions.Add(new UpdateAxisAction(updateInfo.Axis, AxisActionType.UpdateScaleMap));
			actions.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair));
			return actions;
		}
	}
	class SeriesPointPropertiesUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo<ISeries, IDataPoint>> {
		protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
			// Only Values and Argument qualify; any other name, or a failed base check, returns
			// false.
			if(base.CanProcess(updateInfo)) {
				switch(((PropertyUpdateInfo)updateInfo).Name) {
					case "Values":
					case "Argument":
						return true;
                }
			}
			return false;
		}
		protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo<ISeries, IDataPoint> updateInfo) {
			var actions = new List<IUpdateAction>();
			// If the sender is not an IDataPoint, the as cast passes null to the action.
			actions.Add(new UpdateSeriesPointAction(updateInfo.Owner, updateInfo.Sender as IDataPoint));
			actions.Add(new AggregatorUpdateAction(CommonActionType.AnimateChart));
			return actions;
		}
	}
}
