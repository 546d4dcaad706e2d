/*
 * Wraps a radar range area view for the chart designer, adding a pair of markers and a pair of
 * borders for the two edges of the range. Update rebuilds the four child models from the view's
 * Marker1, Marker2, Border1 and Border2. It then clears and refills Children before calling the
 * base Update. GetDataMembersInfo reports the parent series' two value data members for drag and
 * drop.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Charts;
using CYMENEX.Charts.Native;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(RadarRangeAreaSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(RadarRangeAreaSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnRadarRangeArea", "RadarRangeAreaSeriesView")]
    public class RadarRangeAreaSeriesViewModel : RadarAreaSeriesViewModel
    {
        /// <summary>
        /// Child models for the two markers and two borders. They are assigned only in Update and
        /// are read by AddChildren and the public getters.
        /// </summary>
        MarkerModel marker1Model;
        MarkerModel marker2Model;
        CustomBorderModel border1Model;
        CustomBorderModel border2Model;

        protected RadarRangeAreaSeriesView SeriesView
        {
            get { return (RadarRangeAreaSeriesView)base.SeriesView; }
        }
        internal override XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get { return XtraCharts.Localization.ChartStringId.SvnRadarRangeArea; }
        }

        /// <summary>
        /// These are hidden from property grids and code completion and have private setters, so
        /// designers see only the numbered marker and border properties below.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public CustomBorderModel Border
        {
            get;
            private set;
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public MarkerModel MarkerOptions
        {
            get;
            private set;
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public DefaultBoolean MarkerVisibility
        {
            get;
            private set;
        }

        /// <summary>
        /// Uses the same group name and index 0 as the AllocateToGroup on Marker1; keep the two in
        /// step when changing either. Marker2Visibility pairs with Marker2 through index 1 in the
        /// same way.
        /// </summary>
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarRangeAreaSeriesView.Marker1Visibility")]
        [PropertyForOptions("Marker1 Options", 0)]
        public DefaultBoolean Marker1Visibility
        {
            get { return SeriesView.Marker1Visibility; }
            set { SetProperty("Marker1Visibility", value); }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarRangeAreaSeriesView.Marker2Visibility")]
        [PropertyForOptions("Marker2 Options", 1)]
        public DefaultBoolean Marker2Visibility
        {
            get { return SeriesView.Marker2Visibility; }
            set { SetProperty("Marker2Visibility", value); }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarRangeAreaSeriesView.Marker1")]
        [AllocateToGroup("Marker1 Options", 0), PropertyForOptions]
        public MarkerModel Marker1
        {
            get { return marker1Model; }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarRangeAreaSeriesView.Marker2")]
        [AllocateToGroup("Marker2 Options", 1), PropertyForOptions]
        public MarkerModel Marker2
        {
            get { return marker2Model; }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarRangeAreaSeriesView.Border1")]
        public CustomBorderModel Border1
        {
            get { return border1Model; }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarRangeAreaSeriesView.Border2")]
        public CustomBorderModel Border2
        {
            get { return border2Model; }
        }

        protected internal RadarRangeAreaSeriesViewModel(RadarRangeAreaSeriesView seriesView, CustomModelProvider customModelProvider)
            : base(seriesView, customModelProvider)
        {
        }
        /// <summary>
        /// Adds the four child models in the order marker 1, marker 2, border 1, border 2, skipping
        /// any that are still null. The base then appends its own children after them.
        /// </summary>
        internal override void AddChildren()
        {
            if (marker1Model != null)
                Children.Add(marker1Model);
            if (marker2Model != null)
                Children.Add(marker2Model);
            if (border1Model != null)
                Children.Add(border1Model);
            if (border2Model != null)
                Children.Add(border2Model);
            base.AddChildren();
        }
        /// <summary>
        /// Returns an empty list when Parent is not a SeriesBaseModel. Otherwise it adds one entry
        /// each for ValueDataMembers[0] and [1], so the series must supply at least two value data
        /// members.
        /// </summary>
        internal override List<DataMemberInfo> GetDataMembersInfo(DesignerDataMemberTypeConverter converter)
        {
            SeriesBaseModel series = Parent as SeriesBaseModel;
            List<DataMemberInfo> infos = new List<DataMemberInfo>();
            if (series != null)
            {
                // With no converter the raw data member is used as is; with one, the member is
                // first converted against the series.
                infos.Add(new DataMemberInfo("Value1DataMember", ChartDesignerLocalizer.GetString(ChartDesignerStringId.DragDropDataMembers_Value1),
                    converter != null ? converter.ConvertTo(series, series.ValueDataMembers[0]) : series.ValueDataMembers[0], ValueScaleTypes));
                infos.Add(new DataMemberInfo("Value2DataMember", ChartDesignerLocalizer.GetString(ChartDesignerStringId.DragDropDataMembers_Value2),
                    converter != null ? converter.ConvertTo(series, series.ValueDataMembers[1]) : series.ValueDataMembers[1], ValueScaleTypes));
            }
            return infos;
        }
        internal override void Update()
        {
            // The models are reassigned before ClearChildren and AddChildren because AddChildren
            // reads these fields. Reversing the order would put the previous models, or none, into
            // Children.
            marker1Model = this.CreateModelItem<MarkerModel>(SeriesView.Marker1);
            marker2Model = this.CreateModelItem<MarkerModel>(SeriesView.Marker2);
            border1Model = this.CreateModelItem<CustomBorderModel>(SeriesView.Border1);
            border2Model = this.CreateModelItem<CustomBorderModel>(SeriesView.Border2);
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
