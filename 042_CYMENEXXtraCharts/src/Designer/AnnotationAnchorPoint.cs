/*
 * Wraps chart annotation anchor points in designer models. The abstract base only exposes the
 * wrapped chart element as an anchor point. The series-point variant also keeps a child model for
 * the anchored series point. Update rebuilds that child model, and the constructor runs Update
 * once so the model is filled from the start.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Data.DataSourceSchema;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.Utils.Serializing.Helpers;
    [
    GenerateHeritableProperties(),
    ModelOf(typeof(CYMENEX.XtraCharts.AnnotationAnchorPoint)),
    TypeConverter(typeof(AnnotationAnchorPointTypeConverter))
    ]
    public abstract class AnnotationAnchorPointModel : ChartElementModel {
        protected internal CYMENEX.XtraCharts.AnnotationAnchorPoint AnchorPoint { 
            // The cast throws InvalidCastException if the wrapped element is not an
            // AnnotationAnchorPoint.
            get { return (CYMENEX.XtraCharts.AnnotationAnchorPoint)ChartElement; } 
        }
        protected internal AnnotationAnchorPointModel(CYMENEX.XtraCharts.AnnotationAnchorPoint anchorPoint, CustomModelProvider customModelProvider) : base(anchorPoint, customModelProvider) {
        }
    }
    [
    ModelOf(typeof(CYMENEX.XtraCharts.SeriesPointAnchorPoint)),
    TypeConverter(typeof(SeriesPointAnchorPointTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesPointAnchorPoint")
    ]
    public class SeriesPointAnchorPointModel : AnnotationAnchorPointModel {
        SeriesPointModel seriesPointModel;
        /// <summary>
        /// Hides the base property with a narrower type, so the series-point members below can be
        /// read without a cast at each use.
        /// </summary>
        protected new CYMENEX.XtraCharts.SeriesPointAnchorPoint AnchorPoint { 
            get { return (CYMENEX.XtraCharts.SeriesPointAnchorPoint)base.AnchorPoint; } 
        }
        [
        Editor(typeof(AnchorPointSeriesPointModelEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesPointAnchorPoint.SeriesPoint"),
        LocalizableCategory(DesignerCategories.Misc)
        ]
        public SeriesPointModel SeriesPoint {
            // Returns the model cached by the last Update, not a fresh read of the anchor point,
            // so it can be null.
            get { return seriesPointModel;  }
            set { SetProperty("SeriesPoint", value); }
        }
        protected internal SeriesPointAnchorPointModel(CYMENEX.XtraCharts.SeriesPointAnchorPoint anchorPoint, CustomModelProvider customModelProvider) : base(anchorPoint, customModelProvider) {
            Update();
        }
        internal override void AddChildren() {
            if(seriesPointModel != null)
                Children.Add(seriesPointModel);
            base.AddChildren();
        }
        internal override void Update() {
            // The child model is built only when the anchor point has both a chart container and a
            // series point; otherwise the field becomes null and AddChildren skips it.
            seriesPointModel = ((IOwnedElement)AnchorPoint).ChartContainer != null && AnchorPoint.SeriesPoint != null ? 
                CreateModelItem<SeriesPointModel>(AnchorPoint.SeriesPoint) : null;
            // The field must be assigned before the children are rebuilt, because AddChildren
            // reads it; base.Update runs last, once the children are in place.
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
