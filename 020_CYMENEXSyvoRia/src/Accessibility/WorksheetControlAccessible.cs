/*
 * Exposes a worksheet's layout to UI Automation as a single table and grid element.
 * GetChildrenInfo declares how many children of each kind exist, and OnChildrenCountChanged builds
 * them in a matching order. Row and column counts, cell lookup and header arrays are all read from
 * the header boxes of the design document layout. Dispose clears the control reference, after
 * which state reports Unavailable, bounds are empty and the provider methods return null or empty
 * results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;

namespace CYMENEX.SyvoRia.Accessibility {
    public class WorksheetControlAccessible : BaseAccessible, ITableProvider, IGridProvider {
        protected SpreadsheetControl spreadsheetControl;
        public WorksheetControlAccessible(SpreadsheetControl owner) {
            this.spreadsheetControl = owner;
        }
        protected override System.Windows.Forms.AccessibleRole GetRole() {
            return System.Windows.Forms.AccessibleRole.Table;
        }
        public override Control GetOwnerControl() {
            return spreadsheetControl;
        }
        public override void Dispose() {
            spreadsheetControl = null;
            base.Dispose();
        }
        /// <summary>
        /// Reads through spreadsheetControl without a null check, so callers that may run after
        /// Dispose test the control first and rely on &amp;&amp; short-circuiting.
        /// </summary>
        bool HasHeaders {
            get { return this.spreadsheetControl.InnerControl.DesignDocumentLayout.Headers != null; }
        }
        /// <summary>
        /// When the layout has no groups, the null-conditional access yields null and the count
        /// falls back to 0.
        /// </summary>
        int GroupsButtonsCount {
            get { return this.spreadsheetControl.InnerControl.DesignDocumentLayout.Groups?.Buttons.Count ?? 0; }
        }
        protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
            ChildrenInfo info = base.GetChildrenInfo();
            // With headers there are four fixed children: the select-all button, two header panes
            // and the cell area. Without headers only the cell area remains, so the count is 1.
            if(HasHeaders)
                info["Children"] = 4;
            else
                info["Children"] = 1;
            // The AutoFilters and GroupButtons entries are added only when their counts are
            // positive.
            if(spreadsheetControl.ActiveView.AutoFilterLayout.HotZones.Count > 0) {
                info["AutoFilters"] = spreadsheetControl.ActiveView.AutoFilterLayout.HotZones.Count;
            }
            if(GroupsButtonsCount > 0)
                info["GroupButtons"] = GroupsButtonsCount;
            return info;
        }
        /// <summary>
        /// Adds auto-filter buttons first, then group buttons, then the header children, with the
        /// cell area always last. Each auto-filter or group child receives its position index i.
        /// The base call runs even when the control reference is null.
        /// </summary>
        protected override void OnChildrenCountChanged() {
            if(spreadsheetControl != null) {
                for(int i = 0; i < spreadsheetControl.ActiveView.AutoFilterLayout.HotZones.Count; i++)
                    Children.Add(new AutoFilterAccessible(spreadsheetControl, i));
                for(int i = 0; i < GroupsButtonsCount; i++)
                    Children.Add(new GroupButtonAccessible(spreadsheetControl, i));
                if(HasHeaders) {
                    this.Children.Add(new SelectAllButtonAccessible(spreadsheetControl));
                    this.Children.Add(new HeadersPaneAccessible(spreadsheetControl, HeadersType.Horizontal));
                    this.Children.Add(new HeadersPaneAccessible(spreadsheetControl, HeadersType.Vertical));
                }
                this.Children.Add(new CellAreaAccessible(spreadsheetControl));
            }
            base.OnChildrenCountChanged();
        }
        protected override System.Windows.Forms.AccessibleStates GetState() {
            // After disposal the element reports Unavailable instead of the base state.
            if(IsDisposed)
                return System.Windows.Forms.AccessibleStates.Unavailable;
            return base.GetState();
        }
        public override Rectangle ClientBounds {
            get {
                if(IsDisposed)
                    return Rectangle.Empty;
                return base.ClientBounds;
            }
        }
        protected override string GetName() {
            return "Worksheet";
        }

        #region ITabelProvider
        /// <summary>
        /// No row-first or column-first order is declared for reading cells.
        /// </summary>
        RowOrColumnMajor ITableProvider.RowOrColumnMajor {
            get {
                return RowOrColumnMajor.Indeterminate;
            }
        }

        /// <summary>
        /// Returns the layout's own row box list when headers exist, and otherwise a new empty
        /// list. With the empty list, RowCount is 0 and GetItem returns null.
        /// </summary>
        List<HeaderTextBox> RowBoxes {
            get {
                if(spreadsheetControl != null && spreadsheetControl.InnerControl!=null && HasHeaders)
                    return spreadsheetControl.InnerControl.DesignDocumentLayout.Headers.RowBoxes;
                return new List<HeaderTextBox>();
            }
        }
        List<HeaderTextBox> ColumnBoxes {
            get {
                if(spreadsheetControl != null && spreadsheetControl.InnerControl != null && HasHeaders)
                    return spreadsheetControl?.InnerControl.DesignDocumentLayout.Headers.ColumnBoxes;
                return new List<HeaderTextBox>();
            }
        }
        /// <summary>
        /// The same object answers both Table and Grid pattern requests.
        /// </summary>
        protected override object GetPatternProvider(AutomationPattern pattern) {
            if(pattern == AutomationPattern.Table || pattern == AutomationPattern.Grid)
                return this;
            return base.GetPatternProvider(pattern);
        }

        #endregion

        #region IGridProvider
        int IGridProvider.RowCount {
            get {
                return RowBoxes.Count;
            }
        }
        int IGridProvider.ColumnCount {
            get {
                return ColumnBoxes.Count;
            }
        }
        /// <summary>
        /// The row and column arguments are positions in the header box lists, not sheet indices.
        /// For example, if the first visible row box has ModelIndex 10, row 0 looks up sheet row
        /// 10.
        /// </summary>
        IRawElementProviderSimple IGridProvider.GetItem(int row, int column) {
            if(spreadsheetControl == null || row >= RowBoxes.Count || column >= ColumnBoxes.Count)
                return null;
            HeaderTextBox rowBox = RowBoxes[row];
            HeaderTextBox columnBox = ColumnBoxes[column];
            // The header boxes' model indices are matched against each cell's index span, so a merged cell answers
            // for every position it covers. For example, a cell spanning rows 2 to 4 is returned
            // for row 3.
            CellAccessible accessible = FindAccessible(acc => {
                CellAccessible cellAccessible = acc as CellAccessible;
                if(cellAccessible != null && cellAccessible.leftColumnIndex <= columnBox.ModelIndex && cellAccessible.rightColIndex >= columnBox.ModelIndex &&
                cellAccessible.topRowIndex <= rowBox.ModelIndex && cellAccessible.bottomRowIndex >= rowBox.ModelIndex)
                    return true;
                return false;
            }) as CellAccessible;
            // Null is returned when no CellAccessible covers the requested position.
            if(accessible != null)
                return accessible.AutomationElementProvider;
            return null;

        }
        #endregion
        #region ITableProvider
        /// <summary>
        /// Each call builds new HeaderAccessible objects from the current row boxes. The result is
        /// empty when there are no headers and null after disposal.
        /// </summary>
        IRawElementProviderSimple[] ITableProvider.GetRowHeaders() {
            if(spreadsheetControl == null)
                return null;
            IRawElementProviderSimple[] result = RowBoxes.Select(n =>
                new HeaderAccessible(spreadsheetControl, n.Text, n.ModelIndex, HeadersType.Vertical).AutomationElementProvider).ToArray();
            return result;
        }

        /// <summary>
        /// Mirrors GetRowHeaders for the column boxes, using the horizontal header type.
        /// </summary>
        IRawElementProviderSimple[] ITableProvider.GetColumnHeaders() {
            if(spreadsheetControl == null)
                return null;
            IRawElementProviderSimple[] result = ColumnBoxes.Select(n =>
                new HeaderAccessible(spreadsheetControl, n.Text, n.ModelIndex, HeadersType.Horizontal).AutomationElementProvider).ToArray();
            return result;
        }
        #endregion

    }
}
