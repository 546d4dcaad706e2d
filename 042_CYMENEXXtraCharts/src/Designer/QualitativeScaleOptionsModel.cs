/*
 * Wraps a QualitativeScaleOptions object as a designer model and adds GridLayoutMode to the
 * inherited scale grid properties. Reads come straight from the wrapped options, while writes go
 * by property name through SetProperty.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.Utils.Design;
namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(QualitativeScaleOptions))]
    [TypeConverter(typeof(ScaleOptionBaseConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.QualitativeScaleOptions")]
    public class QualitativeScaleOptionsModel : ScaleGridOptionsBaseModel {
        [PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.QualitativeScaleOptions.GridLayoutMode")]
        public GridLayoutMode GridLayoutMode {
            // The cast runs on every read and throws InvalidCastException if ScaleOptions holds
            // another type.
            get { return ((QualitativeScaleOptions)ScaleOptions).GridLayoutMode; }
            set { SetProperty("GridLayoutMode", value); }
        }
        protected internal QualitativeScaleOptionsModel(QualitativeScaleOptions scaleOptions, CustomModelProvider customModelProvider) : base(scaleOptions, customModelProvider) {
        }
    }
}
