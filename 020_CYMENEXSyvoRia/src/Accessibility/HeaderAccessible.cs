/*
 * Exposes one row or column header of a spreadsheet control to accessibility clients as a pane.
 * The constructor finds the header box whose ModelIndex equals the given index and copies its
 * bounds once, so later layout changes do not move the reported rectangle. The default action
 * selects the matching row or column on the active worksheet. After Dispose, the bounds become
 * empty and the state reports Unavailable.
 */
using CYMENEX.Accessibility;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Layout;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.SyvoRia.Accessibility
{
    public class HeaderAccessible : BaseAccessible
    {
        protected SpreadsheetControl spreadsheetControl;

        private List<HeaderTextBox> RowBoxes => spreadsheetControl?.InnerControl.DesignDocumentLayout.Headers.RowBoxes;
        private List<HeaderTextBox> ColumnBoxes => spreadsheetControl.InnerControl.DesignDocumentLayout.Headers.ColumnBoxes;

        readonly string name;
        readonly int index;
        Rectangle rectangle;
        readonly HeadersType headersType;

        /// <summary>
        /// With a null control, nothing is assigned and every field keeps its default value.
        /// </summary>
        public HeaderAccessible(SpreadsheetControl spreadsheetControl, string name, int index, HeadersType headersType)
        {
            if (spreadsheetControl is not null)
            {
                this.spreadsheetControl = spreadsheetControl;
                this.name = name;
                this.index = index;
                this.headersType = headersType;
                HeaderTextBox headerTextBox = null;

                if (headersType == HeadersType.Row)
                    headerTextBox = spreadsheetControl.InnerControl.DesignDocumentLayout.Headers.RowBoxes.FirstOrDefault(n => n.ModelIndex == index);
                else
                    headerTextBox = spreadsheetControl.InnerControl.DesignDocumentLayout.Headers.ColumnBoxes.FirstOrDefault(n => n.ModelIndex == index);

                // If no box has a matching ModelIndex, rectangle stays Rectangle.Empty.
                if (headerTextBox is not null)
                {
                    rectangle = headerTextBox.Bounds;
                }
            }
        }

        public override Control GetOwnerControl() => spreadsheetControl;

        protected override AccessibleRole GetRole() => AccessibleRole.Pane;

        public override void Dispose()
        {
            spreadsheetControl = null;
            base.Dispose();
        }

        public override Rectangle ClientBounds => IsDisposed ? Rectangle.Empty : rectangle;

        protected override AccessibleStates GetState()
        {
            if (IsDisposed)
                return AccessibleStates.Unavailable;

            return base.GetState();
        }

        protected override void DoDefaultAction()
        {
            base.DoDefaultAction();

            // Dispose clears the control, so this guard makes the action do nothing after
            // disposal, though the base action still runs first.
            if (spreadsheetControl is null) return;
            // Any value other than Row is treated as a column, and index goes straight to the
            // indexer, so index 3 selects Rows[3] or Columns[3].
            if (headersType == HeadersType.Row)
                spreadsheetControl.ActiveWorksheet.Rows[index].Select();
            else spreadsheetControl.ActiveWorksheet.Columns[index].Select();
        }

        protected override string GetDefaultAction() => "Click";

        protected override string GetName() => name;
    }
}
