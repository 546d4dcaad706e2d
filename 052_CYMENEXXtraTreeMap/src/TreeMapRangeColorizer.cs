/*
 * Colors items by the numeric range their value falls into, using a palette plus a separate group
 * color, with all state held in a RangeColorizerBehavior. RangeStops is the editable list of
 * boundaries, and RangeStopsSerializable is its string form for persistence. DoubleCollection is
 * that list type: it parses numbers out of a delimited string and skips pieces that do not parse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Collections;
using CYMENEX.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.XtraTreeMap.Design;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraTreeMap {
	public class TreeMapRangeColorizer : TreeMapPaletteColorizerBase {
		RangeColorizerBehavior RangeColorizerBehavior {
			get { return (RangeColorizerBehavior)Behavior; }
		}
		[Description("Gets or sets the color used to color groups.")]
		[XtraSerializableProperty]
		public Color GroupColor {
			get { return RangeColorizerBehavior.GroupColor; }
			set { RangeColorizerBehavior.GroupColor = value; }
		}
		[Description("Gets range stops for the range colorizer.")]
		[RefreshProperties(RefreshProperties.All), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Editor("CYMENEX.Utils.Design.DXCollectionEditorBase,CYMENEX.XtraEditors", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
		[XtraSerializableProperty(XtraSerializationVisibility.Collection)]
		public DoubleCollection RangeStops {
			// Returns the behavior's collection by reference; callers edit the collection itself
			// rather than replacing it.
			get { return RangeColorizerBehavior.RangeStops; }
		}
		/// <summary>
		/// Reading goes through the collection's ToString, while writing goes to the behavior,
		/// which rebuilds the stops from the string.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[NonTestableProperty]
		[XtraSerializableProperty]
		[DefaultValue("")]
		public string RangeStopsSerializable { 
			get { return RangeStops.ToString(); }
			set { RangeColorizerBehavior.RangeStopsSerializable = value; }
		}
		/// <summary>
		/// The component model finds these private methods by name to decide persistence and reset
		/// for GroupColor and RangeStops.
		/// </summary>
		bool ShouldSerializeGroupColor() {
			return RangeColorizerBehavior.ShouldSerializeGroupColor();
		}
		bool ShouldSerializeRangeStops() {
			return RangeColorizerBehavior.ShouldSerializeRangeStops();
		}
		void ResetGroupColor() {
			RangeColorizerBehavior.ResetGroupColor();
		}
		void ResetRangeStops() {
			RangeColorizerBehavior.ResetRangeStops();
		}
		public TreeMapRangeColorizer() : base() { }
		protected override ColorizerBehavior CreateColorizerBehavior() {
			return new RangeColorizerBehavior(this);
		}
		protected override TreeMapElement CreateColorizer() {
			return new TreeMapRangeColorizer();
		}
		/// <summary>
		/// sourceItems is ignored here; legend entries come only from the behavior.
		/// </summary>
		protected override List<ILegendItem> CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
			return RangeColorizerBehavior.CreateLegendItems();
		}
		/// <summary>
		/// Group color and range stops are copied only from another TreeMapRangeColorizer; palette
		/// settings are copied by the base Assign.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapRangeColorizer c = obj as TreeMapRangeColorizer;
			if(c != null)
				RangeColorizerBehavior.Assign(c.RangeColorizerBehavior);
		}
	}
	/// <summary>
	/// Notification collection of doubles that can also be built from one delimited string.
	/// </summary>
	public class DoubleCollection : TreeMapNotificationCollection<double> {
		internal DoubleCollection(string str) : base(str) { }
		public DoubleCollection() : base() { }
		/// <summary>
		/// Splits on the first character of separator, trims each piece, and keeps only the pieces
		/// Double.TryParse accepts under the current culture. With "," and the string "1, x, 3",
		/// the list gets 1 and 3, and "x" is dropped without error.
		/// </summary>
		protected override void CreateCollection(string str, string separator) {
			foreach(string s in str.Split(separator[0])) {
				double num;
				if(Double.TryParse(s.Trim(), out num))
					InnerList.Add(num);
			}
		}
	}
}
