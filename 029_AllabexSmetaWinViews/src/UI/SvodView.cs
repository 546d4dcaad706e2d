/*
 * Builds selections from the model's first result table for a grid list view. Rows whose CHECKED
 * value is 1 are collected either into a data set or into report descriptors keyed by
 * Link_saved_form; when none are checked, the active grid data row is used instead. The edit and
 * delete toolbar buttons follow the active row's STATUS. The row-activate handler is attached in
 * BeforeDraw and detached while RefreshViewAsync runs the base refresh, then reattached before the
 * toolbar is re-evaluated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinGrid;
using Allabex.Core.Data;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.UI.Controls;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;

namespace Allabex.Smeta.WinViews.UI
{
	public class SvodView : DocumentListView, ISvodView
	{
		public DataSet GetCheckedRows()
		{
			// Copying and then clearing table 0 keeps its schema, so imported rows land in a table
			// with the same columns.
			DataSet ds = ((RelationalOutcome)this.Model.Outcome).Data.Copy();
			ds.Tables[0].Clear();
			var rows = (((RelationalOutcome)this.Model.Outcome).Data.Tables[0]).AsEnumerable().Where(r => (int)r["CHECKED"] == 1);
			if (rows.Any())
			{
				foreach (var row in rows)
				{
					ds.Tables[0].ImportRow(row);
				}
				return ds;
			}

			var activeRow = this.Grid.UltraGrid.ActiveRow;
			if (activeRow == null || !activeRow.IsDataRow)
			{
				return null;
			}

			DataRow dataRow = GridUtils.GetDataRow(activeRow);
			ds.Tables[0].ImportRow(dataRow);
			return ds;
		}


		public Dictionary<int, object[]> GetCheckedReports(bool current)
		{
			Dictionary<int, object[]> list = new Dictionary<int, object[]>();
			var tbl = ((RelationalOutcome)this.Model.Outcome).Data.Tables[0];
			// Keying and sorting on Link_saved_form lets DefaultView.Find return the row's
			// position in the sorted view, stored as the fourth descriptor element. Duplicate
			// Link_saved_form values make this assignment throw, and list.Add also throws on a
			// repeated key.
			tbl.PrimaryKey = new DataColumn[] { tbl.Columns["Link_saved_form"] };
			tbl.DefaultView.Sort = "Link_saved_form";
			var rows = tbl.AsEnumerable().Where(r => (int)r["CHECKED"] == 1);
			// With current set, check marks are ignored and only the active row is returned.
			if (current)
			{
				var activeRow = this.Grid.UltraGrid.ActiveRow;
				if (activeRow == null || !activeRow.IsDataRow)
				{
					return null;
				}

				var dataRowTmp = GridUtils.GetDataRow(activeRow);
				list.Add(Convert.ToInt32(dataRowTmp["Link_saved_form"]), new object[] { dataRowTmp["CODE"], dataRowTmp["NAME"], dataRowTmp["CHANGED"], dataRowTmp.Table.DefaultView.Find(dataRowTmp["Link_saved_form"]), dataRowTmp["DEP_LINK"], dataRowTmp["STATUS_CODE"], dataRowTmp["LINK_FORM"] });
				return list;
			}

			if (rows.Any())
			{
				foreach (var row in rows)
				{
					// Only this branch appends the key to the name, so NAME "Report" with key 15
					// gives "Report 15".
					list.Add(Convert.ToInt32(row["Link_saved_form"]), new object[] { row["CODE"], $"{row["NAME"]} {row["Link_saved_form"]}", row["CHANGED"], row.Table.DefaultView.Find(row["Link_saved_form"]), row["DEP_LINK"], row["STATUS_CODE"], row["LINK_FORM"] });
				}

				return list;
			}

			var activeRow1 = this.Grid.UltraGrid.ActiveRow;
			if (activeRow1 == null || !activeRow1.IsDataRow)
			{
				return null;
			}

			DataRow dataRow = GridUtils.GetDataRow(activeRow1);
			list.Add(Convert.ToInt32(dataRow["Link_saved_form"]), new object[] { dataRow["CODE"], dataRow["NAME"], dataRow["CHANGED"], dataRow.Table.DefaultView.Find(dataRow["Link_saved_form"]), dataRow["DEP_LINK"], dataRow["STATUS_CODE"], dataRow["LINK_FORM"]});
			return list;
		}
		public void ClearCheckedRow(List<int> list)
		{
			var rows = ((RelationalOutcome)this.Model.Outcome).Data.Tables[0];
			foreach (int k in list)
			{
				// Each entry is treated as a row index, and indexes past the end are skipped.
				if (rows.Rows.Count>k)
				{
					rows.Rows[k]["CHECKED"] = false;
				}
			}
			// Accepting changes keeps the cleared marks from showing as pending edits.
			rows.AcceptChanges();
		}
		public override async Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = new CancellationToken())
		{
			// Detaching during the base refresh keeps row activations caused by reloading from
			// updating the toolbar mid-load.
			this.Grid.UltraGrid.AfterRowActivate -= grid_AfterRowActivate;
			await base.RefreshViewAsync(viewState, cancellationToken);
			this.Grid.UltraGrid.AfterRowActivate += grid_AfterRowActivate;
			ToolbarEnabledChange();
		}
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			ToolbarEnabledChange();
		}
		protected override void BeforeDraw()
		{
			this.Grid.UltraGrid.AfterRowActivate += grid_AfterRowActivate;
			base.BeforeDraw();

		}

		private void grid_AfterRowActivate(object sender, EventArgs e)
		{
			ToolbarEnabledChange();
		}
		private void ToolbarEnabledChange()
		{
			var activeRow = this.Grid.UltraGrid.ActiveRow;
			// Without an active data row, the buttons keep their current state.
			if (activeRow == null || !activeRow.IsDataRow)
			{
				return;
			}

			DataRow dataRow = GridUtils.GetDataRow(activeRow);
			// STATUS is compared as text, so only "10" or "20" enables editing and deleting.
			if (dataRow["STATUS"].ToString() == "10" || dataRow["STATUS"].ToString() == "20")
				this.ToolbarView.EnableTools(true, "SVOD_LIST_BUTTON_EDIT", "SVOD_LIST_BUTTON_DELETE");
			else this.ToolbarView.EnableTools(false, "SVOD_LIST_BUTTON_EDIT", "SVOD_LIST_BUTTON_DELETE");
		}
	}
}
