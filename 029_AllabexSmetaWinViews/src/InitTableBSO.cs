/*
 * Keeps the columns of each "cgrid" row consistent while a document is edited. The columns are a
 * numeric range (RANGE_BEG, RANGE_END and their zero-padded text forms RANGE_BEG_C, RANGE_END_C),
 * the quantities COUNT, QTY_GIVEN and QTY_REQ, PRICE and VALUE. Execute runs as a macro task and
 * attaches one handler per edited column; each handler reads the current row, replaces DBNull with
 * defaults and writes the derived columns. Whether COUNT or QTY_GIVEN drives a row depends on
 * whether the QTY_GIVEN column of the grid aliased "2" is hidden. All writes happen with the
 * table's data-changing subscription turned off, and a finally block turns it back on.
 */
using System;
using System.Data;
using Allabex.Core.Base;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.Views;
using Allabex.Core.WinViews.Helpers;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.Data;
using Allabex.Core.WinViews.Windows;
using Allabex.Core.Data.Loader;
using Allabex.Core.Views.Helpers;
using Allabex.Core.Base.Entity;
using System.Windows.Forms;
using Allabex.Core.WinViews;
using Infragistics.Win.UltraWinGrid;
using Allabex.Smeta.Utils;
using Allabex.Core.WinViews.Explorers;
using Allabex.Core.Data.Filtering;
using Allabex.Core.WinViews.DxControls;
using Allabex.Core.Views.Helpers.Dx;
using Allabex.TasksProvider.Attributes;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.DomainControllers.Macro.Helpers;
using Allabex.Core.Base.Entity.Attributes;
using Allabex.Core.DomainModels.MacroSystem;
using Infragistics.Documents.Excel;
using Allabex.Smeta.Views;

namespace Allabex.Smeta.WinViews
{
	/// <summary>
	/// Holds no state of its own: every handler gets the model and view from the closures built in
	/// Execute, and all row data lives in the "cgrid" DataTable.
	/// </summary>
	public static class InitTableBSO
	{
		/// <summary>
		/// Every path, including both early exits, calls InvokeStepComplete before returning.
		/// Handlers are attached only when the document model and the view both have the editing
		/// interfaces.
		/// </summary>
		[Task("InitTableBSO")]
		public static void Execute(MacroSequence macro)
		{
			// A model that is not an IDocumentEditModel has no ColumnHandlers to attach to, so the
			// step completes without wiring anything.
			IDocumentEditModel documentOutcomeInfo = macro.DocumentModel as IDocumentEditModel;

			if (documentOutcomeInfo == null)
			{
				MacroFunctionsManager2.InvokeStepComplete(macro);
				return;
			}

			// Every handler captures this view and casts it again to IDocumentEditView to reach
			// the grid, so a view of another type ends the step here.
			var view = macro.GetView() as IDocumentEditView;

			if (view == null)
			{
				MacroFunctionsManager2.InvokeStepComplete(macro);
				return;
			}

			// Each lambda ignores its sender and event arguments and recalculates the current row
			// from the table values. The handlers write into several of these same trigger
			// columns, which is why each one suspends the data-changing subscription while it
			// writes.
			documentOutcomeInfo.ColumnHandlers.AddColumnHandler("cgrid", "RANGE_BEG_C",
				(object s, DataColumnChangeEventArgs e) => EvaluateRangeBegSC(documentOutcomeInfo, view));

			documentOutcomeInfo.ColumnHandlers.AddColumnHandler("cgrid", "RANGE_END_C",
				(object s, DataColumnChangeEventArgs e) => EvaluateRangeEndSC(documentOutcomeInfo, view));

			documentOutcomeInfo.ColumnHandlers.AddColumnHandler("cgrid", "COUNT",
				(object s, DataColumnChangeEventArgs e) => EvaluateCountSC(documentOutcomeInfo, view));

			documentOutcomeInfo.ColumnHandlers.AddColumnHandler("cgrid", "QTY_GIVEN",
				(object s, DataColumnChangeEventArgs e) => EvaluateQtyGivenSC(documentOutcomeInfo, view));

			documentOutcomeInfo.ColumnHandlers.AddColumnHandler("cgrid", "PRICE",
				(object s, DataColumnChangeEventArgs e) => EvaluatePriceSC(documentOutcomeInfo, view));

			documentOutcomeInfo.ColumnHandlers.AddColumnHandler("cgrid", "VALUE",
				(object s, DataColumnChangeEventArgs e) => EvaluateSummaSC(documentOutcomeInfo, view));

			// Reached only after all six handlers are registered.
			MacroFunctionsManager2.InvokeStepComplete(macro);
		}

		/// <summary>
		/// Runs when RANGE_BEG_C changes. It recomputes the range end or the quantity from the new
		/// start, then the row total, and finally rewrites RANGE_BEG_C zero-padded to LENGTH
		/// digits. Example with LENGTH 4, COUNT 10, PRICE 2, QTY_GIVEN hidden and no end: start 5
		/// gives RANGE_END_C "0014", RANGE_END 14, QTY_GIVEN 10, VALUE 20 and RANGE_BEG_C "0005".
		/// </summary>
		static void EvaluateRangeBegSC(IDocumentEditModel documentEditOutcomeInfo, IBaseDocumentEditView view)
		{
			// This is the view's current data row index for "cgrid". A negative value means there
			// is no current row, and the handler then does nothing.
			int cgridRowIndex = view.GetDataRowIndex("cgrid");

			if (cgridRowIndex < 0)
			{
				return;
			}

			var docView = view as IDocumentEditView;

			// The grid is consulted only to learn whether its QTY_GIVEN column is hidden. The same
			// index addresses both the grid row and the DataTable row.
			var gridCode = docView.GetGridCodeByAlias("2");

			KSGrid2 grid = (KSGrid2)docView.GetControlByCode(gridCode);

			var rowHandler = ((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex];

			// An empty cell is read as DBNull, which these null checks do not catch; the DBNull
			// comparisons below handle that case.
			var rangeBegC = rowHandler?["RANGE_BEG_C"];

			if (rangeBegC == null)
			{
				return;
			}

			var rangeEndC = rowHandler["RANGE_END_C"];

			if (rangeEndC == null)
			{
				return;
			}

			var count = rowHandler["COUNT"];

			if (count == null)
			{
				return;
			}

			// An empty COUNT counts as 0, so the conversion to double succeeds.
			if (count == DBNull.Value)
			{
				count = 0;
			}

			// count keeps the original cell value for the UInt64 arithmetic below, while count_db
			// is the double used for the numeric columns and VALUE.
			double count_db = Convert.ToDouble(count);

			var qty_given = rowHandler["QTY_GIVEN"];

			if (qty_given == null)
			{
				return;
			}

			if (qty_given == DBNull.Value)
			{
				qty_given = 0;
			}

			// qty_given_db is read here but, with QTY_GIVEN hidden, it is overwritten from COUNT
			// before it is used.
			double qty_given_db = Convert.ToDouble(qty_given);

			var price = rowHandler["price"];

			if (price == null)
			{
				return;
			}

			// An empty price counts as 1, not 0, so VALUE then equals the quantity itself; for
			// example, QTY_GIVEN 7 with no price gives VALUE 7.
			if (price == DBNull.Value)
			{
				price = 1;
			}

			double price_db = Convert.ToDouble(price);

			var length = rowHandler["LENGTH"];

			if (length == null)
			{
				return;
			}

			// An empty LENGTH becomes 0, and the format "D0" pads nothing: 14 formats as "14",
			// while with LENGTH 4 the format "D4" gives "0014".
			if (length == DBNull.Value)
			{
				length = 0;
			}

			// Turns off the table's data-changing subscription before any write. The finally block
			// restores it on every way out of the try, including the early returns and the catch.
			documentEditOutcomeInfo.UnsubscribeFromDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);

			// After either branch, the start is normalised: RANGE_BEG_C becomes the zero-padded
			// text and RANGE_BEG receives the cell value as read. This step also runs when the
			// start has just been emptied; converting DBNull to UInt64 then throws and the catch
			// returns, so only the clearing of the end columns takes effect.
			try
			{
				// A hidden QTY_GIVEN column means COUNT drives the row and QTY_GIVEN is kept equal
				// to it. Otherwise QTY_GIVEN drives, and the COUNT value is copied into QTY_REQ.
				if (grid.UltraGrid.Rows[cgridRowIndex].Cells["QTY_GIVEN"].Column.Hidden)
				{
					// With both range ends empty nothing is written, not even VALUE. If the start
					// was emptied while an end remains, the end columns are cleared too, which
					// leaves the range empty.
					if (rangeBegC == DBNull.Value && rangeEndC == DBNull.Value)
					{
						return;
					}
					else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
					{
						// Only the start is set, so the end is placed COUNT items after it. The
						// text end uses UInt64 arithmetic on the original cell values, and the
						// numeric end uses doubles.
						var rangeBeg = Convert.ToDouble(rangeBegC);

						// In this mode QTY_GIVEN always mirrors COUNT.
						qty_given_db = count_db;

						// With COUNT 0, the end columns are cleared instead of being set to start
						// - 1.
						if (!count_db.Equals(0))
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
								(Convert.ToUInt64(rangeBegC) + Convert.ToUInt64(count) - 1).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = (rangeBeg + count_db - 1);
						}
						else
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] = DBNull.Value;
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = DBNull.Value;
						}

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["COUNT"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}
					else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
					{
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] = DBNull.Value;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = DBNull.Value;
					}
					else
					{
						// Both ends are set, so the inclusive span becomes the quantity and
						// overrides whatever COUNT held; for example, start 5 and end 14 give
						// COUNT and QTY_GIVEN 10.
						var rangeBeg = Convert.ToDouble(rangeBegC);

						count_db = Convert.ToDouble(rangeEndC) - rangeBeg + 1;

						// VALUE below is then span times price, e.g. 10 × 2 = 20.
						qty_given_db = count_db;

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["COUNT"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}

					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(count_db * price_db, 4);
				}
				else
				{
					// Same four cases with QTY_GIVEN as the driver. Here COUNT itself is never
					// written; its value goes to QTY_REQ, and VALUE is QTY_GIVEN times price.
					if (rangeBegC == DBNull.Value && rangeEndC == DBNull.Value)
					{
						return;
					}
					else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
					{
						var rangeBeg = Convert.ToDouble(rangeBegC);

						// Start 5 with QTY_GIVEN 3 gives end 7, or "0007" for LENGTH 4. A zero
						// QTY_GIVEN clears the end instead.
						if (!qty_given_db.Equals(0))
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
								(Convert.ToUInt64(rangeBegC) + Convert.ToUInt64(qty_given) - 1).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] =
								Math.Round(rangeBeg + qty_given_db - 1, 4);
						}
						else
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] = DBNull.Value;
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = DBNull.Value;
						}

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_REQ"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}
					else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
					{
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] = DBNull.Value;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = DBNull.Value;
					}
					else
					{
						// Both ends are set, so the inclusive span replaces QTY_GIVEN and is also
						// written to QTY_REQ, leaving both quantities equal.
						var rangeBeg = Convert.ToDouble(rangeBegC);

						count_db = Convert.ToDouble(rangeEndC) - rangeBeg + 1;

						qty_given_db = count_db;

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_REQ"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}

					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(qty_given_db * price_db, 4);
				}

				((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
					Convert.ToUInt64(rangeBegC).ToString("D" + length);

				((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = rangeBegC;
			}
			catch (Exception)
			{
				// Any failure, such as a cell that does not parse as a number, ends the handler
				// silently. Writes already made to the row are kept.
				return;
			}
			finally
			{
				// Runs after every exit from the try, so the subscription is restored even after
				// the early returns above.
				documentEditOutcomeInfo.SubscribeToDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);
			}
		}

		/// <summary>
		/// Mirror of EvaluateRangeBegSC for a change of RANGE_END_C. With only an end set, the
		/// start is placed before it; with both set, the span becomes the quantity; finally
		/// RANGE_END_C is rewritten zero-padded and RANGE_END takes the cell value. Example with
		/// QTY_GIVEN hidden, COUNT 10 and LENGTH 4: end 14 and no start give RANGE_BEG_C "0005" and
		/// RANGE_BEG 5.
		/// </summary>
		static void EvaluateRangeEndSC(IDocumentEditModel documentEditOutcomeInfo, IBaseDocumentEditView view)
		{
			int cgridRowIndex = view.GetDataRowIndex("cgrid");

			if (cgridRowIndex < 0)
			{
				return;
			}

			var docView = view as IDocumentEditView;

			var gridCode = docView.GetGridCodeByAlias("2");

			KSGrid2 grid = (KSGrid2)docView.GetControlByCode(gridCode);

			// The row is located by the same view index that selects the grid row below.
			var rowHandler = ((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex];

			if (rowHandler == null)
			{
				return;
			}

			var rangeBegC = rowHandler["RANGE_BEG_C"];

			if (rangeBegC == null)
			{
				return;
			}

			var rangeEndC = rowHandler["RANGE_END_C"];

			if (rangeEndC == null)
			{
				return;
			}

			var count = rowHandler["COUNT"];

			if (count == null)
			{
				return;
			}

			if (count == DBNull.Value)
			{
				count = 0;
			}

			// An empty COUNT was replaced by 0 just above, so count_db is always a number from
			// here on.
			double count_db = Convert.ToDouble(count);

			var qty_given = rowHandler["QTY_GIVEN"];

			if (qty_given == null)
			{
				return;
			}

			if (qty_given == DBNull.Value)
			{
				qty_given = 0;
			}

			double qty_given_db = Convert.ToDouble(qty_given);

			var price = rowHandler["price"];

			if (price == null)
			{
				return;
			}

			if (price == DBNull.Value)
			{
				price = 1;
			}

			double price_db = Convert.ToDouble(price);

			var length = rowHandler["LENGTH"];

			if (length == null)
			{
				return;
			}

			if (length == DBNull.Value)
			{
				length = 0;
			}

			// Same suspension as in EvaluateRangeBegSC; it is undone in the finally block.
			documentEditOutcomeInfo.UnsubscribeFromDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);

			// As in EvaluateRangeBegSC, RANGE_END_C is normalised after the branches. When the end
			// has just been emptied, the DBNull conversion throws into the catch, after the start
			// columns have already been cleared.
			try
			{
				// Hidden QTY_GIVEN means COUNT drives and QTY_GIVEN is set equal to it. Visible
				// means QTY_GIVEN drives and the COUNT value goes to QTY_REQ.
				if (grid.UltraGrid.Rows[cgridRowIndex].Cells["QTY_GIVEN"].Column.Hidden)
				{
					// Both ends empty means nothing is written. If the end was emptied while a
					// start remains, the start columns are cleared as well.
					if (rangeBegC == DBNull.Value && rangeEndC == DBNull.Value)
					{
						return;
					}
					else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
					{
						// The start is end - COUNT + 1, computed in UInt64 for the text and in
						// doubles, rounded to four places, for RANGE_BEG.
						var rangeEnd = Convert.ToDouble(rangeEndC);

						qty_given_db = count_db;

						// With COUNT 0, the start columns are cleared.
						if (!count_db.Equals(0))
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
								(Convert.ToUInt64(rangeEnd) - Convert.ToUInt64(count_db) + 1).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
								Math.Round(rangeEnd - count_db + 1, 4);
						}
						else
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] = DBNull.Value;
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = DBNull.Value;
						}

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["COUNT"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}
					else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
					{
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] = DBNull.Value;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = DBNull.Value;
					}
					else
					{
						// Both ends are set, so COUNT and QTY_GIVEN become the inclusive span;
						// 5..14 gives 10.
						var rangeBeg = Convert.ToDouble(rangeBegC);

						count_db = Convert.ToDouble(rangeEndC) - rangeBeg + 1;

						qty_given_db = count_db;

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["COUNT"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}

					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(count_db * price_db, 4);
				}
				else
				{
					// QTY_GIVEN-driven variant. COUNT is left unchanged and copied into QTY_REQ,
					// and VALUE uses QTY_GIVEN.
					if (rangeBegC == DBNull.Value && rangeEndC == DBNull.Value)
					{
						return;
					}
					else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
					{
						// Only the end is set: end 14 with QTY_GIVEN 4 gives start 11. A zero
						// QTY_GIVEN clears the start.
						var rangeEnd = Convert.ToDouble(rangeEndC);

						if (!qty_given_db.Equals(0))
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
								(Convert.ToUInt64(rangeEnd) - Convert.ToUInt64(qty_given_db) + 1).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
								Math.Round(rangeEnd - qty_given_db + 1, 4);
						}
						else
						{
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] = DBNull.Value;
							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = DBNull.Value;
						}

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_REQ"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}
					else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
					{
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] = DBNull.Value;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = DBNull.Value;
					}
					else
					{
						// The span overrides QTY_GIVEN and is mirrored into QTY_REQ.
						var rangeBeg = Convert.ToDouble(rangeBegC);

						count_db = Convert.ToDouble(rangeEndC) - rangeBeg + 1;

						qty_given_db = count_db;

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_REQ"] = count_db;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;
					}

					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(qty_given_db * price_db, 4);
				}

				((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
					Convert.ToUInt64(rangeEndC).ToString("D" + length);

				((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = rangeEndC;
			}
			catch (Exception)
			{
				// Failures are swallowed, and partial writes stay in the row.
				return;
			}
			finally
			{
				// Restores the subscription on every exit path.
				documentEditOutcomeInfo.SubscribeToDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);
			}
		}

		/// <summary>
		/// Runs when COUNT changes and acts only when QTY_GIVEN is hidden, that is, when COUNT
		/// drives the row; with QTY_GIVEN visible the try body writes nothing. Unlike the range
		/// handlers, it does not read QTY_GIVEN and never rewrites COUNT.
		/// </summary>
		static void EvaluateCountSC(IDocumentEditModel documentEditOutcomeInfo, IBaseDocumentEditView view)
		{
			int cgridRowIndex = view.GetDataRowIndex("cgrid");

			if (cgridRowIndex < 0)
			{
				return;
			}

			var docView = view as IDocumentEditView;

			var gridCode = docView.GetGridCodeByAlias("2");

			KSGrid2 grid = (KSGrid2)docView.GetControlByCode(gridCode);

			var rowHandler = ((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex];

			if (rowHandler == null)
			{
				return;
			}

			var rangeBegC = rowHandler["RANGE_BEG_C"];

			if (rangeBegC == null)
			{
				return;
			}

			var rangeEndC = rowHandler["RANGE_END_C"];

			if (rangeEndC == null)
			{
				return;
			}

			var count = rowHandler["COUNT"];

			if (count == null)
			{
				return;
			}

			if (count == DBNull.Value)
			{
				count = 0;
			}

			double count_db = Convert.ToDouble(count);

			var price = rowHandler["price"];

			if (price == null)
			{
				return;
			}

			if (price == DBNull.Value)
			{
				price = 1;
			}

			double price_db = Convert.ToDouble(price);

			var length = rowHandler["LENGTH"];

			if (length == null)
			{
				return;
			}

			if (length == DBNull.Value)
			{
				length = 0;
			}

			// The subscription is suspended even on the visible path, where nothing is written.
			documentEditOutcomeInfo.UnsubscribeFromDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);

			try
			{
				// The whole recalculation sits under this test, so a COUNT edit with QTY_GIVEN
				// visible leaves the row unchanged.
				if (grid.UltraGrid.Rows[cgridRowIndex].Cells["QTY_GIVEN"].Column.Hidden)
				{
					// A nonzero COUNT places or extends the range, and a zero COUNT clears all
					// four range columns. VALUE is rewritten in both cases, even when neither end
					// is set.
					if (count_db != 0)
					{
						// Both ends are set: the start is kept and the end moves to start + COUNT
						// - 1. A start of 0 is treated specially and becomes the range 1..COUNT,
						// so COUNT 10 gives 1..10, while start 3 with COUNT 10 gives 3..12.
						if (rangeBegC != DBNull.Value && rangeEndC != DBNull.Value)
						{
							var rangeBeg = Convert.ToDouble(rangeBegC);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
								rangeBeg.Equals(0) ? (Convert.ToUInt64(rangeBeg) + Convert.ToUInt64(count_db)).ToString("D" + length) :
								(Convert.ToUInt64(rangeBeg) + Convert.ToUInt64(count_db) - 1).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = 
								rangeBeg.Equals(0) ? Math.Round(rangeBeg + count_db, 4) : Math.Round(rangeBeg + count_db - 1, 4);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
								rangeBeg.Equals(0) ? 1.ToString("D" + length) : Convert.ToUInt64(rangeBeg).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
								rangeBeg.Equals(0) ? 1 : rangeBeg;
						}
						else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
						{
							// Only the start is set: the end is computed the same way, but the
							// start columns are left as they are, so a start of 0 stays 0 while
							// the end becomes COUNT.
							var rangeBeg = Convert.ToDouble(rangeBegC);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
								rangeBeg.Equals(0) ? (Convert.ToUInt64(rangeBeg) + Convert.ToUInt64(count_db)).ToString("D" + length) :
								(Convert.ToUInt64(rangeBeg) + Convert.ToUInt64(count_db) - 1).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] =
								rangeBeg.Equals(0) ? Math.Round(rangeBeg + count_db, 4) : Math.Round(rangeBeg + count_db - 1, 4);
						}
						else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
						{
							// Only the end is set: the start moves to end - COUNT + 1, so end 20
							// with COUNT 5 gives start 16.
							var rangeEnd = Convert.ToDouble(rangeEndC);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
								(Convert.ToUInt64(rangeEnd) - Convert.ToUInt64(count_db) + 1).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
								Math.Round(rangeEnd - count_db + 1, 4);
						}
					}
					else
					{
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] = DBNull.Value;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = DBNull.Value;

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] = DBNull.Value;
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = DBNull.Value;
					}

					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(count_db * price_db, 4);
				}
			}
			catch (Exception)
			{
				// Conversion failures end the handler quietly.
				return;
			}
			finally
			{
				// Restores the subscription on every exit path.
				documentEditOutcomeInfo.SubscribeToDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);
			}
		}

		/// <summary>
		/// Runs when QTY_GIVEN changes. A nonzero value resizes the range only while QTY_GIVEN is
		/// visible, and then sets VALUE to QTY_GIVEN times price; with the column hidden nothing
		/// changes. A zero value clears all four range columns whatever the visibility, and leaves
		/// VALUE alone.
		/// </summary>
		static void EvaluateQtyGivenSC(IDocumentEditModel documentEditOutcomeInfo, IBaseDocumentEditView view)
		{
			int cgridRowIndex = view.GetDataRowIndex("cgrid");

			if (cgridRowIndex < 0)
			{
				return;
			}

			var docView = view as IDocumentEditView;

			var gridCode = docView.GetGridCodeByAlias("2");

			KSGrid2 grid = (KSGrid2)docView.GetControlByCode(gridCode);

			var rowHandler = ((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex];

			var rangeBegC = rowHandler?["RANGE_BEG_C"];

			if (rangeBegC == null)
			{
				return;
			}

			var rangeEndC = rowHandler["RANGE_END_C"];

			if (rangeEndC == null)
			{
				return;
			}

			var qty_given = rowHandler["QTY_GIVEN"];

			if (qty_given == null)
			{
				return;
			}

			if (qty_given == DBNull.Value)
			{
				qty_given = 0;
			}

			double qty_given_db = Convert.ToDouble(qty_given);

			var price = rowHandler["price"];

			if (price == null)
			{
				return;
			}

			if (price == DBNull.Value)
			{
				price = 1;
			}

			double price_db = Convert.ToDouble(price);

			var length = rowHandler["LENGTH"];

			if (length == null)
			{
				return;
			}

			if (length == DBNull.Value)
			{
				length = 0;
			}

			// Visibility is read before the subscription is turned off, and it decides the whole
			// branch below.
			bool hidden = grid.UltraGrid.Rows[cgridRowIndex].Cells["QTY_GIVEN"].Column.Hidden;

			// The range writes below are made while the table's data-changing subscription is off.
			documentEditOutcomeInfo.UnsubscribeFromDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);

			try
			{
				// With both ends empty and a visible nonzero QTY_GIVEN, only VALUE is written.
				if (qty_given_db != 0)
				{
					if (!hidden)
					{
						// Both ends set and only the start set are handled identically: any
						// existing end is ignored and recomputed from the start.
						if (rangeBegC != DBNull.Value && rangeEndC != DBNull.Value)
						{
							// Here oldRangeEnd holds the start read from RANGE_BEG_C.
							var oldRangeEnd = Convert.ToDouble(rangeBegC);

							// Start 5 with QTY_GIVEN 3 gives end 7; a start of 0 gives end 3, and
							// the start is then set to 1, i.e. the range 1..3. RANGE_END keeps the
							// unrounded double, while Convert.ToUInt64 rounds to the nearest
							// integer for the text, so start 5 with QTY_GIVEN 2.5 stores 6.5 but
							// "6".
							var tempRangeEnd = oldRangeEnd.Equals(0) ? (oldRangeEnd + qty_given_db) : (oldRangeEnd + qty_given_db - 1);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
							(Convert.ToUInt64(tempRangeEnd)).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = tempRangeEnd;

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
								oldRangeEnd.Equals(0) ? 1.ToString("D" + length) : Convert.ToUInt64(oldRangeEnd).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
								oldRangeEnd.Equals(0) ? 1 : oldRangeEnd;
						}
						else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
						{
							// Same computation as the branch above, for a row that has only a
							// start.
							var oldRangeEnd = Convert.ToDouble(rangeBegC);

							var tempRangeEnd = oldRangeEnd.Equals(0) ? (oldRangeEnd + qty_given_db) : (oldRangeEnd + qty_given_db - 1);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
								(Convert.ToUInt64(tempRangeEnd)).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = tempRangeEnd;

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
								oldRangeEnd.Equals(0) ? 1.ToString("D" + length) : Convert.ToUInt64(oldRangeEnd).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
								oldRangeEnd.Equals(0) ? 1 : oldRangeEnd;
						}
						else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
						{
							// Here oldRangeBeg holds the end read from RANGE_END_C; the end is
							// kept and only re-padded.
							var oldRangeBeg = Convert.ToDouble(rangeEndC);

							// The start becomes end - QTY_GIVEN + 1, so end 10 with QTY_GIVEN 4
							// gives start 7.
							var tempRangeBeg = oldRangeBeg - qty_given_db + 1;

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
								(Convert.ToUInt64(oldRangeBeg)).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = oldRangeBeg;

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
								(Convert.ToUInt64(tempRangeBeg)).ToString("D" + length);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = tempRangeBeg;
						}

						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(qty_given_db * price_db, 4);
					}
				}
				else
				{
					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] = DBNull.Value;
					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = DBNull.Value;

					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] = DBNull.Value;
					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = DBNull.Value;
				}
			}
			catch (Exception)
			{
				// Failures are swallowed, and earlier writes remain.
				return;
			}
			finally
			{
				// Restores the subscription on every exit path.
				documentEditOutcomeInfo.SubscribeToDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);
			}
		}

		/// <summary>
		/// Runs when PRICE changes and only recomputes VALUE, rounded to four places, from
		/// whichever quantity drives the row; the range columns are not touched. Example: COUNT 4
		/// with QTY_GIVEN hidden and price 2.5 gives VALUE 10.
		/// </summary>
		static void EvaluatePriceSC(IDocumentEditModel documentEditOutcomeInfo, IBaseDocumentEditView view)
		{
			int cgridRowIndex = view.GetDataRowIndex("cgrid");

			if (cgridRowIndex < 0)
			{
				return;
			}

			var docView = view as IDocumentEditView;

			var gridCode = docView.GetGridCodeByAlias("2");

			KSGrid2 grid = (KSGrid2)docView.GetControlByCode(gridCode);

			var rowHandler = ((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex];

			if (rowHandler == null)
			{
				return;
			}

			var count = rowHandler["COUNT"];

			if (count == null)
			{
				return;
			}

			if (count == DBNull.Value)
			{
				count = 0;
			}

			double count_db = Convert.ToDouble(count);

			var qty_given = rowHandler["QTY_GIVEN"];

			if (qty_given == null)
			{
				return;
			}

			if (qty_given == DBNull.Value)
			{
				qty_given = 0;
			}

			double qty_given_db = Convert.ToDouble(qty_given);

			var price = rowHandler["price"];

			if (price == null)
			{
				return;
			}

			// An empty price reads as 1 here too, so VALUE becomes equal to the quantity.
			if (price == DBNull.Value)
			{
				price = 1;
			}

			double price_db = Convert.ToDouble(price);

			// Visibility is read before the subscription is turned off.
			bool hidden = grid.UltraGrid.Rows[cgridRowIndex].Cells["QTY_GIVEN"].Column.Hidden;

			// Only VALUE is written while the subscription is off.
			documentEditOutcomeInfo.UnsubscribeFromDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);

			try
			{
				// Hidden QTY_GIVEN means VALUE = COUNT × price; visible means QTY_GIVEN × price.
				if (hidden)
				{
					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(count_db * price_db, 4);
				}
				else
				{
					((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["VALUE"] = Math.Round(qty_given_db * price_db, 4);
				}
			}
			catch (Exception)
			{
				// Failures leave VALUE as it was.
				return;
			}
			finally
			{
				// Restores the subscription on every exit path.
				documentEditOutcomeInfo.SubscribeToDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);
			}
		}

		/// <summary>
		/// Runs when VALUE changes and works backwards from it. If PRICE is editable, PRICE is
		/// derived from VALUE and the driving quantity. If it is not, the driving quantity is
		/// derived from VALUE and PRICE, and the range is resized to match. The two editability
		/// tests are opposites, so at most one of the two paths writes anything.
		/// </summary>
		static void EvaluateSummaSC(IDocumentEditModel documentEditOutcomeInfo, IBaseDocumentEditView view)
		{
			int cgridRowIndex = view.GetDataRowIndex("cgrid");

			if (cgridRowIndex < 0)
			{
				return;
			}

			var docView = view as IDocumentEditView;

			var gridCode = docView.GetGridCodeByAlias("2");

			KSGrid2 grid = (KSGrid2)docView.GetControlByCode(gridCode);

			var rowHandler = ((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex];

			if (rowHandler == null)
			{
				return;
			}

			var rangeBegC = rowHandler["RANGE_BEG_C"];

			if (rangeBegC == null)
			{
				return;
			}

			var rangeEndC = rowHandler["RANGE_END_C"];

			if (rangeEndC == null)
			{
				return;
			}

			var count = rowHandler["COUNT"];

			if (count == null)
			{
				return;
			}

			if (count == DBNull.Value)
			{
				count = 0;
			}

			double count_db = Convert.ToDouble(count);

			var qty_given = rowHandler["QTY_GIVEN"];

			if (qty_given == null)
			{
				return;
			}

			if (qty_given == DBNull.Value)
			{
				qty_given = 0;
			}

			double qty_given_db = Convert.ToDouble(qty_given);

			var price = rowHandler["price"];

			if (price == null)
			{
				return;
			}

			if (price == DBNull.Value)
			{
				price = 1;
			}

			double price_db = Convert.ToDouble(price);

			var value = rowHandler["VALUE"];

			if (value == null)
			{
				return;
			}

			// An empty VALUE counts as 0, which keeps the quantity path below inactive.
			if (value == DBNull.Value)
			{
				value = 0;
			}

			double value_db = Convert.ToDouble(value);

			var length = rowHandler["LENGTH"];

			if (length == null)
			{
				return;
			}

			if (length == DBNull.Value)
			{
				length = 0;
			}

			// Both the PRICE write and the quantity and range writes happen while the subscription
			// is off.
			documentEditOutcomeInfo.UnsubscribeFromDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);

			try
			{
				// Editability is read from the grid cell and its column, not from the DataTable.
				var price_cell = grid.UltraGrid.Rows[cgridRowIndex].Cells["PRICE"];

				var qty_given_cell = grid.UltraGrid.Rows[cgridRowIndex].Cells["QTY_GIVEN"];

				// The price is derived only if both the cell and its column allow editing and
				// the quantity that drives the row (COUNT or QTY_GIVEN) is nonzero. For
				// example, VALUE 250 and COUNT 10 give PRICE 25.
				if (price_cell.Activation.Equals(Infragistics.Win.UltraWinGrid.Activation.AllowEdit) &&
					price_cell.Column.CellActivation.Equals(Infragistics.Win.UltraWinGrid.Activation.AllowEdit) &&
					(qty_given_cell.Column.Hidden ? count_db : qty_given_db) != 0)
				{
					// Hidden QTY_GIVEN divides by COUNT, otherwise by QTY_GIVEN, the same quantity
					// the condition above tested.
					if (qty_given_cell.Column.Hidden)
					{
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["PRICE"] =
							Math.Round(value_db / count_db, 4);
					}
					else
					{
						((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["PRICE"] =
							Math.Round(value_db / qty_given_db, 4);
					}
				}

				// PRICE is locked in the cell or in its column, so the quantity follows VALUE
				// instead; VALUE 20 with price 2 gives quantity 10.
				if (!price_cell.Activation.Equals(Infragistics.Win.UltraWinGrid.Activation.AllowEdit) ||
					!price_cell.Column.CellActivation.Equals(Infragistics.Win.UltraWinGrid.Activation.AllowEdit))
				{
					// A VALUE of 0 changes nothing here, and the quantity and range are left as
					// they were.
					if (value_db != 0)
					{
						// A visible QTY_GIVEN receives the derived quantity; otherwise COUNT does.
						if (!qty_given_cell.Column.Hidden)
						{
							// The derived quantity replaces QTY_GIVEN; COUNT and QTY_REQ are not
							// touched.
							qty_given_db = Math.Round(value_db / price_db, 4);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["QTY_GIVEN"] = qty_given_db;

							// Both ends set and only the start set are handled as in
							// EvaluateQtyGivenSC: the end is recomputed from the start, and a
							// start of 0 becomes the range 1..quantity.
							if (rangeBegC != DBNull.Value && rangeEndC != DBNull.Value)
							{
								var rangeBeg = Convert.ToDouble(rangeBegC);

								// Start 5 and quantity 10 give end 14, while start 0 gives end 10
								// with the start then set to 1.
								var rangeEnd = rangeBeg.Equals(0) ? (rangeBeg + qty_given_db) : (rangeBeg + qty_given_db - 1);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
									Convert.ToUInt64(rangeEnd).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = rangeEnd;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
									rangeBeg.Equals(0) ? 1.ToString("D" + length) : Convert.ToUInt64(rangeBeg).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
									rangeBeg.Equals(0) ? 1 : rangeBeg;
							}
							else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
							{
								// Same as the branch above, for a row that has only a start.
								var rangeBeg = Convert.ToDouble(rangeBegC);

								var rangeEnd = rangeBeg.Equals(0) ? (rangeBeg + qty_given_db) : (rangeBeg + qty_given_db - 1);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
									Convert.ToUInt64(rangeEnd).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = rangeEnd;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
									rangeBeg.Equals(0) ? 1.ToString("D" + length) : Convert.ToUInt64(rangeBeg).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
									rangeBeg.Equals(0) ? 1 : rangeBeg;
							}
							else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
							{
								// Only the end is set: the end is kept and the start becomes end -
								// quantity + 1, so end 14 and quantity 10 give 5. With both ends
								// empty, only QTY_GIVEN is written.
								var rangeEnd = Convert.ToDouble(rangeEndC);

								var rangeBeg = rangeEnd - qty_given_db + 1;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
									Convert.ToUInt64(rangeEnd).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = rangeEnd;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
									Convert.ToUInt64(rangeBeg).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = rangeBeg;
							}
						}
						else
						{
							// With QTY_GIVEN hidden, COUNT is derived instead and QTY_GIVEN is
							// left unchanged. The range is then adjusted with COUNT in the same
							// three cases as above.
							count_db = Math.Round(value_db / price_db, 4);

							((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["COUNT"] = count_db;

							if (rangeBegC != DBNull.Value && rangeEndC != DBNull.Value)
							{
								var rangeBeg = Convert.ToDouble(rangeBegC);

								// A start of 0 again yields the range 1..COUNT; start 3 with COUNT
								// 4 gives 3..6.
								var rangeEnd = rangeBeg.Equals(0) ? (rangeBeg + count_db) : (rangeBeg + count_db - 1);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
									Convert.ToUInt64(rangeEnd).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = rangeEnd;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
									rangeBeg.Equals(0) ? 1.ToString("D" + length) : Convert.ToUInt64(rangeBeg).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
									rangeBeg.Equals(0) ? 1 : rangeBeg;
							}
							else if (rangeBegC != DBNull.Value && rangeEndC == DBNull.Value)
							{
								// Same as the branch above, for a row that has only a start.
								var rangeBeg = Convert.ToDouble(rangeBegC);

								var rangeEnd = rangeBeg.Equals(0) ? (rangeBeg + count_db) : (rangeBeg + count_db - 1);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
									Convert.ToUInt64(rangeEnd).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = rangeEnd;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
									rangeBeg.Equals(0) ? 1.ToString("D" + length) : Convert.ToUInt64(rangeBeg).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] =
									rangeBeg.Equals(0) ? 1 : rangeBeg;
							}
							else if (rangeBegC == DBNull.Value && rangeEndC != DBNull.Value)
							{
								// Only the end is set: end 6 with COUNT 4 gives start 3.
								var rangeEnd = Convert.ToDouble(rangeEndC);

								var rangeBeg = rangeEnd - count_db + 1;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END_C"] =
									Convert.ToUInt64(rangeEnd).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_END"] = rangeEnd;

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG_C"] =
									Convert.ToUInt64(rangeBeg).ToString("D" + length);

								((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"].Rows[cgridRowIndex]["RANGE_BEG"] = rangeBeg;
							}
						}
					}					
				}
			}
			catch (Exception)
			{
				// Failures end the handler quietly, and partial writes stay in the row.
				return;
			}
			finally
			{
				// Restores the subscription on every exit path.
				documentEditOutcomeInfo.SubscribeToDataChanging(((RelationalOutcome)documentEditOutcomeInfo.Outcome).Data.Tables["cgrid"]);
			}
		}
	}
}
