/*
 * Designer model for an XY marker widen animation: it declares no members besides its constructor,
 * which forwards the animation and model provider to XYMarkerAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
    #region XYMarkerWidenAnimationModel

    [ModelOf(typeof(XYMarkerWidenAnimation))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYMarkerWidenAnimation")]
    public class XYMarkerWidenAnimationModel : XYMarkerAnimationBaseModel
    {
        protected internal XYMarkerWidenAnimationModel(XYMarkerWidenAnimation markerAnimation,
            CustomModelProvider customModelProvider) : base(markerAnimation, customModelProvider) { }
    }
    #endregion
}
