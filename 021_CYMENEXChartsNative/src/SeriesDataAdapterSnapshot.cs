/*
 * Captures a series' data-adapter settings and series flags at construction and exposes them
 * through get-only properties. Later reassignment of the adapter's properties therefore does not
 * change what a binding procedure built from this snapshot sees.
 */
using System.Collections.Generic;
using CYMENEX.XtraReports.Native;
using CYMENEX.Data;
using CYMENEX.Data.Browsing;
using CYMENEX.Data.Filtering;

namespace CYMENEX.Charts.Native {
    public class SeriesDataAdapterSnapshot : ISeriesDataAdapter {
        public string ArgumentDataMember { get; }
        public string ArgumentDataMember2 { get; }
        public Scale ArgumentScaleType { get; }
        public Scale ArgumentScaleType2 { get; }
        public IEnumerable<ICalculatedField> CalculatedFields { get; }
        public string ColorDataMember { get; }
        public CriteriaOperator Criteria { get; }
        public DataContextBase DataContext { get; }
        public string DataMember { get; }
        public object DataSource { get; }
        public SeriesFilterHelper FilterHelper { get; }
        public IList<IDataSourceIndicator> Indicators { get; }
        public bool ProcessMissingArguments { get; }
        public IList<string> SeriesValueDataMembers { get; }
        public string ToolTipHintDataMember { get; }
        public ISeries Series { get; }
        public ISeriesView SeriesView { get; }
        public Scale ValueScaleType { get; }
        public bool ProcessMissingValues { get; }

        public bool IsTwoArgumentsSeries { get; }

        /// <summary>
        /// Returns the list read once in the constructor instead of asking the adapter again.
        /// </summary>
        public IList<string> GetSeriesValueDataMembers() {
            return SeriesValueDataMembers;
        }

        public SeriesDataAdapterSnapshot(ISeries series) {
            SeriesValueDataMembers = series.DataAdapter.GetSeriesValueDataMembers();
            ArgumentDataMember = series.DataAdapter.ArgumentDataMember;
            ArgumentDataMember2 = series.DataAdapter.ArgumentDataMember2;
            CalculatedFields = series.DataAdapter.CalculatedFields;
            ColorDataMember = series.DataAdapter.ColorDataMember;
            Criteria = series.DataAdapter.Criteria;
            DataContext = series.DataAdapter.DataContext;
            DataMember = series.DataAdapter.DataMember;
            DataSource = series.DataAdapter.DataSource;
            ValueScaleType = series.DataAdapter.ValueScaleType;
            ArgumentScaleType = series.DataAdapter.ArgumentScaleType;
            ArgumentScaleType2 = series.DataAdapter.ArgumentScaleType2;
            ToolTipHintDataMember = series.DataAdapter.ToolTipHintDataMember;
            ProcessMissingArguments = series.ProcessMissingArguments;
            Indicators = series.Indicators;
            SeriesView = series.SeriesView;
            ProcessMissingValues = series.ProcessMissingValues;
            IsTwoArgumentsSeries = series.IsTwoArgumentsSeries;
            Series = series;
            // Built last because the helper receives this snapshot, so every other property is
            // already set when it gets it.
            FilterHelper = new SeriesFilterHelper(this);
        }
    }
}
