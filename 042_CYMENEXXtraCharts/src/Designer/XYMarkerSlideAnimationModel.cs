/*
 * Designer model for an XY marker slide animation, exposing Direction as an
 * XYMarkerSlideAnimationDirection, a type distinct from the circular-marker and bar slide
 * directions. The getter reads the wrapped element, and the setter defers to SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
    #region XYMarkerSlideAnimationModel

    [ModelOf(typeof(XYMarkerSlideAnimation))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYMarkerSlideAnimation")]
    public class XYMarkerSlideAnimationModel : XYMarkerAnimationBaseModel
    {
        /// <summary>
        /// Throws InvalidCastException if ChartElement is not an XYMarkerSlideAnimation; the
        /// constructor accepts only that type.
        /// </summary>
        XYMarkerSlideAnimation MarkerAnimation { get { return (XYMarkerSlideAnimation)ChartElement; } }
        #region Properties
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYMarkerSlideAnimation.Direction")]
        public XYMarkerSlideAnimationDirection Direction
        {
            get { return MarkerAnimation.Direction; }
            set
            {
                // The model stores no copy, so the next get reflects whatever the element holds
                // after SetProperty.
                SetProperty("Direction", value);
            }
        }
        #endregion
        protected internal XYMarkerSlideAnimationModel(XYMarkerSlideAnimation markerAnimation,
            CustomModelProvider customModelProvider) : base(markerAnimation, customModelProvider) { }
    }
    #endregion
}
