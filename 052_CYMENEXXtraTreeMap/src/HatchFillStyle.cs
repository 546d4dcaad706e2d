/*
 * Fill style that paints an item rectangle with a hatch pattern in two colors: the color supplied
 * at render time and Color2. The pattern and the second color are stored locally and raise
 * property-change notifications when they change. Their ShouldSerialize/Reset pairs let the
 * designer serializer write only values that differ from the defaults in TreeMapItemStyleProvider.
 * When the style is built with an appearance provider, a pattern still at its default is replaced
 * at render time by the provider's default hatch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraTreeMap.Native;
namespace CYMENEX.XtraTreeMap {
	public class HatchFillStyle : FillStyleBase {
		readonly IAppearanceProvider appearanceProvider;
		readonly Func<IAppearanceProvider, HierarchicalChartHatchBrush> getDefaultHatch;
		DXHatchStyle hatchStyle = TreeMapItemStyleProvider.DefaultHatchStyle;
		Color color2 = TreeMapItemStyleProvider.DefaultHatchColor2;
		/// <summary>
		/// Example: with a provider present and hatchStyle still equal to DefaultHatchStyle, the
		/// pattern comes from getDefaultHatch(appearanceProvider). Once any other pattern is set,
		/// or when the public constructor supplied null, the stored value is used unchanged.
		/// </summary>
		DXHatchStyle ActualHatchStyle { get { return (appearanceProvider != null && hatchStyle == TreeMapItemStyleProvider.DefaultHatchStyle) ? getDefaultHatch(appearanceProvider).HatchStyle : hatchStyle; } }
		[
		Category("Appearance"),
		Description("Gets or sets the pattern used to hatch treemap items."),
		XtraSerializableProperty,
		Editor("CYMENEX.XtraTreeMap.Design.HatchStyleTypeEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral"),
		]
		public HatchStyle HatchStyle {
			get { return (HatchStyle)hatchStyle; }
			set {
				// The comparison goes through the public getter, so assigning the current value
				// returns early and raises no notification.
				if(value == HatchStyle)
					return;
				hatchStyle = (DXHatchStyle)value;
				RaisePropertyChanged("HatchStyle");
			}
		}
		bool ShouldSerializeHatchStyle() { return hatchStyle != TreeMapItemStyleProvider.DefaultHatchStyle; }
		void ResetHatchStyle() { hatchStyle = TreeMapItemStyleProvider.DefaultHatchStyle; }
		[
		Category("Appearance"),
		Description("Gets or sets the second color used to hatch the treemap item background."),
		XtraSerializableProperty
		]
		public Color Color2 {
			get { return color2; }
			set {
				if(value == color2)
					return;
				color2 = value;
				RaisePropertyChanged("Color2");
			}
		}
		bool ShouldSerializeColor2() { return color2 != TreeMapItemStyleProvider.DefaultHatchColor2; }
		void ResetColor2() { color2 = TreeMapItemStyleProvider.DefaultHatchColor2; }
		internal HatchFillStyle(IAppearanceProvider appearanceProvider, Func<IAppearanceProvider, HierarchicalChartHatchBrush> getDefaultHatch) {
			this.appearanceProvider = appearanceProvider;
			this.getDefaultHatch = getDefaultHatch;
		}
		/// <summary>
		/// With null for both arguments, ActualHatchStyle never consults a default hatch, so
		/// getDefaultHatch is never invoked.
		/// </summary>
		public HatchFillStyle() : this(null, null) {
		}
		protected internal override void Assign(FillStyleBase styleBase) {
			base.Assign(styleBase);
			HatchFillStyle style = styleBase as HatchFillStyle;
			if(style == null)
				return;
			color2 = style.Color2;
			// The fields are written directly, so copying from another style raises no
			// property-change notifications. If the source is not a HatchFillStyle, only the base
			// state is copied.
			hatchStyle = style.hatchStyle;
		}
		protected internal override void Render(IRenderer renderer, Rectangle bounds, Color color) {
			// The caller's color becomes the first hatch color and color2 the second.
			renderer.FillRectangle(bounds, ActualHatchStyle, color, color2);
		}
	}
}
