/*
 * Writes the exporter's active slicer list as a slicers record that contains one begin-slicer
 * record per slicer. Each slicer record has no children, so it is closed right after it is opened.
 * Caption and style are flagged only when they are non-empty.
 */
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb
{
    public class SlicerBrtWriter : BrtWriterBase
    {
        public SlicerBrtWriter(XlsbExporter exporter, BinaryWriter streamWriter)
            : base(streamWriter, exporter)
        {
        }

        /// <summary>
        /// This reads through to the exporter on each access, so it reflects the list the exporter
        /// holds as active when WriteContentCore runs.
        /// </summary>
        public SlicerList ActiveSlicers { get { return Exporter.ActiveSlicers; } }

        protected override XlsbBeginCommand GetInitialCommand()
        {
            return new XlsbSlicerInitialCommand();
        }

        protected override void WriteContentCore()
        {
            BeginCommand(new XlsbBeginSlicersCommand());
            // One command is reused for all slicers. Caption and style flags are cleared for each
            // slicer and set only when present.
            var command = new XlsbBeginSlicerCommand();
            foreach (var slicer in ActiveSlicers)
                WriteSlicer(slicer, command);
            EndCommand();
        }

        private void WriteSlicer(Slicer slicer, XlsbBeginSlicerCommand command)
        {
            command.SlicerName = slicer.Name;
            // Slicer.Cache must be set, because its Name is read without a check.
            command.SlicerCacheName = slicer.Cache.Name;
            command.HasCaption = false;
            if (!string.IsNullOrEmpty(slicer.Caption))
            {
                command.HasCaption = true;
                command.Caption = slicer.Caption;
            }
            command.StartSlicerItemIndex = slicer.StartItem;
            command.ColumnCount = slicer.ColumnCount;
            command.CaptionVisible = slicer.ShowCaption;
            command.HasStyle = false;
            if (!string.IsNullOrEmpty(slicer.StyleName))
            {
                command.HasStyle = true;
                command.Style = slicer.StyleName;
            }
            command.LockedPosition = slicer.Locked;
            command.RowHeight = slicer.RowHeight;
            // An OlapLevel of -1 is written as 0, and any other value passes through unchanged:
            // for example, -1 becomes 0 and 2 stays 2.
            command.OlapLevel = slicer.OlapLevel == -1 ? 0 : slicer.OlapLevel;
            BeginCommand(command);
            EndCommand();
        }
    }
}
