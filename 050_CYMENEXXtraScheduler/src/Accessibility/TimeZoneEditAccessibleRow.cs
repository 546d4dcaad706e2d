/*
 * Holds two small accessibility types. One is a row wrapper that passes almost every member
 * through to another grid row. The other is the accessible element for the date navigation bar
 * panel. The wrapper can only be made through its static factory, and it differs from the wrapped
 * row in just two places: the row handle and the name.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CYMENEX.Accessibility;

namespace CYMENEX.XtraScheduler.Accessibility {
    #region TimeZoneEditAccessibleRow

    public class TimeZoneEditAccessibleRow : IAccessibleGridRow {
        /// <summary>
        /// Every member except RowHandle reads this row, so a null row given to the factory fails
        /// on first use.
        /// </summary>
        readonly IAccessibleGridRow row;

        public static TimeZoneEditAccessibleRow CreateAccessibleRow(IAccessibleGridRow row) {
            return new TimeZoneEditAccessibleRow(row);
        }

        public Rectangle Bounds { get { return row.Bounds; } }
        public int CellCount { get { return row.CellCount; } }
        public int Index { get { return row.Index; } }
        /// <summary>
        /// Always -1, whatever handle the wrapped row has.
        /// </summary>
        public int RowHandle { get { return -1; } }
        public bool HasFooter { get { return row.HasFooter; } }
        public int FooterCount { get { return row.FooterCount; } }
        int IAccessibleGridRow.SummaryCount { get { return row.SummaryCount; } }
        bool IAccessibleGridRow.HasSummary { get { return row.HasSummary; } }
        FooterCellAccessibleObject IAccessibleGridRow.GetSummary(int index) {
            return row.GetSummary(index);
        }
        public AccessibleRole Role { get { return row.Role; } }
        public IAccessibleGridRowCell GetCell(int index) {
            return row.GetCell(index);
        }
        public string GetValue() {
            return row.GetValue();
        }
        public GridFooterPanelAccessibleObject GetFooter(int index) {
            return row.GetFooter(index);
        }

        #region ctor
        TimeZoneEditAccessibleRow(IAccessibleGridRow row) {
            this.row = row;
        }
        #endregion

        #region IAccessibleGridRow Members
        string IAccessibleGridRow.GetName() {
            // The name is the wrapped row's value, not the wrapped row's own name.
            return row.GetValue();
        }
        AccessibleStates IAccessibleGridRow.GetState() {
            return row.GetState();
        }
        string IAccessibleGridRow.GetDefaultAction() {
            return row.GetDefaultAction();
        }
        void IAccessibleGridRow.DoDefaultAction() {
            row.DoDefaultAction();
        }
        #endregion
    }
    #endregion

    #region SchedulerDateNavigationPaneAccessible
    public class SchedulerDateNavigationPaneAccessible : BaseControlAccessible {
        public SchedulerDateNavigationPaneAccessible(Design.SchedulerDateNavigationBarPanel panel)
            : base(panel) { }
        protected override string GetName() {
            // The name comes from the localized string table and does not depend on the panel.
            return AccSchedulerLocalizer.GetString(AccSchedulerStringId.AccessibilityDateNavigatorName);
        }
    }
    #endregion
}
