/*
 * Deletes whole rows or columns. It builds a row or column interval from a start index and a count
 * and hands it to the range-removal command, shifting cells up or left. The base class lets the
 * document model's removing event cancel the command before the inherited validation runs. It also
 * brackets execution with the model's tracking of affected rows and columns.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.ComponentModel;
using CYMENEX.ComponentModel.Design;
using CYMENEX.Data;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model
{
    #region RemoveRowsColumnsCommandBase
    public abstract class RemoveRowsColumnsCommandBase : RemoveRangeCommand
    {
        protected RemoveRowsColumnsCommandBase(Worksheet sheet, CellIntervalRange range, RemoveCellMode mode, IErrorHandler errorHandler)
            : base(sheet, range, mode, false, false, errorHandler) { }
        protected abstract int StartIndex { get; }
        protected abstract int Count { get; }
        protected abstract bool RaiseExecutingEvent();
        /// <summary>
        /// Overridden with an empty body, so no adjustment is applied to the range here.
        /// </summary>
        protected override void FixRangeBase() {
        }
        /// <summary>
        /// A handler that sets Cancel makes validation fail without running the inherited checks.
        /// </summary>
        protected internal override bool Validate()
        {
            if (!RaiseExecutingEvent())
                return false;
            return base.Validate();
        }
        /// <summary>
        /// Tracking starts after the base begins and ends after the base ends, so the base's
        /// EndExecute work falls inside the tracked session.
        /// </summary>
        protected internal override void BeginExecute()
        {
            base.BeginExecute();
            this.DocumentModel.BeginStoreAffectedRowColumns(AffectedItemsAction.Edit);
        }
        protected internal override void EndExecute()
        {
            base.EndExecute();
            this.DocumentModel.EndStoreAffectedItems();
        }
    }
    #endregion
    #region RemoveRowsCommand
    public class RemoveRowsCommand : RemoveRowsColumnsCommandBase
    {
        public RemoveRowsCommand(Worksheet sheet, int startIndex, int count, IErrorHandler errorHandler)
            : base(sheet, CreateDeletedRange(sheet, startIndex, count), RemoveCellMode.ShiftCellsUp, errorHandler) { }
        /// <summary>
        /// Start and count are read back from the stored range rather than from the constructor
        /// arguments.
        /// </summary>
        protected override int StartIndex { get { return RangeBase.TopLeft.Row; } }
        protected override int Count { get { return RangeBase.Height; } }
        protected override bool RaiseExecutingEvent()
        {
            RowsChangingEventArgs args = new RowsChangingEventArgs(Worksheet.Name, StartIndex, Count);
            DocumentModel.RaiseRowsRemoving(args);
            return !args.Cancel;
        }
        /// <summary>
        /// count must be positive. The last row is startIndex + count - 1, so startIndex 4 with
        /// count 3 covers rows 4 to 6.
        /// </summary>
        static CellIntervalRange CreateDeletedRange(Worksheet sheet, int startIndex, int count)
        {
            Guard.ArgumentPositive(count, "count");
            return CellIntervalRange.CreateRowInterval(sheet, startIndex, PositionType.Absolute, startIndex + count - 1, PositionType.Absolute);
        }
    }
    #endregion
    #region RemoveColumnsCommand
    public class RemoveColumnsCommand : RemoveRowsColumnsCommandBase
    {
        public RemoveColumnsCommand(Worksheet sheet, int startIndex, int count, IErrorHandler errorHandler)
            : base(sheet, CreateDeletedRange(sheet, startIndex, count), RemoveCellMode.ShiftCellsLeft, errorHandler) { }
        protected override int StartIndex { get { return RangeBase.TopLeft.Column; } }
        protected override int Count { get { return RangeBase.Width; } }
        protected override bool RaiseExecutingEvent()
        {
            ColumnsChangingEventArgs args = new ColumnsChangingEventArgs(Worksheet.Name, StartIndex, Count);
            DocumentModel.RaiseColumnsRemoving(args);
            return !args.Cancel;
        }
        /// <summary>
        /// Column counterpart of the row interval: startIndex 2 with count 1 covers only column 2.
        /// </summary>
        static CellIntervalRange CreateDeletedRange(Worksheet sheet, int startIndex, int count)
        {
            Guard.ArgumentPositive(count, "count");
            return CellIntervalRange.CreateColumnInterval(sheet, startIndex, PositionType.Absolute, startIndex + count - 1, PositionType.Absolute);
        }
    }
    #endregion
}
