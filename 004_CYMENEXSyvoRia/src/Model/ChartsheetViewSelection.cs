/*
 * Tracks which drawing objects are selected on a chartsheet and saves that list in a binary form.
 * The chartsheet's own chart lives in the shared index list as the index -1, and SelectedChart
 * hands it out only when that index comes first. Write emits a 32-bit count followed by that many
 * 32-bit indexes in list order, and Read expects exactly that layout.
 */
using System.Diagnostics;
using CYMENEX.Office.Core;
using CYMENEX.Utils;
using CYMENEX.Import.Xls;
using CYMENEX.Export.Xl.ChartStorage;
using CYMENEX.Import.Xls.PropertyTable;
using CYMENEX.Export.Xl;
using System.IO;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Layout.Engine;

namespace CYMENEX.SyvoRia.Model {
    public class ChartsheetViewSelection : SheetViewSelectionBase, ISupportsBinaryReadWrite {
        /// <summary>
        /// Stands for the chartsheet's own chart rather than a position in a drawing collection.
        /// </summary>
        public const int SelectedInnerChartIndex = -1;

        public ChartsheetViewSelection(Chartsheet sheet)
            : base(sheet) {
        }

        public Chartsheet Chartsheet { [DebuggerStepThrough]get { return (Chartsheet)Sheet; } }
        /// <summary>
        /// Only the first entry is checked: [-1, 3] yields the inner chart, while [3, -1] yields
        /// null.
        /// </summary>
        public override IChartBase SelectedChart { get { return SelectedDrawingIndexes.Count > 0 && SelectedDrawingIndexes[0] == SelectedInnerChartIndex ? Chartsheet.InnerDrawingObject as IChartBase : null; } }
        protected internal ChartsheetScrollInfo ScrollInfo { get; set; }
                
        #region ISupportsBinaryReadWrite Members

        public void Read(BinaryReader reader) {
            int count = reader.ReadInt32();
            // Old indexes are cleared first so they never mix with the ones being read.
            SelectedDrawingIndexes.Clear();
            for (int i = 0; i < count; i++) {
                SelectedDrawingIndexes.Add(reader.ReadInt32());
            }
        }

        public void Write(BinaryWriter writer) {
            int count = SelectedDrawingIndexes.Count;
            writer.Write(count);
            for (int i = 0; i < count; i++) {
                writer.Write(SelectedDrawingIndexes[i]);
            }
        }
        #endregion
    }
}
