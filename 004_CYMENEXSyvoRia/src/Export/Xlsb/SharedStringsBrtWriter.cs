/*
 * Writes the shared string table. A header record carries the total reference count and the unique
 * string count, and one item record follows for each entry in the style sheet's
 * SharedStringsIndicies.
 */
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using System.IO;

namespace CYMENEX.SyvoRia.Export.Xlsb
{
    public class SharedStringsBrtWriter : BrtWriterBase
    {
        public SharedStringsBrtWriter(BinaryWriter streamWriter, XlsbExporter exporter)
            : base(streamWriter, exporter)
        {
        }

        protected override XlsbBeginCommand GetInitialCommand()
        {
            return new XlsbSharedStringsInitialCommand();
        }

        protected override void WriteContentCore()
        {
            var command = new XlsbSharedStringsCommand();
            command.StTotal = Exporter.ExportStyleSheet.SharedStringsTotalRefCount;
            command.StUnique = Exporter.ExportStyleSheet.SharedStringsIndicies.Count;
            BeginCommand(command);
            // A single item command is refilled and written for every string. Cancellation is
            // checked and progress advanced once per item.
            var subCommand = new XlsbSSTItemCommand();
            foreach (var item in Exporter.ExportStyleSheet.SharedStringsIndicies)
            {
                Exporter.CancellationProvider.ThrowIfCancellationRequested();
                SetRichStringFromSharedTable(item, subCommand.RichString);
                WriteCommand(subCommand);
                Exporter.IncrementProgress();
            }
            EndCommand();
        }
    }
}
