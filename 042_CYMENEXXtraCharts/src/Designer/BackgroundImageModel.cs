/*
 * Exposes a chart background image to the designer as a model: reads come straight from the
 * wrapped BackgroundImage, while writes go through the inherited SetProperty, which is given the
 * property's own name.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ ModelOf(typeof(XtraCharts.BackgroundImage)),
	TypeConverter(typeof(ChartImageModelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BackgroundImage") ]
	public class BackgroundImageModel : ChartImageModel {
		/// <summary>
		/// Narrows the base image to BackgroundImage; the cast throws InvalidCastException if the
		/// base holds another type.
		/// </summary>
		protected XtraCharts.BackgroundImage ChartImage { get { return (XtraCharts.BackgroundImage)base.ChartImage; } }

		[ PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BackgroundImage.Stretch"), 
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),]
		public bool Stretch {
			get { return ChartImage.Stretch; }
			set { SetProperty("Stretch", value); }
		}

		protected internal BackgroundImageModel(XtraCharts.BackgroundImage image, CustomModelProvider customModelProvider) : base(image, customModelProvider) {
		}
	}
}
