/*
 * Type converters and a paint editor for chart range control client options in a property grid.
 * When an options object or range has Auto set, its two converters hide the properties that only
 * matter in manual mode, using FilterPropertiesHelper to drop descriptors by name. The color
 * editor paints a solid swatch for a color, or a six-color palette sample when the Color or
 * MarkerColor property still holds its view's default color.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors.Design {
	public static class FilterPropertiesHelper {
		/// <summary>
		/// Returns the descriptors whose names are not in filterPropertiesNames, so the listed
		/// names are removed. Matching is an exact, case-sensitive string compare, and an empty
		/// name list keeps every property.
		/// </summary>
		public static PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection properties, string[] filterPropertiesNames){
			var filtered = new System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>();
			foreach(PropertyDescriptor property in properties){
				var enableProperty = false;
				foreach(var propertyName in filterPropertiesNames){
					if(propertyName == property.Name){
						enableProperty = true;
						break;
					}
				}
				if(!enableProperty)
					filtered.Add(property);
			}
			return new PropertyDescriptorCollection(filtered.ToArray());
		}
	}
	public class ChartRangeControlClientGridOptionsTypeConverter : ExpandableObjectConverter {
		static string[] manualModeProperties = new string[]{"GridSpacing", "SnapSpacing", "GridAlignment", "SnapAlignment", "ShowGridlinesErrorMessage"};
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection descriptions = base.GetProperties(context, value, attributes);
			var options = value as ChartRangeControlClientGridOptions;
			// A null or non-matching value, or Auto being false, leaves the full property set
			// visible.
			if(options != null && options.Auto) {
				return FilterPropertiesHelper.FilterProperties(descriptions, manualModeProperties);
			}
			return descriptions;
		}
	}
	public class ChartRangeControlClientRangeTypeConverter : ExpandableObjectConverter {
		static string[] manualModeProperties = new string[]{"Min", "Max"};
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection descriptions = base.GetProperties(context, value, attributes);
			var range = value as ChartRangeControlClientRange;
			// In auto mode Min and Max are hidden and every other property is kept.
			if(range != null && range.Auto) {
				return FilterPropertiesHelper.FilterProperties(descriptions, manualModeProperties);
			}
			return descriptions;
		}
	}
	public class ChartRangeControlClientTemplatedColorTypeEditor : System.Drawing.Design.UITypeEditor {
		void DrawPaletteSimulation(Graphics gr, Rectangle bounds) {
			var colors = new Color[] {
				Color.FromArgb(241, 97, 86),
				Color.FromArgb(252, 232, 86),
				Color.FromArgb(215, 74, 255),
				Color.FromArgb(119, 224, 121),
				Color.FromArgb(80, 142, 224),
				Color.FromArgb(53, 185, 193)
			};
			// The swatch is split into three columns and two rows, with sizes rounded down. For
			// bounds of 20x13, width is 6 and height is 6.
			var height = (int)Math.Floor(bounds.Height / 2.0);
			var width = (int)Math.Floor(bounds.Width / 3.0);
			var index = 0;
			for(var row = 0; row < 2; row++) {
				for(var column = 0; column < 2; column++) {
					// Here row sets the X offset and column sets the Y offset, so this loop fills
					// the first two columns top then bottom. With width 6, the cells start at x+0
					// and x+6.
					var rect = new Rectangle(bounds.X + row * width, bounds.Y + column * height, width, height);
					using(SolidBrush brush = new SolidBrush(colors[index++ % colors.Length])) {
						gr.FillRectangle(brush, rect);
					}
				}
			}
			for(var column = 0; column < 2; column++) {
				// The third column takes the remaining width, 20 - 12 = 8 in the 20-wide example,
				// so rounding leaves no gap on the right. It uses colors 4 and 5, since index
				// reaches 6 only after the last cell.
				var rect = new Rectangle(bounds.X + width * 2, bounds.Y + height * column, bounds.Width - width * 2, height);
				using(SolidBrush brush = new SolidBrush(colors[index++ % colors.Length])) {
					gr.FillRectangle(brush, rect);
				}
			}
		}
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
			return true;
		}
		public override void PaintValue(PaintValueEventArgs e) {
			// Context or its PropertyDescriptor may be null, which gives a null name, and then
			// only the solid-fill branch applies to colors.
			var name = e.Context?.PropertyDescriptor?.Name;
			if(e.Value is Color) {
				var color = (Color)e.Value;
				if(name == "Color" && color == ChartRangeControlClientView.DefaultColor) {
					DrawPaletteSimulation(e.Graphics, e.Bounds);
					return;
				}
				if(name == "MarkerColor" && color == LineChartRangeControlClientView.DefaultMarkerColor) {
					DrawPaletteSimulation(e.Graphics, e.Bounds);
					return;
				}
				using(Brush brush = new SolidBrush(color)) {
					e.Graphics.FillRectangle(brush, e.Bounds);
				}
				return;
			}
			// Values that are not Color fall back to the base UITypeEditor painting.
			base.PaintValue(e);
		}
	}
}
