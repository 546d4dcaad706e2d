/*
 * Writes the records of a pivot cache in XLSB binary form. WriteContentCore opens a block that
 * carries the record count, writes each record, and then closes the block. For each record,
 * WritePivotCacheRecord checks for cancellation, advances progress, writes a record-start command
 * and then visits every value in the record. The class is its own visitor, so each value's runtime
 * type picks the Visit overload that fills the matching item command and writes it. The item
 * commands are fields that all Visit calls share, and they are created anew at the start of each
 * record.
 */
using System;
using System.Runtime.CompilerServices;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;

#region XlsbPivotCacheRecordBrtWriter
namespace CYMENEX.SyvoRia.Export.Xlsb
{
    public class PivotCacheRecordBrtWriter : BrtWriterBase, IPivotCacheRecordValueVisitor
    {
        /// <summary>
        /// Set from the exporter's active cache at construction, so the exporter must have
        /// ActivePivotCache set before this writer is created.
        /// </summary>
        readonly PivotCache pivotCache;
        /// <summary>
        /// Created once and written unchanged at the start of every record.
        /// </summary>
        readonly XlsbPivotCacheRecordDtCommand dtCommand = new XlsbPivotCacheRecordDtCommand();
        /// <summary>
        /// These item commands stay null until the first record begins, because
        /// WritePivotCacheRecord assigns them and the Visit methods only change and write them.
        /// </summary>
        XlsbPivotCacheRecordItemMissingCommand missingItemCommand;
        XlsbPivotCacheRecordItemNumberCommand numberItemCommand;
        XlsbPivotCacheRecordItemBooleanCommand booleanItemCommand;
        XlsbPivotCacheRecordItemStringCommand stringItemCommand;
        XlsbPivotCacheRecordItemErrorCommand errorItemCommand;
        XlsbPivotCacheRecordItemDateTimeCommand dateTimeItemCommand;
        XlsbPivotCacheRecordItemIndexCommand indexItemCommand;

        public PivotCacheRecordBrtWriter(System.IO.BinaryWriter streamWriter, XlsbExporter exporter)
            : base(streamWriter, exporter)
        {
            this.pivotCache = exporter.ActivePivotCache;
        }

        protected override XlsbBeginCommand GetInitialCommand()
        {
            return new XlsbPivotCacheRecordsInitialCommand();
        }

        protected override void WriteContentCore()
        {
            XlsbBeginPivotCacheRecordsCommand command = new XlsbBeginPivotCacheRecordsCommand();
            // The count written here is the size of Records, which is also the number of records
            // the loop below writes.
            command.Count = pivotCache.Records.Count;
            BeginCommand(command);
            foreach (PivotCacheRecord record in pivotCache.Records)
                WritePivotCacheRecord(record);
            EndCommand();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        void WritePivotCacheRecord(PivotCacheRecord record)
        {
            // Cancellation is checked once per record, so a request stops the export between
            // records, never partway through one.
            Exporter.CancellationProvider.ThrowIfCancellationRequested();
            Exporter.IncrementProgress();
            WriteCommand(dtCommand);
            // New instances for each record keep properties imported in one record from carrying
            // into the next. Within a record, an ordinal Visit reuses whatever an earlier
            // non-ordinal Visit imported into the same command.
            missingItemCommand = new XlsbPivotCacheRecordItemMissingCommand();
            numberItemCommand = new XlsbPivotCacheRecordItemNumberCommand();
            booleanItemCommand = new XlsbPivotCacheRecordItemBooleanCommand();
            errorItemCommand = new XlsbPivotCacheRecordItemErrorCommand();
            stringItemCommand = new XlsbPivotCacheRecordItemStringCommand();
            dateTimeItemCommand = new XlsbPivotCacheRecordItemDateTimeCommand();
            indexItemCommand = new XlsbPivotCacheRecordItemIndexCommand();

            // Values are visited in index order. Each call dispatches to the Visit overload for
            // the value's runtime type.
            for (int i = 0; i < record.Count; i++)
            {
                record[i].Visit(this);
            }
        }

        #region IPivotCacheRecordValueVisitor

        public void Visit(PivotCacheRecordSharedItemsIndexValue value)
        {
            // Writes the value's index into the shared items rather than the value itself.
            indexItemCommand.Index = value.IndexValue;
            WriteCommand(indexItemCommand);
        }

        public void Visit(PivotCacheRecordBooleanValue value)
        {
            throw new Exception("unreachable method.");
        }

        public void Visit(PivotCacheRecordDateTimeValue value)
        {
            throw new Exception("unreachable method.");
        }

        public void Visit(PivotCacheRecordEmptyValue value)
        {
            // Non-ordinal visits import the value's properties before writing. The ordinal visits
            // below set only the value field.
            missingItemCommand.ImportProperties(value);
            WriteCommand(missingItemCommand);
        }

        public void Visit(PivotCacheRecordNumericValue value)
        {
            numberItemCommand.ImportProperties(value);
            numberItemCommand.Value = value.Value;
            WriteCommand(numberItemCommand);
        }

        public void Visit(PivotCacheRecordErrorValue value)
        {
            errorItemCommand.ImportProperties(value);
            errorItemCommand.Error = value.Value;
            WriteCommand(errorItemCommand);
        }

        public void Visit(PivotCacheRecordCharacterValue value)
        {
            stringItemCommand.ImportProperties(value);
            stringItemCommand.Value = value.Value;
            WriteCommand(stringItemCommand);
        }

        public void Visit(PivotCacheRecordOrdinalBooleanValue value)
        {
            booleanItemCommand.Value = value.Value;
            WriteCommand(booleanItemCommand);
        }

        public void Visit(PivotCacheRecordOrdinalDateTimeValue value)
        {
            // The ordinal value holds a double, which is turned into a date and time using the
            // document's data context.
            dateTimeItemCommand.DateTime = PCDIDateTime.FromDouble(value.Value, DocumentModel.DataContext);
            WriteCommand(dateTimeItemCommand);
        }

        public void Visit(PivotCacheRecordOrdinalEmptyValue value)
        {
            // Writes this record's missing command as it stands, without importing anything from
            // the value.
            WriteCommand(missingItemCommand);
        }

        public void Visit(PivotCacheRecordOrdinalNumericValue value)
        {
            numberItemCommand.Value = value.Value;
            WriteCommand(numberItemCommand);
        }

        public void Visit(PivotCacheRecordOrdinalErrorValue value)
        {
            errorItemCommand.Error = value.Value;
            WriteCommand(errorItemCommand);
        }

        public void Visit(PivotCacheRecordOrdinalCharacterValue value)
        {
            stringItemCommand.Value = value.Value;
            WriteCommand(stringItemCommand);
        }

        #endregion
    }
}
#endregion
