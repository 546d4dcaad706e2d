/*
 * Copies the selected drawings to a clipboard data object in the Art::GVML clip format. A visitor
 * pass over the current selection collects only pictures into a list and ignores every other
 * drawing kind. If any pictures are found, they are exported to a memory stream, which is stored
 * on the data object. Otherwise the data object is left untouched.
 */
using System.Collections.Generic;
using System.IO;
using CYMENEX.Portable.Input;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Utils.Commands;

namespace CYMENEX.SyvoRia.Model {
    public class CopyDrawingsAsMsoDrawingCommand : SpreadsheetModelCommand, IDrawingObjectVisitor {
        readonly IPortableDataObject dataObject;
        /// <summary>
        /// Recreated at the start of each ExecuteCore and filled by the Visit methods, so visits
        /// only work during an execution.
        /// </summary>
        List<IDrawingObject> drawingsToClipboard;
        public CopyDrawingsAsMsoDrawingCommand(Worksheet worksheet, IPortableDataObject dataObject) : base(worksheet) {
            this.dataObject = dataObject;
        }

        protected internal override void ExecuteCore() {
            drawingsToClipboard = new List<IDrawingObject>();
            SheetViewSelection sheetViewSelection = Worksheet.Selection;
            foreach (int currentIndex in sheetViewSelection.SelectedDrawingIndexes) {
                IDrawingObject currentDrawing = sheetViewSelection.CurrentContainer.GetDrawingObject(currentIndex);
                // The drawing calls back the Visit overload for its own type, and that overload
                // decides whether the drawing is collected.
                currentDrawing.Visit(this);
            }
            // Nothing is placed on the data object when the selection holds no pictures.
            if (drawingsToClipboard.Count == 0)
                return;
            ClipboardDrawingExporter exporter = new ClipboardDrawingExporter(DocumentModel, drawingsToClipboard);
            MemoryStream stream = exporter.ExportDrawings();
            dataObject.SetData("Art::GVML ClipFormat", stream);
        }

        void IDrawingObjectVisitor.Visit(Picture picture) {
            drawingsToClipboard.Add(picture);
        }

        /// <summary>
        /// Charts and the other kinds below add nothing to the list.
        /// </summary>
        void IDrawingObjectVisitor.Visit(Chart chart) {
        }

        void IDrawingObjectVisitor.Visit(ModelShape shape) {
        }

        void IDrawingObjectVisitor.Visit(GroupShape groupShape) {
        }

        void IDrawingObjectVisitor.Visit(ConnectionShape connectionShape) {
        }

        void IDrawingObjectVisitor.Visit(FormControlBase formControl) {
        }

        void IDrawingObjectVisitor.Visit(SmartArtDiagram smartArt) {
        }

        void IDrawingObjectVisitor.Visit(SlicerFloatingObject slicerFloatingObject) {
        }

        void IDrawingObjectVisitor.Visit(TimelineFloatingObject timelineFloatingObject) {
        }

        void IDrawingObjectVisitor.Visit(ChartEx chartEx) {
        }

        void IDrawingObjectVisitor.Visit(SimpleTextBox simpleTextBox) {
        }
    }
}
