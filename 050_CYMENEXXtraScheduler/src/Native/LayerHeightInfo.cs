/*
 * Wraps a cell layer to report how much of its actual height could be given up, and orders
 * wrappers by that amount so layers sort by spare space.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Collections;
namespace CYMENEX.XtraScheduler.Native {
	#region LayerHeightInfo
	public class LayerHeightInfo : IComparable<LayerHeightInfo> {
		readonly CellsLayerInfoBase layer;
		bool cutToMinHeight;
		public LayerHeightInfo(CellsLayerInfoBase layer, bool cutToMinHeight) {
			Guard.ArgumentNotNull(layer, "layer");
			this.layer = layer;
			this.cutToMinHeight = cutToMinHeight;
		}
		public bool CutToMinHeight { get { return cutToMinHeight; } }
		public int ActualHeight { 
			get { return layer.ActualHeight; } 
			set { layer.ActualHeight = value; } 
		}
		public int AvailableSpace {
			get {
				// Spare space is measured down to MinHeight when cutting to minimum, else down to
				// ContentHeight; e.g. actual 80 and limit 60 give 20, and a layer below its limit
				// gives 0.
				int spaceLimit = cutToMinHeight ? layer.MinHeight : layer.ContentHeight;
				return Math.Max(0, ActualHeight - spaceLimit);
			}
		}
		public int CompareTo(LayerHeightInfo info) {
			return Comparer.Default.Compare(AvailableSpace, info.AvailableSpace);
		}
	}
	#endregion
}
