/*
 * UI test helpers that drive the WinForms client through Infragistics controls and simulated mouse
 * input: they detect open forms, open navigator modes, reset the app between tests, end Excel
 * processes, tick rows in document lists, type into grid cells and open and check dictionary
 * editors. Most low-level work goes to the core Allabex.Core.Testing.Tools.TestingUtils helpers.
 * Changes to controls are sent to the UI thread through Synchronize or
 * MainThreadSynchronizationContext.Send, and the test thread then sleeps so the UI can settle.
 * Opened records each form it finds in the shared TestingForms list, and Reset clears that list.
 * Clicks go to screen coordinates, so the target control must be visible on screen.
 */
namespace Allabex.Smeta.Testing
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using Allabex.Core.Collections;
	using Allabex.Core.DomainObjects;
	using Allabex.Core.Multithreading.SynchronizationContexts;
	using Allabex.Core.Testing.Data.UI.Tools;
	using Allabex.Core.Testing.Data.UI.Tools.Properties;
	using Allabex.Core.Testing.Tools;
	using Allabex.Core.WinViews.Forms;
	using Allabex.Core.WinViews.KSControls;
	using Allabex.Core.WinViews.UI;
	using Allabex.Core.WinViews.UI.Abstract;
	using Allabex.Core.WinViews.Utils;
	using Allabex.Smeta.Testing.WinViews;
	using Infragistics.Win;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinToolbars;
	using Infragistics.Win.UltraWinTree;

	/// <summary>Класс реализации методов необходимых для выполнения TestUnits. </summary>
	public static partial class TestingUtils
	{
		/// <summary>Определить является ли открытая форма искомой. </summary>
		/// <param name="formType">Тип искомой формы.</param>
		/// <returns>Искомая Форма, либо null. null - если форма не соответствует искомой.</returns>
		public static Form Opened(this Type formType)
		{
			// Any exception during the lookup is swallowed and reported as null, so callers see a
			// failure the same way as "form not open yet".
			try
			{
				// ChooseForm and ExceptionMessageBoxForm are searched along with the wanted type,
				// so a pending choice dialog or error box in front of the wanted form is seen and
				// handled.
				Form frm = Allabex.Core.Testing.Tools.TestingUtils.GetOpenForms(new List<Type> { formType, typeof(ChooseForm), typeof(ExceptionMessageBoxForm) });
				// A choice dialog is closed and null is returned, so the caller sees the wanted
				// form as not open and can poll again.
				if (frm is ChooseForm)
				{
					Allabex.Core.Testing.Tools.TestingUtils.SynchronizeClose(frm);
					return null;
				}

				// After an error box is handled, the lookup runs once more, so a wanted form that
				// was behind the error box can still be returned.
				if (frm is ExceptionMessageBoxForm)
				{
					Allabex.Core.Testing.Tools.TestingUtils.FindErrorForm();
					frm = Allabex.Core.Testing.Tools.TestingUtils.GetOpenForms(new List<Type> { formType, typeof(ChooseForm), typeof(ExceptionMessageBoxForm) });
				}

				if (frm != null)
				{
					// Both the exact type and derived types are accepted; a form of any other type
					// ends in null.
					if (frm.GetType().IsSubclassOf(formType) || (frm.GetType() == formType))
					{
						NestedFormView view = frm as NestedFormView;
						if (view != null)
						{
							// Waits while the nested view is fogged, checking for error forms on
							// each pass: at most 60 sleeps of 500 ms, about 30 seconds. After that
							// the form is returned even if it is still fogged.
							int timer = 60;
							while (view.ViewContext.IsFogged)
							{
								Allabex.Core.Testing.Tools.TestingUtils.FindErrorForm();
								if (timer <= 0)
								{
									break;
								}

								timer--;
								Thread.Sleep(500);
							}
						}

						// Handle and type are added on the UI thread; the list keeps growing until
						// Reset clears it.
						Allabex.Core.Testing.Tools.TestingUtils.Synchronize(new SendOrPostCallback((x) => TestingForms.Add(new StructForm(frm.Handle, frm.GetType()))), null);
						return frm;
					}
				}
			}
			catch (Exception ex)
			{
				return null;
			}

			return null;
		}

		/// <summary>Метод открытия режима в навигаторе. </summary>
		/// <param name="navigatorView">Навигатор.</param>
		/// <param name="path">Путь к режиму.</param>
		public static void Open(this NavigatorViewTest navigatorView, string path)
		{
			ProcessUtils.SendProcessInfo($"Открываем режим \"{path}\" в навигаторе.");
			// The path is resolved to a node of the navigator's main tree and that node is
			// clicked, which opens the mode.
			UltraTreeNode node = Allabex.Core.Testing.Tools.TestingUtils.FindNodeByFullPath(navigatorView.MainTree, path);
			Allabex.Core.Testing.Tools.TestingUtils.TreeNodeClick(navigatorView.MainTree, node, true, true);
		}

		/// <summary>Привести комплекс в первоначальное состояние. </summary>
		public static void Reset()
		{
			// Excel is ended before forms are closed, then the form list is cleared and the log is
			// ended, in that order.
			TestingUtils.KillExcelProcess();

			ProcessUtils.SendProcessInfo("Закрываем остальные формы.");
			Allabex.Core.Testing.Tools.TestingUtils.CloseOpenForms(9);

			ProcessUtils.SendProcessInfo("Комплекс в исходном состоянии.");
			// Forms recorded by Opened in the previous test are dropped so they do not carry over.
			TestingForms.Clear();
			Thread.Sleep(500);

			LogTool.End(string.Empty, -1);
		}

		/// <summary>Закрывает Excel.exe. </summary>
		public static void KillExcelProcess()
		{
			// Ожидаем появления процеса 'EXCEL'
			// В случае выгрузки EXCEL'я необходимо выждать пока он появится
			// Так-как если Thread.Sleep больше чем весь таймаут теста то процесс никогда не закроется
			try
			{
				// Each pass ends every running EXCEL process. The counter drops only on passes
				// that find none, so the loop needs five empty checks 500 ms apart (at least 2.5
				// seconds) before it stops. It keeps running while Excel keeps appearing, and any
				// exception, such as a failed Kill, ends the whole method silently.
				int retryCount = 4;
				while (retryCount >= 0)
				{
					System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("EXCEL");
					if (processes.Length != 0)
					{
						foreach (System.Diagnostics.Process proc in processes)
						{
							proc.Kill();
						}
					}
					else
					{
						Thread.Sleep(500);
						retryCount--;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Looks for the first visible, editable column in band 0 of the table's KSGrid2 whose key
		/// matches ColumnName or KeyColumnName (current culture, case ignored) and verifies its
		/// dictionary. Nothing happens when the control has no dictionary functions or the grid is
		/// not a KSGrid2.
		/// </summary>
		private static void GetDictionaryCellValue(this DocumentEditViewTest document, ControlSchema2 objControl)
		{
			if (objControl.ControlDictionaryMethod.Items.Length > 0)
			{
				KSGrid2 grid = document.GetGrid(objControl.TableName) as KSGrid2;
				if (grid != null)
				{
					// The tab page holding the grid is brought forward first, because clicks go to
					// screen positions.
					Allabex.Core.Testing.Tools.TestingUtils.IfTabPageThenActive(grid.UltraGrid);
					foreach (UltraGridColumn column in grid.UltraGrid.DisplayLayout.Bands[0].Columns)
					{
						if (string.Equals(column.Key, objControl.ColumnName, StringComparison.CurrentCultureIgnoreCase) ||
							string.Equals(column.Key, objControl.KeyColumnName, StringComparison.CurrentCultureIgnoreCase))
						{
							if (!column.Hidden && !column.IsReadOnly)
							{
								DictionaryCellVerify(objControl, grid, column);
								// Only the first matching column is verified.
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>Выделение указанных документов в списке документов. </summary>
		/// <param name="viewTest">DocumentListView.</param>
		/// <param name="beginRow">Индекс документа с которого начинается выделение.</param>
		/// <param name="endRow">Индекс документа на котором прерывается выделение.</param>
		/// <returns>Ссылки выделенного документа.</returns>
		public static List<string> SelectDocuments(this DocumentListViewTest viewTest, int beginRow, int endRow)
		{
			// Rows from beginRow up to endRow (endRow excluded) are ticked, and endRow is clamped
			// to the row count. With 10 rows, (2, 5) ticks rows 2 to 4 and returns three links,
			// while (2, 20) ticks rows 2 to 9 and returns eight. When beginRow is not below the
			// row count, or endRow is not above beginRow, the list stays empty.
			List<string> links = new List<string>();
			DocumentListView frm = viewTest.Form;

			// Если endRow в пределах - проверяем, что beginRow тоже в пределах
			if (beginRow < frm.Grid.UltraGrid.Rows.Count)
			{
				// Если endRow в пределах документов
				if (endRow < frm.Grid.UltraGrid.Rows.Count)
				{
					int countSelectedRows = endRow - beginRow;
					// The loop runs inside the Synchronize callback, so the grid is changed on the
					// UI thread, and the links are collected from there.
					Allabex.Core.Testing.Tools.TestingUtils.Synchronize(new SendOrPostCallback((x) =>
					{
						for (int i = 0; i < countSelectedRows; i++)
						{
							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								// The first visible checkbox-style cell of the row is set to true,
								// which marks the row as selected.
								if (cell.Column.Style == ColumnStyle.CheckBox && !cell.Hidden)
								{
									cell.Value = true;
									break;
								}
							}

							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								// The value of the "link" column is collected; a row without that
								// column adds nothing to the result.
								if (cell.Column.Key == "link")
								{
									links.Add(cell.Value.ToString());
									break;
								}
							}

							// Each row is activated in turn, so the last ticked row ends up
							// active.
							frm.Grid.UltraGrid.Rows[beginRow].Activated = true;
							beginRow++;
						}
					}), null);
				}

				// Если endRow за пределами документов
				else
				{
					// Clamping endRow means a range past the end selects through the last row.
					endRow = frm.Grid.UltraGrid.Rows.Count;
					int countSelectedRows = endRow - beginRow;
					Allabex.Core.Testing.Tools.TestingUtils.Synchronize(new SendOrPostCallback((x) =>
					{
						for (int i = 0; i < countSelectedRows; i++)
						{
							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								if (cell.Column.Style == ColumnStyle.CheckBox && !cell.Hidden)
								{
									cell.Value = true;
									break;
								}
							}

							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								if (cell.Column.Key == "link")
								{
									links.Add(cell.Value.ToString());
									break;
								}
							}

							frm.Grid.UltraGrid.Rows[beginRow].Activated = true;
							beginRow++;
						}
					}), null);
				}
			}

			// The pause gives the grid time to process the ticks before the caller goes on.
			Thread.Sleep(500);
			return links;
		}

		/// <summary>Выделение указанных документов в списке документов. </summary>
		/// <param name="view">DocumentListView.</param>
		/// <param name="beginRow">Индекс документа с которого начинается выделение.</param>
		/// <param name="endRow">Индекс документа на котором прерывается выделение.</param>
		/// <returns>Ссылки выделенного документа.</returns>
		public static List<string> SelectDocuments(this DocumentListView view, int beginRow, int endRow)
		{
			// Same selection and link collection as the DocumentListViewTest overload, applied
			// directly to a DocumentListView.
			List<string> links = new List<string>();
			DocumentListView frm = view;

			// Если endRow в пределах - проверяем, что beginRow тоже в пределах
			if (beginRow < frm.Grid.UltraGrid.Rows.Count)
			{
				// Если endRow в пределах документов
				if (endRow < frm.Grid.UltraGrid.Rows.Count)
				{
					// Example: 6 rows with (1, 4) gives rows 1 to 3 and three links.
					int countSelectedRows = endRow - beginRow;
					Allabex.Core.Testing.Tools.TestingUtils.Synchronize(new SendOrPostCallback((x) =>
					{
						for (int i = 0; i < countSelectedRows; i++)
						{
							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								if (cell.Column.Style == ColumnStyle.CheckBox && !cell.Hidden)
								{
									cell.Value = true;
									break;
								}
							}

							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								if (cell.Column.Key == "link")
								{
									links.Add(cell.Value.ToString());
									break;
								}
							}

							frm.Grid.UltraGrid.Rows[beginRow].Activated = true;
							beginRow++;
						}
					}), null);
				}

				// Если endRow за пределами документов
				else
				{
					// An endRow past the end is clamped, so selection runs to the last row.
					endRow = frm.Grid.UltraGrid.Rows.Count;
					int countSelectedRows = endRow - beginRow;
					Allabex.Core.Testing.Tools.TestingUtils.Synchronize(new SendOrPostCallback((x) =>
					{
						for (int i = 0; i < countSelectedRows; i++)
						{
							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								if (cell.Column.Style == ColumnStyle.CheckBox && !cell.Hidden)
								{
									cell.Value = true;
									break;
								}
							}

							foreach (UltraGridCell cell in frm.Grid.UltraGrid.Rows[beginRow].Cells)
							{
								if (cell.Column.Key == "link")
								{
									links.Add(cell.Value.ToString());
									break;
								}
							}

							frm.Grid.UltraGrid.Rows[beginRow].Activated = true;
							beginRow++;
						}
					}), null);
				}
			}

			// Pause so the grid settles before returning.
			Thread.Sleep(500);
			return links;
		}

		/// <summary>Верификация вызова и возвращаемых от словаря данных. </summary>
		/// <param name="obj">Эскиз ячейки.</param>
		/// <param name="grid">Сетка.</param>
		/// <param name="column">Столбец.</param>
		private static void DictionaryCellVerify(ControlSchema2 obj, KSGrid2 grid, UltraGridColumn column)
		{
			// Every failure here is swallowed, so a failed verification leaves no trace for the
			// caller.
			try
			{
				//// Ячейки Простые и Перевести в KSDictionaryCell не верифицируются
				if ((obj.ControlDictionaryMethod != null)
					&& (((long)obj.Type & 770) != 770))
				{
					// Up to three attempts run, but only when the Type bits do not contain all
					// bits of 770. Setting i to 0 after the dictionary view opens ends the loop
					// early.
					for (int i = 3; i > 0; i--)
					{
						// With no active data row, the "Добавить строку" tool is clicked and the
						// first row is activated, so there is a row to edit.
						if ((grid.UltraGrid.ActiveRow == null) ||
							((grid.UltraGrid.ActiveRow != null) && (!grid.UltraGrid.ActiveRow.IsDataRow)))
						{
							Allabex.Core.Testing.Tools.TestingUtils.Clicking(Allabex.Core.Testing.Tools.TestingUtils.FindTool2(grid.ToolbarsManager, "Добавить строку"));
							Thread.Sleep(500);
							Allabex.Core.Testing.Tools.TestingUtils.SynchronizeActivate(grid.UltraGrid.Rows[0]);
						}

						if ((grid.UltraGrid.ActiveRow != null) && (grid.UltraGrid.ActiveRow.IsDataRow))
						{
							foreach (UltraGridCell cell in grid.UltraGrid.ActiveRow.Cells)
							{
								// Only the cell of the target column is used, and only if the
								// column is editable and the cell is not in the grid's
								// ProhibitedCellsForDictionaryCall set.
								if ((cell.Column == column) && (!column.IsReadOnly) && (!grid.ProhibitedCellsForDictionaryCall.Contains(cell)))
								{
									Allabex.Core.Testing.Tools.TestingUtils.IfTabPageThenActive(grid.UltraGrid);
									Allabex.Core.Testing.Tools.TestingUtils.Focused(grid.UltraGrid);
									Point location = Allabex.Core.Testing.Tools.TestingUtils.GetCellLocation(grid.UltraGrid, cell);
									// A location of (0, 0) means the cell could not be placed on
									// screen, so no click is made; otherwise a double click opens
									// the cell's dictionary.
									if ((location.X != 0) || (location.Y != 0))
									{
										MouseClick(location, MouseButtons.Left, true);
										Thread.Sleep(1000);

										////Это простой словарь
										if (IsSimpleDictionaryCell(obj.ControlDictionaryMethod.Items))
										{
											DocumentEditViewTest view = new DocumentEditViewTest();
											if (view.Opened)
											{
												// КБК обрабатывается отдельно, не верифицируется
												if (!IsKbkDictionaryCell(obj))
												{
													view.DictionaryVerify();
												}

												// Ending the loop here means one opened dictionary
												// counts as done; if no view opened, the next
												// attempt repeats the whole sequence.
												i = 0;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				////Ошибки нет
			}
		}

		/// <summary>Определение вызова простого словаря. </summary>
		/// <param name="functions">Массив функций.</param>
		/// <returns>True - словарь простой.</returns>
		private static bool IsSimpleDictionaryCell(IEnumerable<FunctionsFunction> functions)
		{
			////Все функции не равны getDocFilter и getDictRelBK
			return functions.All(function => (function.Name != "getDocFilter") && (function.Name != "getDictRelBK"));
		}

		/// <summary>Определение вызова КБК словаря. </summary>
		/// <param name="obj">Эскиз ячейки.</param>
		/// <returns>True - вызван словарь КБК.</returns>
		private static bool IsKbkDictionaryCell(ControlSchema2 obj)
		{
			// A single function makes the cell KBK when it is KBKSelect or getDictRelBK. With
			// several functions, the condition evaluation decides, and only a KBKSelect result
			// counts.
			FunctionsFunction[] functions = obj.ControlDictionaryMethod.Items;
			bool isKBK = functions.Any(function => function.Name == "KBKSelect") || functions.Any(function => function.Name == "getDictRelBK");
			if (isKBK && functions.Length > 1)
			{
				return GetFunctionFromCondition(obj) == "KBKSelect";
			}

			return isKBK;
		}

		/// <summary>
		/// Picks the function whose condition holds. Conditions are parsed as "{N.column}=value",
		/// with N a 1-based index into GridUtils.GetTables(obj). For example, "{2.kind}=1" reads
		/// column "kind" of table index 1 and compares each row's text with "1".
		/// </summary>
		private static string GetFunctionFromCondition(ControlSchema2 obj)
		{
			FunctionsFunction[] functions = obj.ControlDictionaryMethod.Items;
			string name = string.Empty;
			foreach (FunctionsFunction function in functions)
			{
				// Once name is set, later conditions are not evaluated.
				if ((function.Condition != null) && (string.IsNullOrEmpty(name)))
				{
					try
					{
						// A missing '=', a bad table index or an unknown column throws and skips
						// this function through continue.
						string[] sl = function.Condition.Split(new[] { "=" }, StringSplitOptions.None);
						string value = sl[1];
						int tableIndex = int.Parse(sl[0].Replace("{", string.Empty).Replace("}", string.Empty).Split(new[] { "." }, StringSplitOptions.None)[0]) - 1;
						string columnName = sl[0].Replace("{", string.Empty).Replace("}", string.Empty).Split(new[] { "." }, StringSplitOptions.None)[1];
						foreach (DataRow row in GridUtils.GetTables(obj)[tableIndex].Rows)
						{
							if (row[columnName] != null)
							{
								// Every row with a non-null value overwrites name, so the last
								// such row decides between this function and "next".
								name = row[columnName].ToString() == value ? function.Name : "next";
							}
						}
					}
					catch (Exception)
					{
						continue;
					}
				}
				else if (name == "next")
				{
					////Выбираем следующий по списку
					name = function.Name;
				}
			}

			// An empty string is returned when no condition could be evaluated, and "next" when
			// the last evaluated function failed with nothing after it. When a condition fails,
			// the following function is chosen whatever its own condition says.
			return name;
		}

		/// <summary>Метод установки значения в ячейку. </summary>
		/// <param name="document">Документ.</param>
		/// <param name="objControl">Контрол.</param>
		/// <param name="value">Требуемое значение.</param>
		private static void SetCellValue(this DocumentEditViewTest document, ControlSchema2 objControl, string value)
		{
			// Same column search as for dictionary checks (band 0, ColumnName or KeyColumnName),
			// but the value is typed into every matching visible, editable column.
			KSGrid2 grid = document.GetGrid(objControl.TableName) as KSGrid2;
			if (grid != null)
			{
				foreach (UltraGridColumn column in grid.UltraGrid.DisplayLayout.Bands[0].Columns)
				{
					if (string.Equals(column.Key, objControl.ColumnName, StringComparison.CurrentCultureIgnoreCase) ||
						string.Equals(column.Key, objControl.KeyColumnName, StringComparison.CurrentCultureIgnoreCase))
					{
						if (!column.Hidden && !column.IsReadOnly)
						{
							try
							{
								Allabex.Core.Testing.Tools.TestingUtils.IfTabPageThenActive(grid);
								// Up to three attempts; a row is added and the first row activated
								// when the grid has no active row.
								for (int i = 3; i > 0; i--)
								{
									if (grid.UltraGrid.ActiveRow == null)
									{
										Allabex.Core.Testing.Tools.TestingUtils.Clicking(Allabex.Core.Testing.Tools.TestingUtils.FindTool2(grid.ToolbarsManager, "Добавить строку"));
										Thread.Sleep(500);
										Allabex.Core.Testing.Tools.TestingUtils.SynchronizeActivate(grid.UltraGrid.Rows[0]);
									}

									// After one pass with an active row the loop ends, whether or
									// not a cell was written.
									if ((grid.UltraGrid.ActiveRow != null) && (grid.UltraGrid.Rows.Count > 0))
									{
										foreach (UltraGridCell cell in grid.UltraGrid.ActiveRow.Cells)
										{
											if ((cell.Column == column) && (!grid.ProhibitedCellsForDictionaryCall.Contains(cell)))
											{
												Thread.Sleep(500);
												Point location = Allabex.Core.Testing.Tools.TestingUtils.GetCellLocation(grid.UltraGrid, cell);
												Allabex.Core.Testing.Tools.TestingUtils.ActivateCell(grid.UltraGrid, cell);
												// Here both coordinates must be non-zero before
												// clicking, which is stricter than the check in
												// DictionaryCellVerify.
												if ((location.X != 0) && (location.Y != 0))
												{
													////Клик для вызова редактора ячейки
													Allabex.Core.Testing.Tools.TestingUtils.MouseClick(location, MouseButtons.Left, false);
													Thread.Sleep(1000);
													// The literal "RandomValue" asks for a random choice
													// from the cell's values. Any other text is typed
													// after a second click that puts the cell in edit
													// mode.
													if (value == "RandomValue")
													{
														Allabex.Core.Testing.Tools.TestingUtils.SynchronizeSelectRandomValue(cell);
													}
													else
													{
														Allabex.Core.Testing.Tools.TestingUtils.MouseClick(location, MouseButtons.Left, false);
														Allabex.Core.Testing.Tools.TestingUtils.Write(grid.UltraGrid, value, true);
													}
												}
											}
										}

										i = 0;
									}
								}
							}
							catch (Exception ex)
							{
							}
						}
					}
				}
			}
		}

		/// <summary>Метод получения кнопок из контрола. </summary>
		/// <param name="document">Форма.</param>
		/// <param name="key">Имя.</param>
		/// <returns>Кнопки.</returns>
		private static IEnumerable<UltraButton> GetButtons(this DocumentEditViewTest document, string key)
		{
			// A KSTextBox2 or KSMaskedEditor with buttons gives the result of
			// ControlButtons.Copy(); any other control, or a name that finds nothing, gives an
			// empty list.
			string name;
			Control control = document.GetControl(key, out name);
			List<UltraButton> buttons = new List<UltraButton>();
			if (control is KSTextBox2)
			{
				if (((KSTextBox2)control).ControlButtons.Count > 0)
				{
					buttons = ((KSTextBox2)control).ControlButtons.Copy();
				}
			}
			else if (control is KSMaskedEditor)
			{
				if (((KSMaskedEditor)control).ControlButtons.Count > 0)
				{
					buttons = ((KSMaskedEditor)control).ControlButtons.Copy();
				}
			}

			return buttons;
		}

		/// <summary>Проверка произошедших изменений с полем "Основание" и "Аналитика". </summary>
		/// <param name="document">Форма.</param>
		/// <param name="key">Имя.</param>
		private static void GetDictionaryValue(this DocumentEditViewTest document, string key)
		{
			// Each button whose name contains "dictionary" is clicked if it is visible and
			// enabled. The dictionary kind is then checked in order: simple, basis, analytic,
			// composite, tree select, and the first match decides how the opened form is handled.
			// A failed click skips all of this.
			foreach (UltraButton button in document.GetButtons(key))
			{
				if (button.Name.Contains("dictionary"))
				{
					Allabex.Core.Testing.Tools.TestingUtils.IfTabPageThenActive(button);
					if (button.Visible && button.Enabled && Clicking(button))
					{
						if (document.IsSimpleDictionary(document.ControlSchemas[key].ControlDictionaryMethod.Items))
						{
							// при вызове этой формы доступ к окну прерываем обработчиком Disposed из-за наличия макроса.
							// Обработчик, инициирует вызов для кнопки из Макроса
							if (!document.IsMacroExecuter(document.ControlSchemas[key].ControlDictionaryMethod.Items))
							{
								DocumentEditViewTest view = new DocumentEditViewTest();
								if (view.Opened)
								{
									view.DictionaryVerify();
								}
							}
						}
						else if (document.IsBasis(document.ControlSchemas[key].ControlDictionaryMethod.Items))
						{
							DocumentEditViewTest view = new DocumentEditViewTest();
							if (view.Opened)
							{
								Complete(view);
							}
						}
						else if (document.IsAnalytic(document.ControlSchemas[key].ControlDictionaryMethod.Items))
						{
							DocumentEditViewTest view = new DocumentEditViewTest();
							if (view.Opened)
							{
								view.EditDsCheckedVerify();
							}
						}
						else if (document.IsCompositeDictionary(document.ControlSchemas[key].ControlDictionaryMethod.Items))
						{
							CompositeDictionaryViewUITest view = new CompositeDictionaryViewUITest();
							if (view.Opened)
							{
								// The composite dictionary's value is read, then the dialog is
								// confirmed with OK.
								view.GetValue();
								view.ubOKQa.Clicking();
							}
						}
						else if (document.IsTreeSelectDictionary(document.ControlSchemas[key].ControlDictionaryMethod.Items))
						{
							DocumentEditViewTest view = new DocumentEditViewTest();
							if (view.Opened)
							{
								// The tree selection form is only closed; nothing is selected in
								// it.
								view.Close();
							}
						}
					}
				}
			}
		}

		/// <summary>Метод поиска родительской формы. </summary>
		/// <param name="control">Контрол для которого ищется родительская форма.</param>
		/// <returns>Родительская форма.</returns>
		private static Form GetParentForm(Control control)
		{
			// The walk starts at the control's parent, so the control itself is never returned.
			// Null is returned when no ancestor is a Form.
			Control parent = control.Parent;
			while (parent != null)
			{
				if (parent is Form)
				{
					break;
				}

				parent = parent.Parent;
			}

			return parent as Form;
		}

		/// <summary>Клик по контролу UltraButton. </summary>
		/// <param name="control">UltraButton.</param>
		/// <returns>True - клик по контролу совершен.</returns>
		public static bool Clicking(this UltraButton control)
		{
			// The parent form is found before the click, so the error-form check afterwards can be
			// limited to that form.
			Form frm = GetParentForm(control);
			bool exception = false;
			MainThreadSynchronizationContext.Send(new SendOrPostCallback((x) =>
			{
				try
				{
					// The click goes to the control's screen center; a control at screen (100,
					// 200) sized 80x24 is clicked at (140, 212).
					Point loc = control.PointToScreen(new Point());
					loc.X += (control.Width / 2);
					loc.Y += (control.Height / 2);

					// A center of (0, 0) is treated as a failure and no click is sent.
					if ((loc.X != 0) || (loc.Y != 0))
					{
						MouseClick(loc, MouseButtons.Left, false);
					}
					else
					{
						exception = true;
					}
				}
				catch (Exception ex)
				{
					exception = true;
				}
			}), null);

			// Error forms are checked after every attempt, whether it succeeded or failed.
			if (frm != null)
			{
				Allabex.Core.Testing.Tools.TestingUtils.FindErrorForm(frm);
			}
			else
			{
				Allabex.Core.Testing.Tools.TestingUtils.FindErrorForm();
			}

			// The 500 ms pause follows only a successful click; the result is true when a click
			// was sent.
			if (!exception)
			{
				Thread.Sleep(500);
			}

			return !exception;
		}

		/// <summary>Выполнить имитацию нажатия клавиши мыши. </summary>
		/// <param name="point">Точка.</param>
		/// <param name="button">Кнопка.</param>
		/// <param name="doubleClick">True - двойной клик.</param>
		public static void MouseClick(Point point, MouseButtons button, bool doubleClick)
		{
			// Coordinates are screen coordinates. Only the left button (single or double click)
			// and the right button send input; every other value does nothing.
			switch (button)
			{
				case MouseButtons.Left:
					{
						if (!doubleClick)
						{
							DevicesTools.MouseLeftButtonClick(point.X, point.Y);
						}
						else
						{
							DevicesTools.MouseLeftButtonDoubleClick(point.X, point.Y);
						}

						break;
					}

				case MouseButtons.Right:
					{
						DevicesTools.MouseRightButtonClick(point.X, point.Y);
						break;
					}

				case MouseButtons.Middle:
					{
						break;
					}

				case MouseButtons.XButton1:
					{
						break;
					}

				case MouseButtons.XButton2:
					{
						break;
					}

				case MouseButtons.None:
					{
						break;
					}

				default:
					{
						break;
					}
			}
		}

		/// <summary>Ввод случайного символа в контрол. </summary>
		/// <param name="document">Документ.</param>
		/// <param name="name">Имя.</param>
		private static void Write(this DocumentEditViewTest document, string name)
		{
			// res receives the control's display name, used only in the progress message.
			string res;
			Control control = document.GetControl(name, out res);

			// When no control matches the name, nothing is written and no message is sent.
			if (control != null)
			{
				ProcessUtils.SendProcessInfo($"Заполняем поле \"{res}\" произвольным текстом.");

				Allabex.Core.Testing.Tools.TestingUtils.Write(control, 256);
			}
		}
	}
}
