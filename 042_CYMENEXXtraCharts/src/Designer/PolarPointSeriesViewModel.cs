/*
 * Designer model for a polar point view, built on the radar point model without new properties.
 * The typed SeriesView accessor narrows the inherited view for this class and its subclasses.
 * LocalizationStringId supplies the polar point name id.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Charts;
using CYMENEX.Charts.Native;
using CYMENEX.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.Charts.JsonSerialization;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(PolarPointSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(PolarPointSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnPolarPoint", "PolarPointSeriesView")]
    public class PolarPointSeriesViewModel : RadarPointSeriesViewModel
    {
        protected PolarPointSeriesView SeriesView
        {
            get { return (PolarPointSeriesView)base.SeriesView; }
        }
        

        internal override XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get { return XtraCharts.Localization.ChartStringId.SvnPolarPoint; }
        }        
        

      
        /// <summary>
        /// Takes the view already typed as PolarPointSeriesView and passes it unchanged to the
        /// radar point model, together with the same model provider.
        /// </summary>
        protected internal PolarPointSeriesViewModel(PolarPointSeriesView seriesView, CustomModelProvider customModelProvider)
            : base(seriesView, customModelProvider)
        {
        }

        
    
    
    }
}
