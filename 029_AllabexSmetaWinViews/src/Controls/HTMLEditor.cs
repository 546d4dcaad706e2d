/*
 * Hosts a WinForms WebBrowser whose MSHTML document is put into design mode, so the control works
 * as a rich-text HTML editor with an Infragistics toolbar. The ToolbarsManager getter builds the
 * toolbar lazily, and Configure touches it first, then wires the toolbar, size combo and key
 * handlers. OnLoad writes the stored text into a blank page and turns editing on. Toolbar clicks
 * either go to the table helpers or pass the tool key straight to ExecCommand, and the
 * content-changing paths raise DataChanged. UnsubscribeHandlers, called from Dispose, detaches the
 * same handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.WinViews.Forms.HtmlEditor;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Core.WinViews.Controls;
using mshtml;

namespace Allabex.Smeta.WinViews.Controls
{

	/// <summary>
	/// Редактор Html
	/// </summary>
	public class HTMLEditor : UserControl
	{
		/// <summary>
		/// Width in pixels given to each column of a new table (3 columns give width 300). The
		/// column insert and delete helpers also add or subtract it from the table width.
		/// </summary>
		private const int TABLE_NEW_COLUMN_WIDTH = 100;
		
		/// <summary>
		/// Клавиатуры которые выодятся из режима редактирования
		/// </summary>
		private readonly List< Keys > m_noEditKeys = new List< Keys >()
		{
			Keys.None,
			Keys.F1,
			Keys.F2,
			Keys.F3,
			Keys.F4,
			Keys.F5,
			Keys.F6,
			Keys.F7,
			Keys.F8,
			Keys.F9,
			Keys.F10,
			Keys.F11,
			Keys.F12,
			Keys.NumLock,
			Keys.Capital,
			Keys.Scroll,
			Keys.Pause,
			Keys.Menu,
			Keys.ControlKey,
			Keys.ShiftKey,
			Keys.Escape,
			Keys.Apps,
			Keys.LWin,
			Keys.RWin,
			Keys.Print,
			Keys.Snapshot,
			Keys.Left,
			Keys.Right,
			Keys.Up,
			Keys.Down,
			Keys.Prior,
			Keys.Next,
			Keys.Home,
			Keys.End,
			Keys.BrowserHome,
			Keys.BrowserRefresh,
			Keys.BrowserForward,
			Keys.BrowserBack,
			Keys.BrowserFavorites,
			Keys.BrowserStop,
			Keys.BrowserSearch,
			Keys.Sleep,
			Keys.Snapshot,
			Keys.Play,
			Keys.Zoom,
			Keys.LaunchApplication1,
			Keys.LaunchApplication2,
			Keys.LaunchMail,
			Keys.MediaNextTrack,
			Keys.MediaStop,
			Keys.MediaPreviousTrack,
			Keys.MediaPlayPause,
			Keys.VolumeUp,
			Keys.VolumeMute,
			Keys.VolumeDown
		};

		#region Instance fields

		/// <summary>
		/// Cache for the lazily built toolbar manager. It stays null until the ToolbarsManager
		/// getter first runs, and that getter then reuses it on every later call.
		/// </summary>
		private UltraToolbarsManager m_toolbarsManager;
		/// <summary>
		/// Non-null only once OnLoad or the Html setter has obtained an MSHTML document and set
		/// designMode on it. The Html setter reads it to tell whether the editor is already live.
		/// </summary>
		private IHTMLDocument2 m_document;
		/// <summary>
		/// HTML handed to Configure or the Html setter. OnLoad writes it into the page, and a null
		/// or empty value becomes an empty html/body page.
		/// </summary>
		private string m_text;

		#endregion

		#region Designer control fields

		/// <summary>
		/// Обязательная переменная конструктора
		/// </summary>
		private IContainer components;

		#endregion

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public HTMLEditor()
		{
			// Необходимо для поддержки конструктора компонентов
			InitializeComponent();
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="text">Текст на отображение</param>
		public HTMLEditor(string text)
		{
			// Необходимо для поддержки конструктора компонентов
			InitializeComponent();
			// Only this constructor calls Configure. With the default constructor the host must
			// call Configure itself, or no toolbar clicks, size changes or key presses are
			// handled.
			Configure(text);
		}

		/// <summary>
		/// Конфигурация
		/// </summary>
		/// <param name="text">Текст</param>
		public void Configure(string text)
		{
			// Stored rather than written now, because the browser document does not exist until
			// OnLoad navigates to a blank page.
			m_text = text;
			// Reading ToolbarsManager here runs its lazy getter, so the whole toolbar is built
			// before ToolbarUtils.Configure receives it.
			ToolbarUtils.Configure(ToolbarsManager, "Редактор", false);

			// Tool keys double as MSHTML command names in the click handler, so this one
			// subscription serves every button and menu item.
			ToolbarsManager.ToolClick += ToolbarsManager_ToolClick;
			SizeCombo.SelectionChanged += SizeCombo_SelectionChanged;
			// PreviewKeyDown on the browser is the only place typed edits are noticed for raising
			// DataChanged.
			Browser.PreviewKeyDown += Browser_PreviewKeyDown;
		}

		#region Overridden members

		/// <summary>
		///     Загрузка формы
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no live browser document to write into, so defaults and
			// content are set only at run time.
			if (!DesignMode)
			{
				(ToolbarsManager.Tools[ "FONT_LIST" ] as FontListTool).Value = "Times New Roman";
				// Items carry DataValue 1 to 7 from InitializeComponent. The value is compared as
				// a string, so the item whose value is 3 becomes the default size. If no such item
				// exists the combo is left unselected.
				ValueListItem item = SizeCombo.Items.OfType< ValueListItem >().FirstOrDefault(i => i.DataValue.ToString() == "3");
				if (item != null)
				{
					SizeCombo.SelectedItem = item;
				}

				// A null or empty stored text still produces a document with a body, so design
				// mode has something to edit.
				string html = string.IsNullOrEmpty(m_text) ? "<html><body></body></html>" : m_text;
				// Navigating to about:blank gives the WebBrowser a Document object that Write can
				// fill. AllowNavigation is false, so this is the only page it loads.
				Browser.Navigate("about:blank");
				HtmlDocument doc = Browser.Document;
				// If the document is not available yet, nothing is written, m_document stays null,
				// and a later Html set falls back to DocumentText.
				if (doc != null)
				{
					doc.Write(html);
					m_document = doc.DomDocument as IHTMLDocument2;
					if (m_document != null)
					{
						// Setting designMode to "On" makes the whole page editable by the user,
						// which every ExecCommand call and table helper relies on.
						m_document.designMode = "On";
					}

					// Runs after the write so imagedata elements in the loaded text are found and
					// their local files are turned into inline data URIs.
					LoadImages();
				}
			}

			base.OnLoad(e);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Менеджер тулбаров
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// The manager and all tools are created only on the first read. Later reads,
				// including the one in UnsubscribeHandlers, return the same instance.
				if (m_toolbarsManager == null)
				{
					KSToolbarsManager toolbarsManager = ToolbarUtils.CreateToolbarsManager(this, false);
					UltraToolbar toolbar = ToolbarUtils.CreateToolbar(toolbarsManager, "UltraToolbar");
					// The font list is created directly rather than through ToolbarUtils so its
					// ToolValueChanged can be hooked. OnLoad looks it up again by the key
					// FONT_LIST.
					FontListTool fontList = new FontListTool("FONT_LIST");
					toolbarsManager.Tools.Add(fontList);
					toolbar.Tools.Add(fontList);
					fontList.SharedProps.Caption = "Шрифт";
					fontList.ToolValueChanged += fontList_ToolValueChanged;
					((ComboBoxTool)fontList).DropDownStyle = DropDownStyle.DropDown;

					// SizeCombo is hosted inside the toolbar as a control container, so
					// InitializeComponent must have created it before this getter first runs.
					ToolbarUtils.CreateControlContainerTool(toolbarsManager, "FONT_SIZES", "Размер шрифта", SizeCombo, true);
					ToolbarUtils.SetSeparator(ToolbarUtils.CreateButtonTool(toolbarsManager, "Print", "Печать", "print", true, false));
					ToolbarUtils.SetSeparator(ToolbarUtils.CreateButtonTool(toolbarsManager, "BACK_COLOR", "Цвет фона", "CellColor", true, false));
					ToolbarUtils.CreateButtonTool(toolbarsManager, "FORE_COLOR", "Цвет текста", "font_color", true, false);

					// Edit popup holding select all, cut, copy and paste. The button keys match
					// MSHTML command names that the default branch of the click handler executes.
					PopupMenuTool pmEdit = ToolbarUtils.SetText(ToolbarUtils.CreatePopupTool(toolbarsManager, "EDIT", "Правка", null, false, true));
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "SelectAll", "Выделить все", null, false, false), Shortcut.CtrlA);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Cut", "Вырезать", "cut", false, false), Shortcut.CtrlX);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Copy", "Копировать", "copy", false, false), Shortcut.CtrlC);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Paste", "Вставить", "paste", false, false), Shortcut.CtrlV);
					ToolbarUtils.AddTools(pmEdit, new[] { "SelectAll", "Cut", "Copy", "Paste" });

					// Puts a separator before Cut inside the popup, splitting SelectAll from the
					// clipboard commands.
					ToolbarUtils.SetSeparator(pmEdit.Tools[ "Cut" ]);

					// Formatting, alignment, indent, list and undo/redo buttons. Their keys are
					// passed unchanged to ExecCommand, so renaming a key changes which editor
					// command runs.
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Bold", "Жирный", "font_style_bold", true, true), Shortcut.CtrlB);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Italic", "Курсив", "font_style_k", true, false), Shortcut.CtrlI);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Underline", "Подчеркнутый", "font_style_und", true, false), Shortcut.CtrlU);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "JustifyLeft", "Выравнивание по левому краю", "AlignLeft", true, true), Shortcut.CtrlL);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "JustifyCenter", "Выравнивание по центру", "AlignCenter", true, false), Shortcut.CtrlE);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "JustifyRight", "Выравнивание по правому краю", "AlignRight", true, false), Shortcut.CtrlR);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "JustifyFull", "Выравнивание по ширине", "AlignFull", true, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "Indent", "Увеличить отступ", "increase_indent", true, true);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "Outdent", "Уменьшить отступ", "decrease_indent", true, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "InsertUnorderedList", "Добавить список", "bulleted_list", true, true);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "InsertOrderedList", "Добавить нумерованный список", "numbered_list", true, false);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Undo", "Отменить", "undo", true, true), Shortcut.CtrlZ);
					ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(toolbarsManager, "Redo", "Повторить", "redo", true, false), Shortcut.CtrlY);

					// The Table popup itself is also clickable. The click handler treats a click
					// on it like InsertTable.
					PopupMenuTool pmTable = ToolbarUtils.CreatePopupTool(toolbarsManager, "Table", "Таблица", "table", true, true);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "InsertTable", "Вставить таблицу", null, false, false);

					PopupMenuTool pmRow = ToolbarUtils.CreatePopupTool(toolbarsManager, "TableRow", "Строка", null, false, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "TableRowInsertBefore", "Вставить строку сверху", null, false, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "TableRowInsertAfter", "Вставить строку снизу", null, false, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "TableRowDelete", "Удалить строку", null, false, false);

					PopupMenuTool pmColumn = ToolbarUtils.CreatePopupTool(toolbarsManager, "TableColumn", "Столбец", null, false, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "TableColumnInsertBefore", "Вставить столбец слева", null, false, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "TableColumnInsertAfter", "Вставить столбец справа", null, false, false);
					ToolbarUtils.CreateButtonTool(toolbarsManager, "TableColumnDelete", "Удалить столбец", null, false, false);

					// Menu structure: Table holds InsertTable plus the Row and Column submenus,
					// and each submenu holds its insert-before, insert-after and delete items.
					pmTable.Tools.AddTool("InsertTable");
					pmTable.Tools.AddTool("TableRow");
					pmTable.Tools.AddTool("TableColumn");

					pmRow.Tools.AddTool("TableRowInsertBefore");
					pmRow.Tools.AddTool("TableRowInsertAfter");
					pmRow.Tools.AddTool("TableRowDelete");

					pmColumn.Tools.AddTool("TableColumnInsertBefore");
					pmColumn.Tools.AddTool("TableColumnInsertAfter");
					pmColumn.Tools.AddTool("TableColumnDelete");

					// Assigned only after every tool is added, so a failure part way leaves the
					// cache null and the next read rebuilds.
					m_toolbarsManager = toolbarsManager;
				}

				return m_toolbarsManager;
			}
		}

		/// <summary>
		/// Текст на отображение
		/// </summary>
		public string Html
		{
			get
			{
				// Reads back whatever the browser currently holds, including the user's edits made
				// in design mode.
				return Browser.DocumentText;
			}
			// The setter keeps m_text in step so a later OnLoad writes the same text; once the
			// editor is loaded the text is written into a new document and designMode is set
			// again.
			set
			{
				m_text = value;
				if (m_document != null && Browser.Document != null)
				{
					// OpenNew(true) replaces the current document. Design mode does not carry over
					// to the new one, which is why it is set again below.
					HtmlDocument doc = Browser.Document.OpenNew(true);
					doc.Write(value ?? string.Empty);
					m_document = doc.DomDocument as IHTMLDocument2;
					if (m_document != null)
					{
						m_document.designMode = "On";
					}
				}
				else
				{
					// Before load, DocumentText only seeds the browser. OnLoad later overwrites
					// the page with m_text, which has already been updated above.
					Browser.DocumentText = value;
				}
			}
		}

		#endregion

		#region Control events handlers

		#region UltraToolbarsManager

		/// <summary>
		/// Обработка выбора элемента меню
		/// </summary>
		private void ToolbarsManager_ToolClick( object sender, ToolClickEventArgs e )
		{
			// May be null if the page is not loaded yet. Each branch checks it before touching the
			// document, except the table helpers, which check for themselves.
			HtmlDocument document = Browser.Document;
			switch (e.Tool.Key)
			{
				case "BACK_COLOR":
					using (ColorDialog conDlg = new ColorDialog())
					{
						if (conDlg.ShowDialog() == DialogResult.OK && document != null)
						{
							// ColorTranslator.ToHtml turns the chosen colour into an HTML colour
							// string such as #FF0000, which MSHTML's BackColor command accepts.
							// Cancelling the dialog leaves the selection unchanged.
							document.ExecCommand("BackColor", false, ColorTranslator.ToHtml(conDlg.Color));
						}
					}
					break;
					
				case "FORE_COLOR":
					using( ColorDialog conDlg = new ColorDialog() )
					{
						if (conDlg.ShowDialog() == DialogResult.OK && document != null)
						{
							document.ExecCommand("ForeColor", false, ColorTranslator.ToHtml(conDlg.Color));
						}
					}
					break;

				// Clicking the Table popup header and its InsertTable item both open the
				// insert-table dialog.
				case "Table":
				case "InsertTable":
					InsertTable();
 					// The table branches return rather than break. Each helper raises DataChanged
 					// itself when it actually changes the document.
 					return;

				case "TableRowInsertBefore":
					TableRowInsert(true);
					return;

				case "TableRowInsertAfter":
					TableRowInsert(false);
					return;

				case "TableRowDelete":
					TableRowDelete();
					return;

				case "TableColumnInsertBefore":
					TableColumnInsert(true);
					return;

				case "TableColumnInsertAfter":
					TableColumnInsert(false);
					return;

				case "TableColumnDelete":
					TableColumnDelete();
					return;

				// These keys only open submenus, so a click on them does nothing.
				case "TableColumn":
				case "TableRow":
					break;

				default:
					if (document != null)
					{
						try
						{
							// The tool key is used as the command name, for example Bold,
							// JustifyCenter or Undo. Any exception from ExecCommand is swallowed,
							// so an unsupported command simply has no effect.
							document.ExecCommand(e.Tool.Key, false, null);
						}
						catch
						{
							
						}
						// Pasted content may contain imagedata elements pointing at local files.
						// Re-running LoadImages replaces them with inline images.
						if( String.Equals( "Paste", e.Tool.Key, StringComparison.InvariantCultureIgnoreCase ) )
						{
							LoadImages();
						}
					}
					break;
			}
		}

		/// <summary>
		/// В списке шрифтов выбераем шрифт
		/// </summary>
		private void fontList_ToolValueChanged( object sender, ToolEventArgs e )
		{
			// An empty or null value is skipped so ExecCommand is not given an empty font name.
			// The name is applied to the current selection via the FontName command.
			string font = ((ComboBoxTool)(FontListTool)e.Tool).Value.ToString();
			HtmlDocument document = Browser.Document;
			if( !string.IsNullOrEmpty(font) && document != null)
			{
				document.ExecCommand("FontName", false, font);
			}
		}

		#endregion

		#region SizeCombo

		/// <summary>
		/// Applies the chosen size to the selection. The combo's DataValue 1 to 7 is sent as a
		/// string to the FontSize command, which uses the HTML font sizes 1 to 7.
		/// </summary>
		private void SizeCombo_SelectionChanged(object sender, EventArgs e)
		{
			ValueListItem item = ((UltraComboEditor)sender).SelectedItem;
			HtmlDocument document = Browser.Document;
			if (item != null && document != null)
			{
				string size = item.DataValue.ToString();
				document.ExecCommand("FontSize", false, size);
			}
		}

		#endregion
		
		#region Browser

		/// <summary>
		/// Загрузка изображений
		/// </summary>
		private void LoadImages()
		{
			HtmlDocument document = Browser.Document;
			if (document != null)
			{
				// Looks for imagedata elements, as found in pasted or loaded markup that uses
				// v:imagedata. If there are none the document is not rewritten at all.
				HtmlElementCollection colls = document.GetElementsByTagName("imagedata");
				if (colls.Count == 0)
				{
					return;
				}

				// The src values are collected first because the document is rewritten from a
				// string afterwards, and the element collection would no longer match it.
				List<string> paths = new List<string>();
				for (int i = 0; i < colls.Count; i++)
				{
					string path = colls[ i ].GetAttribute("src");
					paths.Add(path);
				}

				string html = Html;

				for (int i = 0; i < paths.Count; i++)
				{
					string path = paths[ i ];
					string locPath = path.Replace("file:///", string.Empty);

					if (File.Exists(locPath))
					{
						Image image = Image.FromFile(locPath);
						FileInfo info = new FileInfo(locPath);
						// Picks the encoder whose FilenameExtension list contains the upper-cased
						// extension. For example .png becomes .PNG, which is found in the PNG
						// encoder's *.PNG entry. An unknown extension leaves the path as it is.
						ImageCodecInfo encoderInfo = ImageCodecInfo.GetImageEncoders().FirstOrDefault(e => e.FilenameExtension.Contains(info.Extension.ToUpper()));
						if (encoderInfo != null)
						{
							using (MemoryStream ms = new MemoryStream())
							{
								image.Save(ms, new ImageFormat(encoderInfo.FormatID));
								string str = Convert.ToBase64String(ms.ToArray());
								// Builds a data URI from the extension without its dot, for
								// example data:image/png;base64, followed by the encoded bytes.
								string newPath = string.Format("data:image/{0};base64, {1}", info.Extension.Replace(".", string.Empty), str);
								// Every occurrence of the original path is swapped for the data
								// URI, and v:imagedata tags are renamed to img so the browser
								// shows them as ordinary images.
								html = html.Replace(path, newPath).Replace("v:imagedata", "img");
							}
						}
					}
				}

				// Writes the rewritten HTML back into the current document. This is the step that
				// makes the image changes visible.
				document.Write(html);
			}
		}

		#endregion

		#endregion

		#region Edit content

		/// <summary>
		/// Вставить таблицу
		/// </summary>
		private void InsertTable()
		{
			HtmlDocument document = Browser.Document;
			if (document != null)
			{
				using (TableInsertForm form = new TableInsertForm())
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						// Rows, columns and border width come from the dialog. CreateTable returns
						// a detached element, and only its OuterHtml is inserted here.
						HtmlElement tableElement = CreateTable(document, form.RowsCount, form.ColumnsCount, form.BorderWidth);
						if (tableElement != null)
						{
							IHTMLSelectionObject sel = ((IHTMLDocument2)document.DomDocument).selection;
							// With a text selection or caret, the table HTML is pasted at that
							// range. With a control selection, such as a selected image or table,
							// the selected element's common parent is replaced by the table.
							if (!sel.type.Equals("Control", StringComparison.InvariantCultureIgnoreCase))
							{
								IHTMLTxtRange range = sel.createRange() as IHTMLTxtRange;
								if (range != null)
								{
									range.pasteHTML(tableElement.OuterHtml);
								}
							}
							else
							{
								IHTMLControlRange range = sel.createRange() as IHTMLControlRange;
								if (range != null)
								{
									range.commonParentElement().outerHTML = tableElement.OuterHtml;
								}
							}
							// DataChanged is raised only if a table was actually built. Cancelling
							// the dialog or a failed CreateTable raises nothing.
							OnDataChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Вставить строку в таблице
		/// </summary>
		/// <param name="insertBefore"></param>
		private void TableRowInsert(bool insertBefore)
		{
			HtmlDocument document = Browser.Document;
			if (document != null)
			{
				IHTMLSelectionObject sel = ((IHTMLDocument2)document.DomDocument).selection;
				if (!sel.type.Equals("Control", StringComparison.InvariantCultureIgnoreCase))
				{
					IHTMLTxtRange range = sel.createRange() as IHTMLTxtRange;
					if (range != null)
					{
						IHTMLElement parent = range.parentElement();
						// The caret's parent must be the cell itself or the row. Text wrapped in
						// another element inside a cell gives neither, and nothing is inserted.
						IHTMLTableRow row = (parent is IHTMLTableCell ? parent.parentElement : parent) as IHTMLTableRow;
						if( row != null )
						{
							IHTMLTableSection section = ((IHTMLElement)row).parentElement as IHTMLTableSection;
							if( section != null )
							{
								// Inserts at the current row's index within its section for above,
								// or one past it for below. For example, with the caret in row 2,
								// the new row goes to index 2 or 3.
								IHTMLTableRow newRow = section.insertRow(insertBefore ? row.sectionRowIndex : row.sectionRowIndex + 1) as IHTMLTableRow;
								if( newRow != null)
								{
									// The new row gets as many empty cells as the current row, so
									// it lines up with it but copies no spans or styles.
									int count = row.cells.length;
									for( int i = 0; i < count; i++ )
									{
										newRow.insertCell(i);
									}
								}

								OnDataChanged();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Удалить строку из таблицы
		/// </summary>
		private void TableRowDelete()
		{
			HtmlDocument document = Browser.Document;
			if (document != null)
			{
				IHTMLSelectionObject sel = ((IHTMLDocument2)document.DomDocument).selection;
				if (!sel.type.Equals("Control", StringComparison.InvariantCultureIgnoreCase))
				{
					IHTMLTxtRange range = sel.createRange() as IHTMLTxtRange;
					if (range != null)
					{
						IHTMLElement parent = range.parentElement();
						IHTMLTableRow row = (parent is IHTMLTableCell ? parent.parentElement : parent) as IHTMLTableRow;
						if (row != null)
						{
							IHTMLTableSection section = ((IHTMLElement)row).parentElement as IHTMLTableSection;
							if (section != null)
							{
								// Removes the caret's row from its section by its section-relative
								// index. The rest of the table and the other sections are left
								// untouched.
								section.deleteRow(row.sectionRowIndex);

								OnDataChanged();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Вставить столбец в таблице
		/// </summary>
		/// <param name="insertBefore">Вствить колоку справа/слева</param>
		private void TableColumnInsert(bool insertBefore)
		{
			HtmlDocument document = Browser.Document;
			if (document != null)
			{
				IHTMLSelectionObject sel = ((IHTMLDocument2)document.DomDocument).selection;
				if (!sel.type.Equals("Control", StringComparison.InvariantCultureIgnoreCase))
				{
					IHTMLTxtRange range = sel.createRange() as IHTMLTxtRange;
					if (range != null)
					{
						IHTMLElement parent = range.parentElement();
						// Accepts the caret directly in a cell or in an element one level inside
						// it. Deeper nesting finds no cell and the method does nothing.
						IHTMLTableCell cell = parent as IHTMLTableCell ?? parent.parentElement as IHTMLTableCell;
						if( cell != null )
						{
							IHTMLTableRow row = ((IHTMLElement)cell).parentElement as IHTMLTableRow;
							if (row != null)
							{
					
								// The column index is relative to the caret's row. Before uses the
								// cell's own index, after uses the next index.
								int newColumnIndex = insertBefore ? cell.cellIndex : cell.cellIndex + 1;
								// Sums the rendered widths of the cells left of the insertion
								// point to get a pixel offset. Rows with different cell layouts
								// are matched against this offset instead of the index.
								int colOffsetWidth = 0;
								for (int i = 0; i < newColumnIndex; i++)
								{
									IHTMLTableCell curCell = row.cells.item(null, i) as IHTMLTableCell;
									if (curCell != null)
									{
										colOffsetWidth += ((IHTMLElement)curCell).offsetWidth;
									}
								}

								IHTMLTableSection section = ((IHTMLElement)row).parentElement as IHTMLTableSection;
								if (section != null)
								{
									// One target cell index per row of the section. The caret's
									// row keeps the index computed above, and the other rows are
									// mapped by width.
									int[] newCellindexes = new int[section.rows.length];
									int rowindex = row.sectionRowIndex;
									newCellindexes[rowindex] = newColumnIndex;
									foreach (IHTMLTableRow sectionRow in section.rows)
									{
										if (sectionRow.sectionRowIndex != rowindex)
										{
											int newCellIndex = 0;
											int count = sectionRow.cells.length;
											// Walks cells while the running width stays within the
											// offset and picks the index after the last cell that
											// fits. For example, with offset 200 and cells 150,
											// 100, 100: after the first cell the width is 150 and
											// the index is 1; after the second it is 250, the
											// index stays 1 and the loop stops.
											for (int width = 0, i = 0; i < count && width <= colOffsetWidth; i++)
											{

												IHTMLTableCell curCell = sectionRow.cells.item(null, i) as IHTMLTableCell;
												if (curCell != null)
												{
													width += ((IHTMLElement)curCell).offsetWidth;
												}
												newCellIndex = width <= colOffsetWidth ? i + 1 : i;

											}

										    newCellindexes[ sectionRow.sectionRowIndex ] = newCellIndex;
										}
									}

									// The section's parent is the table element. Its width
									// attribute and style width grow by one column width, so the
									// new column gets room.
									IHTMLElement wrap = (section as IHTMLElement).parentElement;
									if (wrap != null)
									{
										// A missing width attribute is read as 0 here, so the
										// table ends up exactly one column width wide.
										int width = Convert.ToInt32(wrap.getAttribute("width", 0));
										width += TABLE_NEW_COLUMN_WIDTH;
										wrap.setAttribute("width", width, 1);
										wrap.style.width = width;
									}

									// Cells are inserted only after all indexes are computed.
									// Inserting earlier would change the offsetWidth values used
									// to map the other rows.
									foreach( IHTMLTableRow sectionRow in section.rows )
									{
										sectionRow.insertCell(newCellindexes[ sectionRow.sectionRowIndex ]);
									}

									OnDataChanged();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Удалить столбец из таблице
		/// </summary>
		private void TableColumnDelete()
		{
			HtmlDocument document = Browser.Document;
			if (document != null)
			{
				IHTMLSelectionObject sel = ((IHTMLDocument2)document.DomDocument).selection;
				if (!sel.type.Equals("Control", StringComparison.InvariantCultureIgnoreCase))
				{
					IHTMLTxtRange range = sel.createRange() as IHTMLTxtRange;
					if (range != null)
					{
						IHTMLElement parent = range.parentElement();
						IHTMLTableCell cell = parent as IHTMLTableCell ?? parent.parentElement as IHTMLTableCell;
						if (cell != null)
						{
							IHTMLTableRow row = ((IHTMLElement)cell).parentElement as IHTMLTableRow;
							if (row != null)
							{

								// The same width-offset mapping as column insert, but based on the
								// left edge of the caret's cell.
								int columnIndex = cell.cellIndex;
								int colOffsetWidth = 0;
								for (int i = 0; i < columnIndex; i++)
								{
									IHTMLTableCell curCell = row.cells.item(null, i) as IHTMLTableCell;
									if (curCell != null)
									{
										colOffsetWidth += ((IHTMLElement)curCell).offsetWidth;
									}
								}

								IHTMLTableSection section = ((IHTMLElement)row).parentElement as IHTMLTableSection;
								if (section != null)
								{
									int[] newCellindexes = new int[section.rows.length];
									int rowindex = row.sectionRowIndex;
									newCellindexes[rowindex] = columnIndex;
									foreach (IHTMLTableRow sectionRow in section.rows)
									{
										if (sectionRow.sectionRowIndex != rowindex)
										{
											int newCellIndex = 0;
											int count = sectionRow.cells.length;
											// Keeps the index of the cell whose right edge first
											// passes the offset, or the last cell. For example,
											// with offset 100 and cells 60, 80, 90: the width
											// reaches 60 at index 0 and 140 at index 1, so cell 1
											// is deleted.
											for (int width = 0, i = 0; i < count && width <= colOffsetWidth; i++)
											{

												IHTMLTableCell curCell = sectionRow.cells.item(null, i) as IHTMLTableCell;
												if (curCell != null)
												{
													width += ((IHTMLElement)curCell).offsetWidth;
												}
												newCellIndex = i;

											}

											
										    newCellindexes[ sectionRow.sectionRowIndex ] = newCellIndex;
										}
									}

									IHTMLElement wrap = (section as IHTMLElement).parentElement;
									if (wrap != null)
									{
										int width = Convert.ToInt32(wrap.getAttribute("width", 0));
										// Shrinks the table by one column width, mirroring the
										// growth applied when a column is inserted.
										width -= TABLE_NEW_COLUMN_WIDTH;
										wrap.setAttribute("width", width, 1);
										wrap.style.width = width;
									}

									// Each row loses the cell at its own mapped index. This runs
									// only after every index has been computed from the unmodified
									// layout.
									foreach (IHTMLTableRow sectionRow in section.rows)
									{
										sectionRow.deleteCell(newCellindexes[sectionRow.sectionRowIndex]);
									}

									OnDataChanged();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Добавление нового стиля или изменение существующего
		/// </summary>
		/// <param name="styleName">Имя стиля</param>
		/// <param name="value">Значение</param>
		private void ModifyStyle(string styleName, string value)
		{
			HtmlDocument document = Browser.Document;
			if (document == null)
			{
				return;
			}

			// Names are turned into class selectors, so table_border1 is matched and added as
			// .table_border1.
			if (!styleName.StartsWith("."))
			{
				styleName = "." + styleName;
			}

			IHTMLDocument2 doc = document.DomDocument as IHTMLDocument2;
			if (doc != null)
			{
				// Only the first style sheet is examined: a rule with a matching selector,
				// compared case-insensitively, gets its whole cssText replaced. Otherwise the rule
				// is appended at that sheet's end. Either way the method returns after this first
				// sheet.
				foreach (IHTMLStyleSheet sheet in doc.styleSheets)
				{
					for (int i = 0, count = sheet.rules.length; i < count; i++)
					{
						IHTMLStyleSheetRule rule = sheet.rules.item(i);
						if (rule != null && rule.selectorText.Equals(styleName, StringComparison.InvariantCultureIgnoreCase))
						{
							rule.style.cssText = value;
							return;
						}
					}

					sheet.addRule(styleName, value, sheet.rules.length);
					return;
				}
				// Reached only when the document has no style sheet at all. A new sheet is created
				// and the rule becomes its first entry.
				doc.createStyleSheet(string.Empty, 0).addRule(styleName, value, 0);
			}
		}

		/// <summary>
		/// Создать таблицу
		/// </summary>
		private HtmlElement CreateTable( HtmlDocument document, int rows, int columns, int borderWidth )
		{
			// Styles are keyed by border width, so tables with the same width share one pair of
			// rules. For example, width 2 gives .table_border2 and .tableCell_border2.
			string tableStyleName = string.Format("table_border{0}", borderWidth);
			// The table draws only its right and bottom borders, and each cell draws only its left
			// and top. Together they form a grid without doubled lines between cells.
			string tableStyleValue = string.Format("border-left: none; border-top: none; border-right: windowtext {0}px solid; border-bottom: windowtext {0}px solid;", borderWidth );
			ModifyStyle(tableStyleName, tableStyleValue);

			string tdStyleName = string.Format("tableCell_border{0}", borderWidth);
			string tdStyleValue = string.Format("border-left: windowtext {0}px solid; border-top: windowtext {0}px solid; border-right: none; border-bottom: none", borderWidth);
			ModifyStyle(tdStyleName, tdStyleValue);
		
			HtmlElement table = document.CreateElement("table");
			// Any failed element creation abandons the whole table with null, which InsertTable
			// treats as nothing to insert.
			if (table == null)
			{
				return null;
			}

			HtmlElement tbody = document.CreateElement("tbody");
			if (tbody == null)
			{
				return null;
			}

			table.AppendChild(tbody);
			for (int i = 0; i < rows; i++ )
			{
				HtmlElement tr = document.CreateElement("tr");
				if(tr == null)
				{
					return null;
				}

				tbody.AppendChild(tr);
				for (int j = 0; j < columns; j++)
				{
					HtmlElement td = document.CreateElement("td");
					if (td == null)
					{
						return null;
					}
					td.SetAttribute("class", tdStyleName);
					tr.AppendChild(td);
				}
			}
			// The overall width is columns times the column constant. For example, 4 columns give
			// width "400", written with invariant culture digits.
			int tableWidth = columns*TABLE_NEW_COLUMN_WIDTH;
			table.SetAttribute("width", tableWidth.ToString(CultureInfo.InvariantCulture));
			// Zero padding and spacing let the cell borders meet the table borders directly,
			// completing the single-line grid.
			table.SetAttribute("cellpadding", "0");
			table.SetAttribute("cellspacing", "0");
			table.SetAttribute("class", tableStyleName);
			return table;
		}

		/// <summary>
		/// Single point where DataChanged is raised. The table helpers and key handler call it
		/// after a change, and nothing is raised when no handler is attached.
		/// </summary>
		private void OnDataChanged()
		{
			if (DataChanged != null)
			{
				DataChanged(this, new EventArgs());
			}
		}

		private void Browser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Ctrl+X, Ctrl+V and Ctrl+Z change content, so they raise DataChanged straight away.
			// Other Ctrl combinations continue to the key-list check below.
			if (e.Modifiers == Keys.Control)
			{
				if (e.KeyCode == Keys.X ||
					e.KeyCode == Keys.V ||
					e.KeyCode == Keys.Z)
				{
					OnDataChanged();
					return;
				}
			}

			// Navigation, function, modifier, media and similar keys in m_noEditKeys do not edit
			// text, so no change is reported for them.
			if( m_noEditKeys.Contains( e.KeyCode ) )
			{
				return;
			}

		    // Any remaining key is assumed to edit the document. The event fires before the
		    // browser processes the key.
		    OnDataChanged();
		}

		#endregion
		#region Dispose/Unsubscribe

		/// <summary>
		/// Освобождение использованных ресурсов.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are detached only on explicit disposal, not on finalization.
				UnsubscribeHandlers();
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Detaches everything Configure and the toolbar getter subscribed. Calling it before
		/// Configure still works, because reading ToolbarsManager builds the toolbar first.
		/// </summary>
		public void UnsubscribeHandlers()
		{
			ToolbarsManager.ToolClick -= ToolbarsManager_ToolClick;
			// The font list is looked up by key and type-checked, so a toolbar without it is
			// skipped quietly.
			if (ToolbarsManager.Tools.Exists("FONT_LIST"))
			{
				FontListTool fontList = ToolbarsManager.Tools[ "FONT_LIST" ] as FontListTool;
				if (fontList != null)
				{
					fontList.ToolValueChanged -= fontList_ToolValueChanged;
				}
			}

			SizeCombo.SelectionChanged -= SizeCombo_SelectionChanged;
			Browser.PreviewKeyDown -= Browser_PreviewKeyDown;

			Browser.Parent = null; // чтобы заработала сборка
			SvodToolbarUtils.ClearResources(ToolbarsManager);
		}

		#endregion
		#region Component Designer generated code

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте 
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.Browser = new System.Windows.Forms.WebBrowser();
			this.SizeCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			((System.ComponentModel.ISupportInitialize)(this.SizeCombo)).BeginInit();
			this.SuspendLayout();
			// 
			// Browser
			// 
			this.Browser.AllowNavigation = false;
			this.Browser.AllowWebBrowserDrop = false;
			this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Browser.Location = new System.Drawing.Point(0, 0);
			this.Browser.MinimumSize = new System.Drawing.Size(20, 20);
			this.Browser.Name = "Browser";
			this.Browser.ScriptErrorsSuppressed = true;
			this.Browser.Size = new System.Drawing.Size(640, 480);
			this.Browser.TabIndex = 8;
			this.Browser.IsWebBrowserContextMenuEnabled = false;
			// 
			// SizeCombo
			// 
			this.SizeCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			valueListItem1.DataValue = 1;
			valueListItem1.DisplayText = "1";
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			valueListItem2.DataValue = 2;
			valueListItem2.DisplayText = "2";
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			valueListItem3.DataValue = 3;
			valueListItem3.DisplayText = "3";
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			valueListItem4.DataValue = 4;
			valueListItem4.DisplayText = "4";
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			valueListItem5.DataValue = 5;
			valueListItem5.DisplayText = "5";
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			valueListItem6.DataValue = 6;
			valueListItem6.DisplayText = "6";
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			valueListItem7.DataValue = 7;
			valueListItem7.DisplayText = "7";
			this.SizeCombo.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7});
			this.SizeCombo.Location = new System.Drawing.Point(3, 6);
			this.SizeCombo.Name = "SizeCombo";
			this.SizeCombo.Size = new System.Drawing.Size(53, 21);
			this.SizeCombo.TabIndex = 7;
			// 
			// HTMLEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Browser);
			this.Controls.Add(this.SizeCombo);
			this.Name = "HTMLEditor";
			this.Size = new System.Drawing.Size(640, 480);
			((System.ComponentModel.ISupportInitialize)(this.SizeCombo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Public, so hosts can reach the underlying WebBrowser directly. The Html property reads
		/// and writes through it.
		/// </summary>
		public WebBrowser Browser;
		/// <summary>
		/// Hosted in the toolbar by the ToolbarsManager getter rather than shown on its own. Its
		/// items 1 to 7 feed the FontSize command.
		/// </summary>
		private UltraComboEditor SizeCombo;

		#endregion

		/// <summary>
		/// Raised after toolbar table edits, edit keystrokes and Ctrl+X, Ctrl+V or Ctrl+Z. Plain
		/// ExecCommand buttons such as Bold or colour changes do not raise it.
		/// </summary>
		public event EventHandler DataChanged;
	}
}
