/*
 * Binds one dimension of a ChartEx series, its categories or its values, to a cell range, or
 * unbinds it. The base command finds the series' data set by DataId, asks the subclass to find or
 * add the dimension, and gives it a reference built from the range. A null range removes that
 * dimension instead, and drops the whole data set once no dimensions are left. A series without a
 * data set gets a new one with a fresh id.
 */
using System;
using System.Linq;
using CYMENEX.Office.Charts;

namespace CYMENEX.SyvoRia.Model {
    public abstract class ChangeSeriesExDataCommandBase : SeriesExCommand {
        protected abstract ChartExDataDimensionBase FindDimension(ChartDataEx data);
        protected abstract ChartExDataDimensionBase AddDimension(ChartDataEx data);

        protected ChangeSeriesExDataCommandBase(IErrorHandler errorHandler, SeriesEx series, CellRangeBase range) : base(errorHandler, series) {
            Range = range;
        }

        protected CellRangeBase Range { get; }

        protected internal override void ExecuteCore() {
            if (Range != null)
                SetDataReference();
            else ClearDataReference();
        }
        void SetDataReference() {
            if (Series.HasDataId) {
                // A DataId that matches no data set throws instead of silently creating one.
                ChartDataEx data = Chart.Data.Where(x => x.Id == Series.DataId).FirstOrDefault();
                if (data == null)
                    throw new InvalidOperationException();
                ChartExDataDimensionBase dimension = FindDimension(data);
                if (dimension == null)
                    dimension = AddDimension(data);
                dimension.DataReference = CreateDataReference();
            } else {
                int dataId = 0;
                if (Chart.Data.Count > 0)
                    dataId = Chart.Data.Max(x => x.Id) + 1;
                var data = new ChartDataEx(Chart) { Id = dataId };
                var dimension = AddDimension(data);
                dimension.DataReference = CreateDataReference();
                Chart.Data.Add(data);
                Series.DataId = dataId;
            }
        }

        void ClearDataReference() {
            if (!Series.HasDataId)
                return;
            ChartDataEx data = Chart.Data.Where(x => x.Id == Series.DataId).FirstOrDefault();
            if (data == null)
                throw new InvalidOperationException();
            ChartExDataDimensionBase dimension = FindDimension(data);
            if (dimension != null)
                data.Dimensions.Remove(dimension);
            // The data set goes only when its last dimension is removed, so clearing categories
            // leaves bound values in place.
            if (data.Dimensions.Count == 0) {
                Chart.Data.Remove(data);
                Series.DataId = -1;
            }
        }
        ChartExDataReference CreateDataReference() {
            DocumentModel docModel = Chart.DocumentModel;
            // Builds an absolute reference in R1C1 or A1 form, following the workbook setting.
            string reference = CellRangeToString.GetReferenceCommon(Range, docModel.DataContext.UseR1C1ReferenceStyle, Range.TopLeft, PositionType.Absolute, PositionType.Absolute, true);
            return new ChartExDataReference(docModel, reference, GetFormulaDirection());
        }

        /// <summary>
        /// A range taller than wide is read by column, any other by row: width 1 and height 5 gives
        /// Column, 3 by 3 gives Row.
        /// </summary>
        ChartViewSeriesDirection GetFormulaDirection() => Range.Width < Range.Height ? ChartViewSeriesDirection.Column : ChartViewSeriesDirection.Row;
    }

    public class ChangeSeriesExArgumentsCommand : ChangeSeriesExDataCommandBase {
        public ChangeSeriesExArgumentsCommand(IErrorHandler errorHandler, SeriesEx series, CellRangeBase range) : base(errorHandler, series, range) {
        }
        /// <summary>
        /// Categories are the first string dimension of type Category. New ones are inserted at
        /// index 0, ahead of existing dimensions.
        /// </summary>
        protected override ChartExDataDimensionBase FindDimension(ChartDataEx data) => data.Dimensions.OfType<ChartExStringDimension>().Where(x => x.DimensionType == ChartExStringDimensionType.Category).FirstOrDefault(); protected override ChartExDataDimensionBase AddDimension(ChartDataEx data) {
            var result = new ChartExStringDimension(Chart) { DimensionType = ChartExStringDimensionType.Category };
            data.Dimensions.Insert(0, result);
            return result;
        }
    }
    public class ChangeSeriesExValuesCommand : ChangeSeriesExDataCommandBase {
        public ChangeSeriesExValuesCommand(IErrorHandler errorHandler, SeriesEx series, CellRangeBase range) : base(errorHandler, series, range) {
        }
        /// <summary>
        /// Find and add both use this type, so after a layout change a dimension of the other type
        /// is not found and a second one is appended.
        /// </summary>
        ChartExNumericDimensionType GetDimensionType() => Series.Layout == SeriesExLayout.Sunburst || Series.Layout == SeriesExLayout.TreeMap ?
            ChartExNumericDimensionType.Size : ChartExNumericDimensionType.Value;

        protected override ChartExDataDimensionBase FindDimension(ChartDataEx data) => data.Dimensions.OfType<ChartExNumericDimension>().Where(x => x.DimensionType == GetDimensionType()).FirstOrDefault(); protected override ChartExDataDimensionBase AddDimension(ChartDataEx data) {
            var result = new ChartExNumericDimension(Chart) { DimensionType = GetDimensionType() };
            data.Dimensions.Add(result);
            return result;
        }
    }
}
