/*
 * Shows per-type window handle counts from a HandleSpy in the diagnostic grid and highlights the
 * notable cells. Updates stay off until the first paint. That paint excludes the hosting dialog
 * form, or this control, from the spy and runs the first refresh. Each later update rebuilds the
 * bound list from the spy's type handles and then selects cells for the top counts, positive
 * deltas, SetView creations and multiple-call destroys.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Diagnostics;

namespace CYMENEX.XtraEditors.Internal {
    [ToolboxItem(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ucHandleSpyDiagnostic : ucDiagnosticBase {
        readonly HandleSpy spy;
        int firstPaint;
        /// <summary>
        /// Grid data source; it is cleared and refilled in place on each update, so the same list
        /// instance stays bound.
        /// </summary>
        BindingList<HandleSpy.TypeHandle> handles = new BindingList<HandleSpy.TypeHandle>();
        public ucHandleSpyDiagnostic(HandleSpy spy) {
            this.spy = spy;
            // Kept false until the first OnPaint sets it, so no data update runs before the
            // control is painted.
            this.canUpdate = false;
        }
        protected override Size GetInitialSize() {
            return new Size(800, 584);
        }
        protected override void SetUpColumns() {
            dataGridView.Columns[0].Width = ScaleUtils.ScaleValue(520);
            dataGridView.Columns[1].Width = ScaleUtils.ScaleValue(40);
            dataGridView.Columns[2].Width = ScaleUtils.ScaleValue(40);
            dataGridView.Columns[3].Width = ScaleUtils.ScaleValue(75);
            dataGridView.Columns[4].Width = ScaleUtils.ScaleValue(125);
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // The post-increment makes this branch run only once, on the paint where firstPaint is
            // still 0.
            if(firstPaint++ == 0) {
                canUpdate = true;
                // Falls back to this control when the parent form is not an XtraDialogForm, so
                // something is always passed to spy.Exclude.
                spy.Exclude((ParentForm as XtraDialogForm) ?? (Control) this);
                DoUpdateData(false);
            }
        }
        protected override object GetDataSource() {
            return handles;
        }
        protected override void OnUpdate() {
            SelectMaxCounters(ReportHandles());
        }
        protected override void OnReset() {
            handles.Clear();
        }
        System.Collections.Generic.IEnumerable<HandleSpy.TypeHandle> ReportHandles() {
            handles.Clear();
            var enumerator = spy.GetTypeHandles();
            // Without ShowAll, a type is kept only if it has more than one handle, a positive
            // delta, or a non-Normal creation or destroying type. For example, Value 1, Delta 0
            // with both types Normal is hidden.
            if(!ShowAll) enumerator = enumerator.Where(x => x.Value > 1 || x.Delta > 0 || x.DestroyingType != HandleSpy.HandleDestroyingType.Normal || x.CreationType != HandleSpy.HandleCreationType.Normal);
            // Largest counts come first, and equal counts are ordered by name.
            enumerator = enumerator.OrderByDescending(x => x.Value).ThenBy(x => x.Name);
            foreach(var item in enumerator)
                handles.Add(item);
            // Returns the ordered query rather than the list, so the caller enumerates the spy's
            // handles again.
            return enumerator;
        }
        void SelectMaxCounters(System.Collections.Generic.IEnumerable<HandleSpy.TypeHandle> displayCounters) {
            // Takes up to three counts above 2, largest first, with duplicates kept. Counts 10,
            // 10, 5, 3 give [10, 10, 5], so rows holding 10 or 5 get their count cell selected.
            var values = displayCounters.OrderByDescending(x => x.Value)
                .Where(x => x.Value > 2)
                .Select(x => x.Value)
                .Take(3)
                .ToArray();
            dataGridView.ClearSelection();
            foreach(DataGridViewRow row in dataGridView.Rows) {
                // Assumes the column order count, delta, creation type, destroying type in columns
                // 1 to 4. IndexOf compares the boxed cell value with each int through Equals.
                if(System.Array.IndexOf(values, row.Cells[1].Value) != -1)
                    row.Cells[1].Selected = true;
                // The cast requires the delta cell to hold an int.
                if((int) row.Cells[2].Value > 0) {
                    row.Cells[2].Selected = true;
                    // The colours are set on the selection style because these cells are marked by
                    // selecting them.
                    row.Cells[2].Style.SelectionBackColor = Color.LightGreen;
                    row.Cells[2].Style.SelectionForeColor = Color.Blue;
                }
                if(object.Equals(row.Cells[3].Value, HandleSpy.HandleCreationType.SetView)) {
                    row.Cells[3].Selected = true;
                    row.Cells[3].Style.SelectionBackColor = Color.Pink;
                    row.Cells[3].Style.SelectionForeColor = Color.Blue;
                }
                if(object.Equals(row.Cells[4].Value, HandleSpy.HandleDestroyingType.MultipleCall)) {
                    row.Cells[4].Selected = true;
                    row.Cells[4].Style.SelectionBackColor = Color.Red;
                    row.Cells[4].Style.SelectionForeColor = Color.Blue;
                }
            }
        }
    }
}
