/*
 * Designer model for a ResamplingDataAdapter. It adds no properties or children of its own, so
 * everything it shows and does comes from DataSourceAdapterModel.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(ResamplingDataAdapter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ResamplingDataAdapter")]
    public class ResamplingDataAdapterModel : DataSourceAdapterModel
    {
        public ResamplingDataAdapterModel(ResamplingDataAdapter adapter, CustomModelProvider customModelProvider) : base(adapter, customModelProvider) { }
    }
}
