/*
 * Designer models for two marker types, where MarkerModel extends SimpleMarkerModel, so a Marker
 * model exposes Size from the parent plus its own Color. Reads come from the wrapped marker;
 * writes go through SetProperty.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ ModelOf(typeof(SimpleMarker)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleMarker"), ]
	public class SimpleMarkerModel : MarkerBaseModel {
		protected SimpleMarker Marker { get { return (SimpleMarker)base.Marker; } }

		[ PropertyForOptions, DependentUpon("MarkerVisibility", -1),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleMarker.Size"), ]
		public int Size {
			get { return Marker.Size; }
			set { SetProperty("Size", value); }
		}

		protected internal SimpleMarkerModel(SimpleMarker marker, CustomModelProvider customModelProvider) : base(marker, customModelProvider) {
		}
	}

	[ ModelOf(typeof(Marker)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Marker"), ]
	public class MarkerModel : SimpleMarkerModel {
		/// <summary>
		/// Hides the parent's Marker with a narrower cast built on it. Size in the parent still
		/// reads through the parent's SimpleMarker view, which works because the base constructor
		/// accepts a Marker as a SimpleMarker.
		/// </summary>
		protected  Marker Marker { get { return (Marker)base.Marker; } }

		[ PropertyForOptions, DependentUpon("MarkerVisibility", -1),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Marker.Color"), ]
		public Color Color {
			get { return Marker.Color; }
			set { SetProperty("Color", value); }
		}

		protected internal MarkerModel(Marker marker, CustomModelProvider customModelProvider) : base(marker, customModelProvider) {
		}
	}
}
