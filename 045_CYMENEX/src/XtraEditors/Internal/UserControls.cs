/*
 * Two diagnostic panels that list rows in a grid provided by the diagnostic base. One shows skin
 * counters, filtered by a type chosen in a radio group; the other shows GUI resource handles. Each
 * update refills a binding list from the static source, dropping zero values unless ShowAll is
 * set. It then selects the grid cells that hold the largest values and flags certain counters in
 * red.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Skins;
using CYMENEX.Skins.Info;
using CYMENEX.Utils.Diagnostics;
using static CYMENEX.Utils.Diagnostics.GUIResources;
using static CYMENEX.Skins.Info.SkinCounters;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Internal {
	[ToolboxItem(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
public class ucSkinCountersDiagnostic : ucDiagnosticBase {
	/// <summary>
	/// This list is bound through GetDataSource and is cleared and refilled on every update rather
	/// than replaced, so the binding keeps the same list.
	/// </summary>
	BindingList<Counter> counters = new BindingList<Counter>();
	RadioGroup typeRadio;
	public ucSkinCountersDiagnostic() {
		typeRadio = new RadioGroup();
		typeRadio.BackColor = Color.Transparent;
		typeRadio.Dock = DockStyle.Top;
		typeRadio.Size = new Size(ClientSize.Width, ScaleUtils.ScaleValue(24));
		typeRadio.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
		// The items come from every CounterType value, with Skin preselected; changing the
		// selection reruns the update.
		typeRadio.Properties.Items.AddEnum<CounterType>();
		typeRadio.Properties.ItemsLayout = RadioGroupItemsLayout.Flow;
		typeRadio.EditValue = CounterType.Skin;
		typeRadio.EditValueChanged += new EventHandler(typeRadio_EditValueChanged);
		typeRadio.Parent = this;
	}
	void typeRadio_EditValueChanged(object sender, EventArgs e) {
		DoUpdateData();
	}
	protected CounterType CounterType { get { return (CounterType)typeRadio.EditValue; } }
	protected override object GetDataSource() {
		return counters;
	}
	protected override void OnUpdate() {
		SelectMaxCounters(ReportCounters(CounterType));
	}
	protected override void OnReset() {
		counters.Clear();
		// Reset clears both the displayed rows and the global skin counters.
		SkinCounters.Reset();
	}
	IEnumerable<Counter> ReportCounters(CounterType type) {
		counters.Clear();
		IEnumerable<Counter> displayCounters = SkinCounters.GetCounters();
		if(type != CounterType.All)
			displayCounters = displayCounters.Where(c => c.Type == type);
		if(!ShowAll)
			displayCounters = displayCounters.Where(c => c.Value > 0);
		foreach(Counter counter in displayCounters)
			counters.Add(counter);
		// The returned sequence is lazy, so when SelectMaxCounters enumerates it, SkinCounters is
		// read again and the same filters are reapplied.
		return displayCounters;
	}
	void SelectMaxCounters(IEnumerable<Counter> displayCounters) {
		// These arrays hold the top three values and memory sizes, with duplicates kept. Values
		// 9,5,5,2 give {9,5,5}, so every row holding 9 or 5 is selected, and ties can select more
		// than three cells.
		int[] values = displayCounters.OrderByDescending(x => x.Value).Select(x => x.Value).Take(3).ToArray();
		long[] sizes = displayCounters.OrderByDescending(x => x.MemSize).Select(x => x.MemSize).Take(3).ToArray();
		dataGridView.ClearSelection();
		foreach(DataGridViewRow row in dataGridView.Rows) {
			// Cell values are boxed, so Array.IndexOf matches them by value; excluding zero means
			// an all-zero list highlights nothing.
			if(Array.IndexOf(values, row.Cells[1].Value) != -1 && (int)row.Cells[1].Value > 0)
				row.Cells[1].Selected = true;
			if(Array.IndexOf(sizes, row.Cells[2].Value) != -1 && (long)row.Cells[2].Value > 0)
				row.Cells[2].Selected = true;
			// Selection colors are reset on each pass so a red highlight from an earlier update
			// does not stay on a row that no longer qualifies.
			row.Cells[1].Style.SelectionBackColor = Color.Empty;
			row.Cells[1].Style.SelectionForeColor = Color.Empty;
			string counterName = (string)row.Cells[0].Value;
			// LoadBlob and SetPixel counters above 1 are always selected and drawn red on blue,
			// whatever their rank.
			if(counterName.StartsWith("LoadBlob") || counterName.StartsWith("SetPixel")) {
				if((int)row.Cells[1].Value > 1) {
					row.Cells[1].Selected = true;
					row.Cells[1].Style.SelectionBackColor = Color.Red;
					row.Cells[1].Style.SelectionForeColor = Color.Blue;
				}
			}
		}
	}
}
[ToolboxItem(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
public class ucGUIResourcesDiagnostic : ucDiagnosticBase {
	BindingList<Handle> handles = new BindingList<Handle>();
	protected override object GetDataSource() {
		return handles;
	}
	protected override void OnUpdate() {
		SelectMaxCounters(ReportHandles());
	}
	protected override void OnReset() {
		handles.Clear();
	}
	IEnumerable<Handle> ReportHandles() {
		handles.Clear();
		IEnumerable<Handle> displayCounters = GUIResources.GetHandles();
		if(!ShowAll)
			displayCounters = displayCounters.Where(c => c.Value > 0);
		foreach(Handle counter in displayCounters)
			handles.Add(counter);
		return displayCounters;
	}
	void SelectMaxCounters(IEnumerable<Handle> displayCounters) {
		int[] values = displayCounters.OrderByDescending(x => x.Value).Select(x => x.Value).Take(3).ToArray();
		dataGridView.ClearSelection();
		foreach(DataGridViewRow row in dataGridView.Rows) {
			// Unlike the skin panel, this panel still selects a zero value when it ranks among the
			// top three.
			if(Array.IndexOf(values, row.Cells[1].Value) != -1)
				row.Cells[1].Selected = true;
			// An "ImageList Image" count above 1 is flagged red on blue, like the LoadBlob and
			// SetPixel counters.
			if(Equals(row.Cells[0].Value, "ImageList Image") && (int)row.Cells[1].Value > 1) {
				row.Cells[1].Selected = true;
				row.Cells[1].Style.SelectionBackColor = Color.Red;
				row.Cells[1].Style.SelectionForeColor = Color.Blue;
			}
		}
	}
}
}
