/*
 * Holds fixed facts about one pivot table filter: its table index and axis, plus the field
 * indexes, label and measure filters, and activation point set after construction.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
    public class PivotTableStaticInfo {
        readonly PivotTableAxis axis;
        readonly int tableIndex;

        public PivotTableStaticInfo(int tableIndex, PivotTableAxis axis) {
            this.axis = axis;
            this.tableIndex = tableIndex;
            // Starts at -1 until a caller assigns a field reference.
            FieldReferenceIndex = -1;
        }
        public int TableIndex { get { return tableIndex; } }
        public List<int> FieldIndexList { get; set; }
        public int FieldIndex { get; set; }
        public int FieldReferenceIndex { get; set; }
        /// <summary>
        /// A Page axis marks a page filter and a Row axis marks a row-field filter; any other axis
        /// is neither.
        /// </summary>
        public bool IsPageFilter { get { return axis == PivotTableAxis.Page; } }
        public bool IsRowFieldsFilter { get { return axis == PivotTableAxis.Row; } }
        public PivotTableAxis Axis { get { return axis; } }
        public PivotFilter LabelFilter { get; set; }
        public PivotFilter MeasureFilter { get; set; }
        public Point PointActivateFilter { get; set; }
    }
}
