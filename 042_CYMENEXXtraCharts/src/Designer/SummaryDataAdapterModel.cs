/*
 * Designer model for a SummaryDataAdapter that shows four option groups: numeric, date-time,
 * time-span and qualitative. Each group is a child model cached in a field. Update builds or
 * rebuilds these child models from the adapter, and AddChildren registers the non-null ones as
 * children. If AddChildren runs before Update has filled the fields, none of the four are added.
 * The getters only return the cached models, which stay null until Update has run.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(SummaryDataAdapter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SummaryDataAdapter")]
    public class SummaryDataAdapterModel : DataSourceAdapterModel
    {
        NumericSummaryOptionsModel numericSummaryOptionsModel;
        DateTimeSummaryOptionsModel dateTimeSummaryOptionsModel;
        TimeSpanSummaryOptionsModel timeSpanSummaryOptionsModel;
        QualitativeSummaryOptionsModel qualitativeSummaryOptionsModel;

        /// <summary>
        /// Hides the base Adapter with a cast. This holds because the constructor only accepts a
        /// SummaryDataAdapter.
        /// </summary>
        protected new SummaryDataAdapter Adapter
        {
            get
            {
                return (SummaryDataAdapter)base.Adapter;
            }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SummaryDataAdapter.NumericSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public NumericSummaryOptionsModel NumericSummaryOptions
        {
            get
            {
                return numericSummaryOptionsModel;
            }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SummaryDataAdapter.DateTimeSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public DateTimeSummaryOptionsModel DateTimeSummaryOptions
        {
            get
            {
                return dateTimeSummaryOptionsModel;
            }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SummaryDataAdapter.TimeSpanSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public TimeSpanSummaryOptionsModel TimeSpanSummaryOptions
        {
            get
            {
                return timeSpanSummaryOptionsModel;
            }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SummaryDataAdapter.QualitativeSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public QualitativeSummaryOptionsModel QualitativeSummaryOptions
        {
            get
            {
                return qualitativeSummaryOptionsModel;
            }
        }

        /// <summary>
        /// The constructor creates no option models itself; the fields are filled only by Update.
        /// </summary>
        public SummaryDataAdapterModel(SummaryDataAdapter adapter, CustomModelProvider customModelProvider) : base(adapter, customModelProvider) { }

        internal override void AddChildren()
        {
            // Null checks keep an unset field out of Children. The four groups are added in a
            // fixed order, ahead of whatever the base adds.
            if (numericSummaryOptionsModel != null)
                Children.Add(numericSummaryOptionsModel);
            if (dateTimeSummaryOptionsModel != null)
                Children.Add(dateTimeSummaryOptionsModel);
            if (timeSpanSummaryOptionsModel != null)
                Children.Add(timeSpanSummaryOptionsModel);
            if (qualitativeSummaryOptionsModel != null)
                Children.Add(qualitativeSummaryOptionsModel);
            base.AddChildren();
        }

        internal override void Update()
        {
            // A model is rebuilt when it is missing or when it wraps a different options object
            // than the adapter now returns. For example, if the adapter's NumericSummaryOptions is
            // replaced, the old model's ChartElement no longer matches and a new model is created.
            // An unchanged object keeps its existing model.
            if (numericSummaryOptionsModel == null || numericSummaryOptionsModel.ChartElement != Adapter.NumericSummaryOptions)
                numericSummaryOptionsModel = CreateModelItem<NumericSummaryOptionsModel>(Adapter.NumericSummaryOptions);
            if (dateTimeSummaryOptionsModel == null || dateTimeSummaryOptionsModel.ChartElement != Adapter.DateTimeSummaryOptions)
                dateTimeSummaryOptionsModel = CreateModelItem<DateTimeSummaryOptionsModel>(Adapter.DateTimeSummaryOptions);
            if (timeSpanSummaryOptionsModel == null || timeSpanSummaryOptionsModel.ChartElement != Adapter.TimeSpanSummaryOptions)
                timeSpanSummaryOptionsModel = CreateModelItem<TimeSpanSummaryOptionsModel>(Adapter.TimeSpanSummaryOptions);
            if (qualitativeSummaryOptionsModel == null || qualitativeSummaryOptionsModel.ChartElement != Adapter.QualitativeSummaryOptions)
                qualitativeSummaryOptionsModel = CreateModelItem<QualitativeSummaryOptionsModel>(Adapter.QualitativeSummaryOptions);
            // The base update runs after the four fields are current, so base logic that runs from
            // here sees the refreshed option models.
            base.Update();
        }
    }
}
