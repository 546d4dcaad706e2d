/*
 * Presents a series template summary adapter in the designer, with one child model each for its
 * numeric, date-time, time-span and qualitative summary options. Update keeps an existing child
 * model while it still wraps the adapter's current options object. It creates a new one only when
 * the field is null or the options object has changed. AddChildren then lists whichever of the
 * four are non-null, in that fixed order, before the base's children.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using CYMENEX.XtraCharts.Designer.Native;

    [ModelOf(typeof(SeriesTemplateSummaryAdapter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplateSummaryAdapter")]
    public class SeriesTemplateSummaryAdapterModel : SeriesTemplateAdapterModel
    {
        /// <summary>
        /// Casts the base adapter back to the summary type; throws InvalidCastException if the base
        /// holds another adapter type.
        /// </summary>
        protected SeriesTemplateSummaryAdapter Adapter { get { return (SeriesTemplateSummaryAdapter)base.Adapter; } }

        /// <summary>
        /// Cached option models, null until Update assigns them, and reused across Update calls
        /// while they wrap the same options object.
        /// </summary>
        NumericSummaryOptionsModel numericSummaryOptionsModel;
        DateTimeSummaryOptionsModel dateTimeSummaryOptionsModel;
        TimeSpanSummaryOptionsModel timeSpanSummaryOptionsModel;
        QualitativeSummaryOptionsModel qualitativeSummaryOptionsModel;

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplateSummaryAdapter.NumericSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public NumericSummaryOptionsModel NumericSummaryOptions { get { return numericSummaryOptionsModel; } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplateSummaryAdapter.DateTimeSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public DateTimeSummaryOptionsModel DateTimeSummaryOptions { get { return dateTimeSummaryOptionsModel; } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplateSummaryAdapter.TimeSpanSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public TimeSpanSummaryOptionsModel TimeSpanSummaryOptions { get { return timeSpanSummaryOptionsModel; } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplateSummaryAdapter.QualitativeSummaryOptions")]
        [LocalizableCategory(DesignerCategories.Data)]
        public QualitativeSummaryOptionsModel QualitativeSummaryOptions { get { return qualitativeSummaryOptionsModel; } }

        public SeriesTemplateSummaryAdapterModel(SeriesTemplateSummaryAdapter adapter, CustomModelProvider customModelProvider)
            : base(adapter, customModelProvider)
        {
        }

        /// <summary>
        /// The order is numeric, date-time, time-span, qualitative, then the base children; null
        /// models are skipped rather than added.
        /// </summary>
        internal override void AddChildren()
        {
            if (numericSummaryOptionsModel != null)
                Children.Add(numericSummaryOptionsModel); 
            if(dateTimeSummaryOptionsModel!=null)
                Children.Add(dateTimeSummaryOptionsModel);
            if (timeSpanSummaryOptionsModel != null)
                Children.Add(timeSpanSummaryOptionsModel);
            if (qualitativeSummaryOptionsModel != null)
                Children.Add(qualitativeSummaryOptionsModel);
            base.AddChildren();
        }
        internal override void Update()
        {
            // Example: on a second Update with unchanged options, all four checks fail and no
            // model is recreated, so callers holding a child model keep the same instance; if only
            // DateTimeSummaryOptions was replaced by a new object, just the date-time model is
            // rebuilt.
            if (numericSummaryOptionsModel == null || numericSummaryOptionsModel.ChartElement != Adapter.NumericSummaryOptions)
                numericSummaryOptionsModel = CreateModelItem<NumericSummaryOptionsModel>(Adapter.NumericSummaryOptions);
            if (dateTimeSummaryOptionsModel == null || dateTimeSummaryOptionsModel.ChartElement != Adapter.DateTimeSummaryOptions)
                dateTimeSummaryOptionsModel = CreateModelItem<DateTimeSummaryOptionsModel>(Adapter.DateTimeSummaryOptions);
            if (timeSpanSummaryOptionsModel == null || timeSpanSummaryOptionsModel.ChartElement != Adapter.TimeSpanSummaryOptions)
                timeSpanSummaryOptionsModel = CreateModelItem<TimeSpanSummaryOptionsModel>(Adapter.TimeSpanSummaryOptions);
            if (qualitativeSummaryOptionsModel == null || qualitativeSummaryOptionsModel.ChartElement != Adapter.QualitativeSummaryOptions)
                qualitativeSummaryOptionsModel = CreateModelItem<QualitativeSummaryOptionsModel>(Adapter.QualitativeSummaryOptions);
            // Unlike the conditional rebuilds above, the base update runs on every call, after all
            // four models are current.
            base.Update();
        }
    }
}
