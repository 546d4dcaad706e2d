/*
 * Manages loading and activation for the operation view: the department-inclusion grid,
 * per-operation inclusion tables, analytics reloads, refresh and initial row activation.
 * BindGridDocInclude either binds inclusion tables cached in m_dataDocInc and m_dataDepInc under
 * the operation link's name, or fires LoadDocInclude, whose result comes back through
 * DocIncludeLoaded under the same m_tableName. Select(int, …) begins an update on the right grid
 * and fires LoadAnalytics, and AnalyticLoaded ends that update. RefreshViewAsync rebinds both
 * grids with AfterRowActivate detached and restores the active row and scroll positions. OnShown
 * activates a posting named by the incoming view state and binds any pending operation's inclusion
 * data.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Allabex.Core.Collections;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.DomainObjects.Settings;
using Allabex.Core.Utils;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainModels.Abstract;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.ViewStates;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Allabex.Smeta.WinViews.UI
{
	public partial class SmetaOperationViewUI : Allabex.Core.WinViews.UI.BaseDocumentEditView, Allabex.Smeta.Views.UI.ISmetaOperationView, 
	Allabex.Core.Views.IBaseDocumentEditView, Allabex.Core.Views.IDocumentView, Allabex.Core.Views.UI.Abstract.IView, 
	Allabex.Core.Views.UI.IToolbarHostView, Allabex.Core.Views.ICanShowProtocol, Allabex.Core.DomainModels.Documents.IDataRowIndexProvider, 
	Allabex.Smeta.Views.UI.Abstract.ISelectedView
	{
		/// <summary>
		/// Runs only for an editable type operation; otherwise m_depGridConfigured stays false, so
		/// DocIncludeLoaded tries again on its next call.
		/// </summary>
		private void ConfigureGridDepInclude()
		{
			if (this.IsTypeOperation && !this.IsReadOnly)
			{
				UltraGrid grid = this.ksGridDep.UltraGrid;
				// The profile key joins the object code and a suffix, so an object code "X" gives
				// "X_DEP_NASTR".
				GridUtils.LoadProfile(grid, $"{this.Identifier.ObjectCode}_{"DEP_NASTR"}");
				GridUtils.SetColumnProperties(grid, false, true);
				GridUtils.SetAppearance(grid, GridSettingsMask.None);
				GridUtils2.ApplyVisualSchema(grid.DisplayLayout, new Dictionary<string, string>
				{
					{
						"INCLUDE",
						"М"
					},
					{
						"CODE",
						"КОД"
					},
					{
						"S_NAME",
						"Кр. наименование"
					},
					{
						"NAME",
						"Наименование"
					}
				}, 0);
				// INCLUDE becomes a narrow checkbox with locked width, no row filter and no entry
				// in the column chooser.
				UltraGridColumn ultraGridColumn = grid.DisplayLayout.Bands[0].Columns["INCLUDE"];
				ultraGridColumn.Style = ColumnStyle.CheckBox;
				this.SetColumnEditable(this.ksGridDep, "INCLUDE");
				ultraGridColumn.Width = 30;
				ultraGridColumn.AllowRowFiltering = DefaultableBoolean.False;
				ultraGridColumn.LockedWidth = true;
				ultraGridColumn.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
				ultraGridColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
				// Set before the handler is attached, so DocIncludeLoaded does not configure this
				// grid or subscribe CellChange a second time.
				this.m_depGridConfigured = true;
				grid.CellChange += gridDep_CellChange;
				this.SetDisabled(this.m_disabledOperation, this.m_accessEditRow);
			}
		}

		/// <summary>
		/// The operation link becomes the cache key in invariant form, e.g. 42 gives "42";
		/// m_tableName must keep this value until DocIncludeLoaded runs.
		/// </summary>
		private void BindGridDocInclude(int linkOperation)
		{
			this.m_tableName = linkOperation.ToString(CultureInfo.InvariantCulture);
			// Only the document set is checked, since DocIncludeLoaded adds the document and
			// department tables together under the same name.
			if (!this.m_dataDocInc.Tables.Contains(this.m_tableName))
			{
				// LinkDep comes from the organization combo only for type operations whose combo
				// holds an int, otherwise 0.
				ViewEventUtils.Fire(this.LoadDocInclude, this, new LoadAnalyticsEventArgs(0, 0, false, 0, false)
				{
					LinkOper = linkOperation,
					LinkDep = ((this.IsTypeOperation && this.comboEditorOrganization.Value is int) ? ((int)this.comboEditorOrganization.Value) : 0)
				});
			}
			else
			{
				this.ksGridNastrDoc.UltraGrid.DataSource = this.m_dataDocInc.Tables[this.m_tableName];
				this.ksGridDep.UltraGrid.DataSource = this.m_dataDepInc.Tables[this.m_tableName];
			}
		}

		/// <summary>
		/// Expects table[0] to be document inclusions and table[1] department inclusions; both are
		/// renamed to the pending m_tableName, cached and bound, and each grid is configured at
		/// most once.
		/// </summary>
		public void DocIncludeLoaded(DataTable[] table)
		{
			table[0].TableName = this.m_tableName;
			this.m_dataDocInc.Tables.Add(table[0]);
			this.m_dataDocInc.Tables[this.m_tableName].ColumnChanged += OnColumnChanged;
			this.ksGridNastrDoc.UltraGrid.DataSource = this.m_dataDocInc.Tables[this.m_tableName];
			if (!this.m_docIncConfigured)
			{
				this.ConfigureGridDocInclude();
			}
			table[1].TableName = this.m_tableName;
			this.m_dataDepInc.Tables.Add(table[1]);
			this.m_dataDepInc.Tables[this.m_tableName].ColumnChanged += OnColumnChangedDep;
			this.ksGridDep.UltraGrid.DataSource = this.m_dataDepInc.Tables[this.m_tableName];
			if (!this.m_depGridConfigured)
			{
				this.ConfigureGridDepInclude();
			}
			// For a type operation with a top-level data row active and an int organization value,
			// the row's LINK_DEP_NASTR is reset from LINK_DEP_NASTR2.
			UltraGridRow activeRow = this.KSGridLeft.UltraGrid.ActiveRow;
			if (this.IsTypeOperation && activeRow != null && activeRow.IsDataRow && activeRow.Band.Index == 0 && GridUtils.GetDataRow(activeRow) != null && this.comboEditorOrganization.Value is int)
			{
				DataRow dataRow = GridUtils.GetDataRow(activeRow);
				dataRow["LINK_DEP_NASTR"] = dataRow["LINK_DEP_NASTR2"];
			}
		}

		/// <summary>
		/// After analytics load for posting LINK_G2 = linkProvod, the other side's account code is
		/// given the loaded side's one-character prefix. Example: loaded "2.101.11", other
		/// "1.205.21" gives "2.205.21"; other "205.21" also gives "2.205.21".
		/// </summary>
		public void AnalyticLoaded(bool isKt, int linkProvod)
		{
			this.ShowAccountSettings(false, false);
			string key = isKt ? "K_ACCT_CODE" : "D_ACCT_CODE";
			string key2 = isKt ? "D_ACCT_CODE" : "K_ACCT_CODE";
			DataRow[] array = base.Data.Tables["PROVOD"].Select("LINK_G2=" + linkProvod);
			// Proceeds only when exactly one posting matches; otherwise only the grid update is
			// ended.
			if (array.Length == 1)
			{
				DataRow dataRow = array[0];
				object obj = dataRow[key];
				object obj2 = dataRow[key2];
				if (!obj.IsNullOrDBNullOrEmpty() && !obj2.IsNullOrDBNullOrEmpty())
				{
					string second = obj.ToString().Split('.')[0];
					string[] collection = obj2.ToString().Split('.');
					string item = collection[0];
					// Changes are made only when the loaded prefix is one character and differs
					// from the other side's first segment.
					if (second.Length == 1 && second != item)
					{
						if (item.Length == 1)
						{
							obj2 = StringHelper.ToString(collection.Skip(1), '.');
						}
						dataRow[key2] = $"{second}.{obj2}";
						// Accepting the change keeps this rewrite out of the row's pending
						// modifications.
						dataRow.AcceptChanges();
						// The box for the other side is refreshed: a credit load updates the debit
						// box and vice versa.
						KSTextBox2 kSTextBox = isKt ? this.textBoxDT : this.textBoxKT;
						kSTextBox.SetTextChanged();
						kSTextBox.SetControlStatus(new ControlStateInfo
						{
							Status = ControlStatus.Normal,
							State = ControlState.Editable
						}, this.UltraToolTipManager);
						kSTextBox.DictionarySelect(kSTextBox.Text, false, ControlState.Editable);
					}
				}
			}
			// Ends the update begun in Select(int, …), so the right grid repaints once the
			// analytics are in.
			this.KSGridRight.UltraGrid.EndUpdate();
		}

		/// <summary>
		/// Returns false only when the analytic row is shown in the right grid and its DIC_CODE
		/// cell is NoEdit; a row not shown counts as changeable.
		/// </summary>
		public bool AllowChangeAnalyticRow(DataRow analyticRow)
		{
			UltraGridRow ultraGridRow = (from r in this.KSGridRight.UltraGrid.Rows.GetAllNonGroupByRows()
			where analyticRow.Equals(GridUtils.GetDataRow(r))
			select r).FirstOrDefault();
			if (ultraGridRow != null && ultraGridRow.Cells["DIC_CODE"].Activation.Equals(Activation.NoEdit))
			{
				return false;
			}
			return true;
		}

		public void TypeOperationSelected()
		{
			ViewEventUtils.Fire<ISmetaOperationView, EventArgs>(this.TypeOperationSelectedEH, this, null);
		}

		public void SearchAccountByEkr(string source, string synth, int ekrLink, DataRow provodRow, bool isKt)
		{
			ViewEventUtils.Fire(this.SearchAccount, this, new SearchAccountEventArgs(source, synth, ekrLink, provodRow, isKt, this.DepLink));
		}

		public void SearchSguByDep(int account, int depLink, DataRow provodRow, DataRow analiticRow, bool isKt)
		{
			ViewEventUtils.Fire(this.SearchSgu, this, new SearchAccountEventArgs(account, depLink, provodRow, analiticRow, isKt));
		}

		/// <summary>
		/// Committing checkbox edits at once pushes them into the DataTable, so its ColumnChanged
		/// handlers fire without the user leaving the cell.
		/// </summary>
		private void gridSettingsDoc_CellChange(object sender, CellEventArgs args)
		{
			if (args.Cell.Column.Style == ColumnStyle.CheckBox)
			{
				this.ksGridNastrDoc.UltraGrid.UpdateData();
			}
		}

		private void gridDep_CellChange(object sender, CellEventArgs args)
		{
			if (args.Cell.Column.Style == ColumnStyle.CheckBox)
			{
				this.ksGridDep.UltraGrid.UpdateData();
			}
		}

		public override async Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = default(CancellationToken))
		{
			// Detached so that rebinding and restoring the active row do not run the activation
			// handler; it is attached again near the end.
			this.KSGridLeft.UltraGrid.AfterRowActivate -= grid_AfterRowActivate;
			this.KSGridRight.UltraGrid.DataSource = base.Data.Tables[2];
			UltraGrid grid = this.KSGridLeft.UltraGrid;
			// Records band, list index and parent list index of the active row. Example: a child
			// row at ListIndex 3 under parent 1 gives 1, 3 and 1, and is restored as
			// Rows[1].ChildBands[0].Rows[3] when those counts still allow it.
			int num = (grid.ActiveRow == null || !grid.ActiveRow.IsDataRow) ? 0 : grid.ActiveRow.Band.Index;
			int num2 = (grid.ActiveRow == null || !grid.ActiveRow.IsDataRow) ? (-1) : grid.ActiveRow.ListIndex;
			int num3 = (grid.ActiveRow == null || !grid.ActiveRow.IsDataRow || num == 0) ? (-1) : grid.ActiveRow.ParentRow.ListIndex;
			int position = grid.ActiveRowScrollRegion.ScrollPosition;
			int position2 = grid.ActiveColScrollRegion.Position;
			grid.DataSource = base.Data.Tables["OPERATIONS"];
			if (num == 0 && num2 >= 0 && grid.Rows.Count > num2)
			{
				grid.ActiveRow = grid.Rows[num2];
			}
			else if (num3 >= 0 && grid.Rows.Count > num3 && grid.Rows[num3].ChildBands[0].Rows.Count > num2)
			{
				grid.ActiveRow = grid.Rows[num3].ChildBands[0].Rows[num2];
			}
			grid.ActiveRowScrollRegion.ScrollPosition = position;
			grid.ActiveColScrollRegion.Position = position2;
			this.BindControls();
			this.SetOpenAnalyticButton(this.KSGridRight.UltraGrid);
			this.SubscribeToDataChanging(base.Data.Tables["PROVOD"]);
			this.SubscribeToDataChanging(base.Data.Tables["OPERATIONS"]);
			if (this.IsTypeOperation)
			{
				// Cached inclusion tables and the DOC_INCLUDE_SV and DEP_INCLUDE_SV rows are
				// cleared so inclusion data reloads after the refresh.
				this.m_dataDocInc.Clear();
				this.m_dataDocInc.Tables.Clear();
				base.Data.Tables["DOC_INCLUDE_SV"].Rows.Clear();
				this.m_dataDepInc.Clear();
				this.m_dataDepInc.Tables.Clear();
				base.Data.Tables["DEP_INCLUDE_SV"].Rows.Clear();
				// A pending operation and department pair is applied once. The combo's
				// SelectionChanged handler is detached while the item is set, both LINK_DEP_NASTR
				// fields take the department, and the pending values reset to 0 even if no row
				// matched.
				if (this.m_linkOperationToActivate != 0 && this.m_linkDepToActivate != 0)
				{
					UltraGridRow ultraGridRow = (from r in grid.Rows
					where r.GetCellValue("LINK").Equals(this.m_linkOperationToActivate)
					select r).FirstOrDefault();
					if (ultraGridRow != null)
					{
						grid.ActiveRow = ultraGridRow;
						this.comboEditorOrganization.SelectionChanged -= comboEditorOrganization_SelectionChanged;
						this.comboEditorOrganization.SelectedItem = this.comboEditorOrganization.Items.OfType<ValueListItem>().FirstOrDefault((ValueListItem i) => i.DataValue.Equals(this.m_linkDepToActivate));
						UltraGridRow activeRow = grid.ActiveRow;
						if (activeRow != null && activeRow.IsDataRow && activeRow.Band.Index == 0 && GridUtils.GetDataRow(activeRow) != null)
						{
							DataRow dataRow = GridUtils.GetDataRow(activeRow);
							dataRow["LINK_DEP_NASTR"] = (dataRow["LINK_DEP_NASTR2"] = this.m_linkDepToActivate);
						}
						this.comboEditorOrganization.SelectionChanged += comboEditorOrganization_SelectionChanged;
					}
					this.m_linkOperationToActivate = (this.m_linkDepToActivate = 0);
				}
				this.ReloadDocInclude();
			}
			this.KSGridLeft.UltraGrid.AfterRowActivate += grid_AfterRowActivate;
			this.ShowAccountSettings(grid.ActiveRow == null, false);
			await base.RefreshViewAsync(viewState, cancellationToken);
		}

		/// <summary>
		/// Begins an update on the right grid that AnalyticLoaded ends when the analytics arrive.
		/// </summary>
		public void Select(int link, bool isKt, int linkProvod, bool copyAnalytic)
		{
			this.KSGridRight.UltraGrid.BeginUpdate();
			ViewEventUtils.Fire(this.LoadAnalytics, this, new LoadAnalyticsEventArgs(link, 0, isKt, linkProvod, copyAnalytic)
			{
				LinkDep = this.Identifier.DepLink
			});
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			// Band 1, the postings under each operation, is resized to its text on every
			// activation.
			GridUtils2.AutoSizeColumnsByTextLength(this.KSGridLeft.UltraGrid.DisplayLayout.Bands[1], false, true);
		}

		/// <summary>
		/// Finds the top-level row whose LINK matches, then its child posting with that LINK_G2. It
		/// returns true only when that posting is activated; either link being 0 returns false.
		/// </summary>
		public bool ActivateProvod(int operationLink, int provodLink)
		{
			if (operationLink != 0 && provodLink != 0)
			{
				UltraGridRow ultraGridRow = (from r in this.KSGridLeft.UltraGrid.Rows.GetAllNonGroupByRows()
				where r.GetCellValue("LINK").Equals(operationLink)
				select r).FirstOrDefault();
				if (ultraGridRow != null)
				{
					UltraGridRow ultraGridRow2 = (from r in ultraGridRow.ChildBands[0].Rows.GetAllNonGroupByRows()
					where r.GetCellValue("LINK_G2").Equals(provodLink)
					select r).FirstOrDefault();
					if (ultraGridRow2 != null)
					{
						this.KSGridLeft.UltraGrid.ActiveRow = ultraGridRow2;
						return true;
					}
				}
			}
			return false;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The focus and activation below run after base.OnShown, so both grids already exist.
			this.m_shown = true;
			this.KSGridLeft.Focus();
			bool flag = false;
			SmetaDocListOperationViewState smetaDocListOperationViewState = this.m_viewState as SmetaDocListOperationViewState;
			if (smetaDocListOperationViewState != null)
			{
				flag = this.ActivateProvod(smetaDocListOperationViewState.OperationLink, smetaDocListOperationViewState.ProvodLink);
			}
			// Passes true when no posting was activated from the view state.
			this.ShowAccountSettings(!flag, false);
			if (this.m_linkOperation != 0)
			{
				// A pending operation link is bound once and then cleared.
				this.BindGridDocInclude(this.m_linkOperation);
				this.m_linkOperation = 0;
			}
		}

		/// <summary>
		/// Always false, so this view never reports unsaved changes.
		/// </summary>
		public override bool NotSaved
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Handles only the SELECT_DICT_HO relation while LoadAnalytics has a subscriber. With both
		/// accounts set it fires (debit, credit, false); with only debit, (debit, -1, false); with
		/// only credit, (credit, -1, true); with neither, nothing fires.
		/// </summary>
		public void Select(object sender, DictionaryList selectedValues, BaseSelectModifyingContext modifyingContext)
		{
			if (modifyingContext.RelationID == "SELECT_DICT_HO" && this.LoadAnalytics != null)
			{
				DataRow dataRow = (DataRow)modifyingContext.Current;
				if (!(dataRow["D_ACCOUNT"] is DBNull) && !(dataRow["K_ACCOUNT"] is DBNull))
				{
					this.LoadAnalytics(this, new LoadAnalyticsEventArgs(dataRow.FieldInt("D_ACCOUNT"), dataRow.FieldInt("K_ACCOUNT"), false, dataRow.FieldInt("LINK_G2"), false)
					{
						LinkDep = this.Identifier.DepLink
					});
				}
				else if (!(dataRow["D_ACCOUNT"] is DBNull))
				{
					this.LoadAnalytics(this, new LoadAnalyticsEventArgs(dataRow.FieldInt("D_ACCOUNT"), -1, false, dataRow.FieldInt("LINK_G2"), false)
					{
						LinkDep = this.Identifier.DepLink
					});
				}
				else if (!(dataRow["K_ACCOUNT"] is DBNull))
				{
					this.LoadAnalytics(this, new LoadAnalyticsEventArgs(dataRow.FieldInt("K_ACCOUNT"), -1, true, dataRow.FieldInt("LINK_G2"), false)
					{
						LinkDep = this.Identifier.DepLink
					});
				}
			}
		}
	}
}
