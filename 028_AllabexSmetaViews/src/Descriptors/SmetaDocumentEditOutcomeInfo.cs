/*
 * Extends the document edit descriptor with reactions to dictionary picks and to column edits.
 * InsertData checks the view's interfaces one after another and may load a user selection by LINK,
 * copy dictionary values to the paired analytic row, or load history details. OnColumnChanged
 * handles an edited DEP_LINK in the first table. It asks for confirmation, clears the tables and
 * columns listed in the SMETA_DEP_FIELDS setting, and calls DelProv. m_counter lets the first such
 * change through without a prompt.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.ModelReference;
using Allabex.Core.DomainObjects;
using Allabex.Core.Utils;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views.Controls;
using Allabex.Meta.Views.Objects;
using Allabex.Smeta.Views.UI;

namespace Allabex.Smeta.Views.Descriptors
{
	[Serializable]
	public class SmetaDocumentEditOutcomeInfo : DocumentEditOutcomeInfo
	{
		/// <summary>
		/// Text of the Yes/No confirmation shown before the SMETA_DEP_FIELDS entries are cleared.
		/// </summary>
		public static string Msg = "Смена значения может привести к очистке некоторых реквизитов формы. Продолжить?";
		/// <summary>
		/// Counts DEP_LINK changes that were let through or handled. While it is zero, the next
		/// change returns at once with no prompt and no clearing.
		/// </summary>
		private int m_counter;
		
		public int ProvodLink { get; set; }
		public int OperationLink { get; set; }
		public bool IsDataChanged2 { get; set; }
		public bool ProvodFormed { get; set; }
		public string CMode2 { get; set; }
		public string Html { get; set; }
		public DataSet DocumentInfo { get; set; }

		/// <summary>
		/// The three interface checks are independent. A view that implements several of the
		/// interfaces gets each matching reaction in turn.
		/// </summary>
		public override void InsertData(DictionaryArguments dictionaryArguments)
		{
			base.InsertData(dictionaryArguments);
			if (View is ISmetaOtborView)
			{
				ISmetaOtborView smetaOtborView = View as ISmetaOtborView;
				// For the VARIANT table and either of the two dictionary codes, the LINK of the
				// row at the control's row index is passed to LoadUserOtbor.
				if (dictionaryArguments.ControlSchema.TableName == "VARIANT")
				{
					switch (dictionaryArguments.DictionaryCode)
					{
						case "JOURN_OPER_OTBOR":
						case "OBOROT_VED_OTBOR":
							{
								int rowIndex = dictionaryArguments.ControlStateInfo.RowIndex;
								int link = Outcome.Data.Tables[dictionaryArguments.ControlSchema.TableName].Rows[rowIndex].FieldInt("LINK");
								smetaOtborView.LoadUserOtbor(link);
							}
							break;
					}
				}
			}
			if (View is ISmetaDocumentEditView)
			{
				if (dictionaryArguments.ControlSchema != null
					&& dictionaryArguments.ControlSchema.TableName == "cANALIT_PRIZN")
				{
					int rowIndex = dictionaryArguments.ControlStateInfo.RowIndex;
					DataRow analyticRow = Outcome.Data.Tables[dictionaryArguments.ControlSchema.TableName].Rows[rowIndex];
					string apCode = analyticRow["AP_CODE"].ToString();
					// Equals on the cell value gives false for DBNull, so such a row is treated as
					// the other side.
					bool isKt = analyticRow["DT_KT_NAME"].Equals("Кт");
					// Finds the single row of the opposite side with the same AP_CODE and fills
					// its dictionary columns only if they are empty.
					DataRow otherAccountAnalyticRow = GetOtherAccountAnalyticRow(analyticRow, isKt, apCode);
					CheckAndCopyAnalytic(analyticRow, otherAccountAnalyticRow);
				}
			}

			if (View is IGridDocListView)
			{
				IGridDocListView gridDocListView = View as IGridDocListView;
				if (dictionaryArguments.ControlSchema != null
					&& dictionaryArguments.ControlSchema.TableName == "cDOCUMENTS"
					&& dictionaryArguments.DictionaryCode == "INVENTORY_HOZ_OPERS")
				{
					int rowIndex = dictionaryArguments.ControlStateInfo.RowIndex;
					DataRow openRow = Outcome.Data.Tables[dictionaryArguments.ControlSchema.TableName].Rows[rowIndex];
					int openHozLink = openRow.FieldInt("LINK");
					string openHozCode = openRow["HOZ_CODE"].ToString();
					gridDocListView.LoadHistoryDetailsField(openHozLink, openHozCode);
				}
			}
		}
		/// <summary>
		/// Copies only when the other row's DIC_LINK is null, DBNull, empty or 0, so a value
		/// already chosen there is never overwritten.
		/// </summary>
		private void CheckAndCopyAnalytic(DataRow analyticRow, DataRow otherAccountAnalyticRow)
		{
			if (otherAccountAnalyticRow == null)
                return;
			if (Utils.IsNullOrDBNullOrEmpty(otherAccountAnalyticRow["DIC_LINK"])
				|| otherAccountAnalyticRow.FieldInt("DIC_LINK") == 0
				)
			{
				CopyAnalytic(analyticRow, otherAccountAnalyticRow);
			}
		}
		private void CopyAnalytic(DataRow fromRow, DataRow toRow)
		{
			toRow["DIC_LINK"] = fromRow["DIC_LINK"];
			toRow["DIC_CODE"] = fromRow["DIC_CODE"];
			toRow["DIC_NAME"] = fromRow["DIC_NAME"];
		}
		private DataRow GetOtherAccountAnalyticRow(DataRow analyticRow, bool isKt, string apCode)
		{
			// DB_KR is 0 when the edited row is "Кт" and 1 otherwise. Quotes are doubled for the
			// Select expression, so AP_CODE O'K becomes AP_CODE='O''K'. A row is returned only
			// when exactly one row matches, and zero or several matches give null.
			DataRow[] dataRows = analyticRow.Table.Select(string.Format("DB_KR={0} AND AP_CODE='{1}'", isKt ? 0 : 1, apCode.Replace("'", "''")));
			if (dataRows.Length == 1)
			{
				return dataRows[0];
			}
			return null;
		}
		protected override void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			ISmetaDocumentEditView view = View as ISmetaDocumentEditView;
			if (view != null)
			{
				// In document-setting mode, edits to DEP_LINK2, DEP_LINK or DEP_NAME return before
				// the base handler, which therefore does not run for them.
				if (view.IsDocumentSetting())
				{
					if (e.Column.ColumnName.Equals("DEP_LINK2", StringComparison.OrdinalIgnoreCase)
						|| e.Column.ColumnName.Equals("DEP_LINK", StringComparison.OrdinalIgnoreCase)
						|| e.Column.ColumnName.Equals("DEP_NAME", StringComparison.OrdinalIgnoreCase)
						)
					{
						return;
					}
				}
				else if (e.Column.ColumnName.Equals("DEP_LINK", StringComparison.OrdinalIgnoreCase)
						 && (DocumentSettings.Properties.ContainsKey("SMETA_DEP_FIELDS"))
						 && e.Column.Table.DataSet != null
						 && e.Column.Table.DataSet.Tables.IndexOf(e.Column.Table) == 0)
				{
					// This branch is taken for DEP_LINK only when the settings contain
					// SMETA_DEP_FIELDS and the changed table is the first one in its DataSet.
					IRejectChangesControl depControl = null;
					string depCode = view.GetControlCodeByBindData("1.DEP_LINK");
					string depControls = DocumentSettings.Properties["SMETA_DEP_FIELDS"];
					if (!string.IsNullOrEmpty(depCode))
					{
						depControl = view.GetControlByCode(depCode) as IRejectChangesControl;
						if (depControl != null)
						{
							// A change is accepted silently if it is the first one, a clear to
							// DBNull, or a value equal to the control's OldValue. The counter is
							// still incremented, and the return also skips the base handler.
							if (m_counter == 0
								|| e.ProposedValue is DBNull
								|| object.Equals(depControl.OldValue, e.ProposedValue))
							{
								m_counter++;
								return;
							}
						}
					}
					// With an empty setting nothing is cleared and no prompt is shown, but DelProv
					// still runs. If no DEP_LINK control is found, the prompt appears even on the
					// first change.
					if (!string.IsNullOrEmpty(depControls))
					{
						view.CloseControl(depControl as IKSControl);
						// Any answer other than Yes rolls back the control and returns without
						// clearing, without DelProv and without the base handler.
						if (ChooseBox.Show(Msg, "Внимание", ChooseBoxButtons.YesNo, ChooseIcons.Question) != ChooseBoxDialogResult.Yes)
						{
							if (depControl != null)
							{
								depControl.RejectChanges();
							}
							return;
						}
						// Entries are separated by commas and take the form "N" or "N.Column",
						// where N is a 1-based table number. For example, "2, 3.SUM" empties table
						// index 1 and sets SUM to DBNull in every row of table index 2.
						foreach (string codedata in depControls.Split(new char[] { ',' }))
						{
							string[] codeAndField = codedata.Trim().Split(new char[] { '.' });
							int tableNumber;
							if (codeAndField.Length > 0 && int.TryParse(codeAndField[0], out tableNumber))
							{
								DataTable table = Outcome.Data.Tables[tableNumber - 1];
								if (table != null)
								{
									if (codeAndField.Length == 1)
									{
										if (table.Rows.Count > 0)
										{
											// AcceptChanges after Clear leaves the emptied table
											// with no pending changes.
											table.Clear();
											table.AcceptChanges();
										}

									}
									else if (codeAndField.Length == 2 && table.Columns.Contains(codeAndField[1].Trim()))
									{
										foreach (DataRow row in table.Rows)
										{
											// Cells that already hold DBNull are skipped, so only
											// cells that actually change are written.
											if (!(row[codeAndField[1].Trim()] is DBNull))
											{
												row.SetCellValue(codeAndField[1].Trim(), DBNull.Value);
											}
										}
									}
								}
							}
						}
					}
					// Runs whenever the prompt was answered Yes or was never shown.
					view.DelProv();
					m_counter++;
				}
			}
			// Reached for every other column, and after a DEP_LINK change has been handled.
			base.OnColumnChanged(sender, e);
		}
	}
}
