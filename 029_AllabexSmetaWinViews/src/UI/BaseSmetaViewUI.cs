/*
 * Implements a base for estimate editor views hosted in a nested form. The toolbar's SAVE button
 * doubles as the dirty flag, and a trailing "*" in the title mirrors it. Saving is split in two:
 * SaveChanges fires a Saving event, and OnOutcomeSaved later applies the result, closing the view
 * if the save began from a close request. AskForSave prompts the user and passes the question on
 * to a nested child view. A search toolbar wired to an UltraTree lets typed keys, Return/F3, arrow
 * keys and two buttons walk through matching nodes.
 */
using Allabex.Core;
using Allabex.Core.Utils;
using Allabex.Core.Views.Events;
using Allabex.Core.WinViews.Abstract.WinHostContainer;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainObjects.SaveResults;
using Allabex.Smeta.Views.UI.Abstract;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Smeta.WinViews.Utils;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Allabex.Smeta.WinViews.UI
{
	/// <summary>
	/// Subclasses supply edit-mode exit, tree-activate subscriptions and the child form; Configure
	/// must run before SetEditState, which throws without a toolbar manager.
	/// </summary>
	public class BaseSmetaViewUI : NestedFormView, IOutcomeSavedView, IBaseSmetaView
	{
		private UltraToolbarsManager m_toolbarManager;
		/// <summary>
		/// Set when the user chose to save while closing, so OnOutcomeSaved closes the view after a
		/// successful save.
		/// </summary>
		private bool m_closing;
		/// <summary>
		/// True only while the host MDI form is closing; SaveChanges then builds a result in place
		/// instead of raising Saving.
		/// </summary>
		private bool m_needForegroundSave;
		private BaseSmetaSaveResult m_saveResultForeground;
		private TextBoxTool m_textBoxTool;
		private NodeSearcher m_nodeSearcher;
		/// <summary>
		/// When false, SetEditState does nothing, so neither the SAVE button nor the title asterisk
		/// changes.
		/// </summary>
		private bool m_isEdit = true;

		protected BaseSmetaViewUI()
		{
		}

		protected bool IsEdit
		{
			get { return m_isEdit; }
			set { m_isEdit = value; }
		}

		protected bool DisableRefresh { get; set; }

		public virtual bool IsNewOutcome()
		{
			return false;
		}

		public void Configure(UltraToolbarsManager ultraToolbarsManager)
		{
			m_toolbarManager = ultraToolbarsManager;
			ToolbarUtils.Configure(ultraToolbarsManager, Text, false);
			ultraToolbarsManager.ToolClick += toolbarsManager_ToolClick;
			// Starts in the unchanged state; a new outcome also has REFRESH disabled until
			// OnOutcomeSaved re-enables it after the first successful save.
			SetEditState(false);
			if (IsNewOutcome())
			{
				SetEnable("REFRESH", false);
			}
		}

		private void toolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "SAVE":
					SaveChanges();
					break;
				case "REFRESH":
					{
						// Skipped entirely when DisableRefresh is set; otherwise asks only if
						// there are unsaved edits, and clears the edit state before the reload is
						// requested.
						if (!DisableRefresh && (!HaveChanges || ChooseBox.Show("Все несохраненные данные будут потеряны. Продолжить?", "Внимание", ChooseBoxButtons.Yes_No, ChooseIcons.Question) == ChooseBoxDialogResult.Yes))
						{
							SetEditState(false);
							FireReloading(new ReloadingViewEventArgs(null, null));
						}
					}
					break;
				case "IMPORT":
					{
						if (HaveChanges)
						{
							ChooseBox.Show("Есть несохраненные данные, импорт невозможен", "Внимание", ChooseIcons.Stop);
						}
					}

					break;
				case "EXIT":
					CloseViewAsync();
					break;
			}
		}

		protected virtual void SubscribeToTreeActivate()
		{
		}

		protected virtual void UnsubscribeFromTreeActivate()
		{
		}

		public bool HaveChanges
		{
			// Dirty state is read from the toolbar: true only if a SAVE tool exists and is both
			// visible and enabled, so a view with a hidden SAVE never reports changes.
			get { return m_toolbarManager != null && m_toolbarManager.Tools.Exists("SAVE") && m_toolbarManager.Tools["SAVE"].SharedProps.Visible && m_toolbarManager.Tools["SAVE"].SharedProps.Enabled; }
		}

		public virtual ChooseBoxDialogResult AskForSave()
		{
			// Pending cell or node edits are committed first so they count toward HaveChanges.
			if (ExitFromEditMode())
			{
				ControlUtils.EndEdit(ActiveControl);
			}

			// The caption drops the last title character, the "*" that SetEditState appends
			// whenever it enables SAVE. With no changes the answer is No without any prompt.
			var result = HaveChanges ? ChooseBox.Show(string.Format("Сохранить изменения в \"{0}\"'?", Text.Substring(0, Text.Length - 1)), Allabex.Core.ApplicationContext.Current.ConnectionSettings.ComplexName, ChooseBoxButtons.Yes_No_Cancel, ChooseIcons.Stop) : ChooseBoxDialogResult.No;

			if (result == ChooseBoxDialogResult.Yes)
			{
				m_closing = true;
				SaveChanges();
				// Retry signals that a foreground save during MDI shutdown came back with a
				// nonzero ErrorID.
				if (m_needForegroundSave && m_saveResultForeground != null && m_saveResultForeground.ErrorID != 0)
				{
					return ChooseBoxDialogResult.Retry;
				}
			}
			// Unless this view answered "Cancel", the nested child view is asked as well, and any
			// answer other than "No" from the child replaces this view's result.
			WinHostContainer childForm = result != ChooseBoxDialogResult.Cancel ? GetChildForm() : null;
			if (childForm != null)
			{
				IBaseSmetaView baseSmetaView = childForm.Controls.OfType<IBaseSmetaView>().FirstOrDefault();
				if (baseSmetaView != null)
				{
					ChooseBoxDialogResult childResult = baseSmetaView.AskForSave();
					if (childResult != ChooseBoxDialogResult.No)
					{
						result = childResult;
					}
				}
			}

			return result;
		}

		protected override async System.Threading.Tasks.Task OnFormViewClosingAsync(FormClosingEventArgs e)
		{
			// Only a user close asks about saving. Yes also cancels the close, because the save
			// completes later and OnOutcomeSaved then closes the view itself. Retry and Cancel
			// keep the view open.
			m_needForegroundSave = e.CloseReason == CloseReason.MdiFormClosing;
			if (e.CloseReason == CloseReason.UserClosing)
			{
				ChooseBoxDialogResult result = AskForSave();
				e.Cancel = result == ChooseBoxDialogResult.Yes || result == ChooseBoxDialogResult.Retry || result == ChooseBoxDialogResult.Cancel;
			}
			await System.Threading.Tasks.Task.CompletedTask;
		}

		public virtual bool ExitFromEditMode()
		{
			return true;
		}

		/// <summary>
		/// Ends any active edit before saving so the latest typed value is included.
		/// </summary>
		public virtual void SaveChanges()
		{
			if (ExitFromEditMode())
			{
				ControlUtils.EndEdit(ActiveControl);
			}

			if (m_needForegroundSave)
			{
				m_saveResultForeground = new BaseSmetaSaveResult();
			}
			else
			{
				FireSaving(new SavingViewEventArgs());
			}
		}

		protected virtual WinHostContainer GetChildForm()
		{
			return null;
		}

		public virtual void SetEditState(bool edited)
		{
			// Views that are not editable leave the toolbar and title untouched.
			if (!IsEdit)
			{
				return;
			}

			if (m_toolbarManager == null)
			{
				throw new Exception("Не задан менеджер панелей инструментов с кнопкой сохранения.");
			}

			// If SAVE is absent or hidden, the title keeps its current form.
			if (!SetEnable("SAVE", edited))
			{
				return;
			}

			SetText(edited);
		}

		private void SetText(bool edited)
		{
			// Title changes must happen on the control's thread, so off-thread callers are
			// marshalled through Invoke.
			if (InvokeRequired)
			{
				Action<bool> actionDelegate = SetTextInternal;
				Invoke(actionDelegate, new object[] { edited });
				return;
			}
			SetTextInternal(edited);
		}

		private void SetTextInternal(bool edited)
		{
			// Idempotent: "Smeta" becomes "Smeta*", and a second call with true leaves "Smeta*"
			// unchanged; false strips exactly one trailing "*".
			if (edited && !Text.EndsWith("*"))
			{
				Text += "*";
			}
			else if (!edited && Text.EndsWith("*"))
			{
				Text = Text.Substring(0, Text.Length - 1);
			}
		}

		/// <summary>
		/// Returns whether the tool exists and is visible; hidden tools are never enabled or
		/// disabled.
		/// </summary>
		private bool SetEnable(string key, bool enable)
		{
			if (m_toolbarManager.Tools.Exists(key) && m_toolbarManager.Tools[key].SharedProps.Visible)
			{
				m_toolbarManager.Tools[key].SharedProps.Enabled = enable;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true only for a successful save that does not close the view. On error, only
		/// SmetaSaveResult instances carry a report to display.
		/// </summary>
		public virtual bool OnOutcomeSaved(BaseSmetaSaveResult saveResult)
		{
			if (saveResult != null)
			{
				if (saveResult.ErrorID == 0)
				{
					SetEditState(false);
					if (m_closing)
					{
						// The close that triggered this save was cancelled earlier, so the view
						// closes now and false tells the caller it is gone.
						CloseViewAsync();
						return false;
					}
					SetEnable("REFRESH", true);
				}
				else
				{
					var smetaSaveResult = saveResult as SmetaSaveResult;
					if (smetaSaveResult != null)
					{
						ShowLogicErrors(smetaSaveResult);
					}
				}
			}
			return saveResult != null && saveResult.ErrorID == 0;
		}

		public void ShowLogicErrors(SmetaSaveResult saveResult)
		{
			// The dialog appears only when the report table has rows; its DESCRIPTION column is
			// shown under a localized header.
			if (saveResult.ReportOutputTable != null && saveResult.ReportOutputTable.Rows.Count > 0)
			{
				var formSelect = new FormSelect(saveResult.ReportOutputTable, new Dictionary<string, string> { { "DESCRIPTION", "Описание ошибки" } }, new List<string>(), false) { Text = "Ошибки" };
				formSelect.UltraToolbarsManager.Visible = false;
				formSelect.ShowDialog();
			}
		}

		/// <summary>
		/// Only UltraTree controls are handled here; any other control type is ignored.
		/// </summary>
		public void AdditionalToolClick(Control control, string toolKey)
		{
			var tree = control as UltraTree;
			if (tree != null)
			{
				ToolClickTree(tree, toolKey);
			}
		}

		public static void ToolClickGrid(UltraGrid grid, string action)
		{
			switch (action)
			{
				// MARK and MARK_ALL behave the same on grids, and both invert keys share Inverse.
				case "MARK":
				case "MARK_ALL":
					grid.SelectAll();
					break;
				case "MARK_TOP":
					grid.GridCheckFromStartTillCurrent();
					break;
				case "MARK_REST":
					grid.GridCheckFromCurrentTillEnd();
					break;
				case "MARK_BETWEEN":
					grid.GridCheckBetweenSelected();
					break;
				case "UNMARK":
					grid.GridUnSelectAll();
					break;
				case "MARK_INVERT2":
				case "MARK_INVERT":
					grid.Inverse();
					break;
				case "EXPAND":
					grid.ExpandAll();
					break;
				case "COLLAPSE":
					grid.CollapseAll();
					break;
				case "FILTER":
					{
						if (grid.ActiveCell != null)
						{
							// Filters the grid by the active cell's current value; without an
							// active cell nothing happens.
							grid.SetFilter(grid.ActiveCell.Value);
						}
					}

					break;
			}
		}

		public static void ToolClickTree(UltraTree tree, string toolKey)
		{
			switch (toolKey)
			{
				case "COLLAPSE":
					tree.CollapseAll();
					break;
				case "EXPAND":
					tree.ExpandAll();
					break;
				case "MARK":
					// On trees MARK inverts every node's check state rather than checking all of
					// them.
					tree.InvertCheckStateAll();
					break;
				case "UNMARK":
					tree.SetCheckStateAll(CheckState.Unchecked);
					break;
				case "MARK_CHILD":
					{
						// Checks the active node and all of its descendants; nothing happens
						// without an active node.
						if (tree.ActiveNode != null)
						{
							tree.ActiveNode.CheckedState = CheckState.Checked;
							tree.ActiveNode.SetCheckStateAllChild(CheckState.Checked);
						}
					}

					break;
			}
		}

		public void ConfigureSearch(UltraTree tree, UltraToolbarsManager toolbarsManager)
		{
			if (toolbarsManager == null)
			{
				throw new Exception("Не задан менеджер панелей инструментов");
			}

			var textBoxTool = new TextBoxTool("SEARCH_TEXT") { SharedPropsInternal = { ToolTipText = "Введите условие для поиска" } };
			// The box is as wide as the dock container less a fixed 69.
			textBoxTool.SharedPropsInternal.Width = toolbarsManager.DockWithinContainer.Width - 69;
			toolbarsManager.Tools.Add(textBoxTool);

			var buttonFindDown = toolbarsManager.CreateButtonTool("SEARCH_DOWN", "Найти следующее", "down", false);
			var buttonFindUp = toolbarsManager.CreateButtonTool("SEARCH_UP", "Найти предыдущее", "up", false);

			buttonFindUp.ToolClick += ButtonFind_ToolClick;
			buttonFindDown.ToolClick += ButtonFind_ToolClick;

			var searchToolbar = new UltraToolbar("SearchToolbar") { Text = "Панель поиска" };
			toolbarsManager.Toolbars.Add(searchToolbar);
			searchToolbar.Tools.AddToolRange(new[] { textBoxTool.Key, buttonFindDown.Key, buttonFindUp.Key });

			// Built-in keyboard search is turned off so tree_KeyPress can route typed characters
			// into the search box instead.
			tree.AllowKeyboardSearch = false;
			tree.KeyPress += tree_KeyPress;
			tree.KeyDown += tree_KeyDown;

			// Each view keeps its own search box, so the tree handlers and ButtonFind_ToolClick
			// use this view's box.
			m_textBoxTool = (TextBoxTool)searchToolbar.Tools["SEARCH_TEXT"];
			m_textBoxTool.ToolKeyDown += textBoxTool_ToolKeyDown;
			// The tree is stored in the toolbar's Tag so each handler can recover it from the
			// toolbar.
			searchToolbar.Tag = tree;
			textBoxTool.ToolValueChanged += SearchText_ToolValueChanged;

			m_nodeSearcher = new NodeSearcher();
		}

		/// <summary>
		/// Uses the manager passed to Configure, so Configure must be called first or the overload
		/// throws.
		/// </summary>
		public void ConfigureSearch(UltraTree tree)
		{
			ConfigureSearch(tree, m_toolbarManager);
		}

		private void textBoxTool_ToolKeyDown(object sender, ToolKeyEventArgs e)
		{
			var textBoxTool = (TextBoxTool)sender;
			var tree = (UltraTree)textBoxTool.ToolbarsManager.Toolbars["SearchToolbar"].Tag;
			switch (e.KeyCode)
			{
				// Searches forward from the active node and keeps the box in edit mode so typing
				// can continue; with no match, the start node stays active.
				case Keys.Return:
				case Keys.F3:
					e.Handled = true;
					string textToFind = textBoxTool.Text;
					UltraTreeNode startdSearchNode = tree.ActiveNode;

					// Tree-activate handlers are detached while search moves the active node and
					// restored afterwards, so search navigation does not trigger them.
					UnsubscribeFromTreeActivate();
					var foundNode = m_nodeSearcher.FindByText(startdSearchNode, textToFind, true);

					tree.ActivateNode(foundNode ?? startdSearchNode);
					SubscribeToTreeActivate();

					textBoxTool.IsInEditMode = true;
					break;
				case Keys.Escape:
					e.Handled = true;
					tree.Focus();
					break;
				case Keys.Up:
				// Up and Down reuse the button handler with the matching button as sender and null
				// event args, which that handler never reads.
				case Keys.Down:
					e.Handled = true;
					ToolBase toolPrevNext = textBoxTool.ToolbarsManager.Toolbars["SearchToolbar"].Tools[e.KeyData == Keys.Up ? "SEARCH_UP" : "SEARCH_DOWN"];
					ButtonFind_ToolClick(toolPrevNext, null);
					break;
			}
		}

		private void ButtonFind_ToolClick(object sender, ToolClickEventArgs e)
		{
			var button = (ButtonTool)sender;
			var tree = (UltraTree)m_textBoxTool.ToolbarsManager.Toolbars["SearchToolbar"].Tag;
			var textToFind = m_textBoxTool.Text;
			var sertdNode = tree.ActiveNode;

			UnsubscribeFromTreeActivate();
			// The button key sets the direction: SEARCH_DOWN searches forward, SEARCH_UP backward.
			var foundNode = m_nodeSearcher.FindByText(sertdNode, textToFind, true, button.Key == "SEARCH_DOWN");

			tree.ActivateNode(foundNode ?? sertdNode);
			SubscribeToTreeActivate();
		}

		private void SearchText_ToolValueChanged(object sender, ToolEventArgs e)
		{
			var textBoxEdit = (TextBoxTool)sender;
			var tree = (UltraTree)textBoxEdit.ToolbarsManager.Toolbars["SearchToolbar"].Tag;

			// An empty tree disables both buttons and returns before handlers are detached, so
			// nothing needs restoring.
			if (tree.Nodes.Count == 0)
			{
				textBoxEdit.ToolbarsManager.Tools["SEARCH_DOWN"].SharedProps.Enabled = false;
				textBoxEdit.ToolbarsManager.Tools["SEARCH_UP"].SharedProps.Enabled = false;
				return;
			}

			var textToFind = textBoxEdit.Text;
			UltraTreeNode startSearchNode = tree.Nodes[0];
			UltraTreeNode startdActivateNode = tree.ActiveNode;

			UnsubscribeFromTreeActivate();
			// Incremental search always starts at the first root node, unlike the button and key
			// searches, which start at the active node.
			var foundNode = m_nodeSearcher.FindByText(startSearchNode, textToFind, false);
			// Empty text counts as a success, so clearing the box restores the normal colour and
			// re-enables the buttons.
			var enable = foundNode != null || string.IsNullOrEmpty(textToFind);
			var color = Color.LightCoral;

			var app = textBoxEdit.SharedProps.AppearancesSmall.AppearanceOnToolbar;
			var app2 = textBoxEdit.SharedProps.AppearancesLarge.AppearanceOnToolbar;
			// Both small and large appearances and their hot-track variants turn light coral when
			// nothing matches.
			app2.BackColor = app.BackColor = textBoxEdit.SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.BackColor = textBoxEdit.SharedProps.AppearancesLarge.HotTrackAppearanceOnToolbar.BackColor = enable ? Color.Empty : color;

			textBoxEdit.ToolbarsManager.Tools["SEARCH_DOWN"].SharedProps.Enabled = enable;
			textBoxEdit.ToolbarsManager.Tools["SEARCH_UP"].SharedProps.Enabled = enable;

			tree.ActivateNode(foundNode ?? startdActivateNode);
			SubscribeToTreeActivate();
		}

		private void tree_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Accepts backspace, letters and digits, and codes 33 to 126. For example '-' is
			// appended, while space and control keys are ignored.
			if (!(e.KeyChar == '\b' || Char.IsLetterOrDigit(e.KeyChar)) && (e.KeyChar <= ' ' || e.KeyChar >= 127))
			{
				return;
			}

			if (m_textBoxTool != null)
			{
				if (e.KeyChar == '\b')
				{
					if (!string.IsNullOrEmpty(m_textBoxTool.Text))
					{
						m_textBoxTool.Text = m_textBoxTool.Text.Substring(0, m_textBoxTool.Text.Length - 1);
					}
				}
				else
				{
					m_textBoxTool.Text += e.KeyChar;
				}
			}
		}

		private void tree_KeyDown(object sender, KeyEventArgs e)
		{
			// With an empty search box the arrow keys keep their normal tree navigation.
			if (string.IsNullOrEmpty(m_textBoxTool.Text))
			{
				return;
			}

			// While search text exists, Up and Down jump to the previous or next match instead of
			// the adjacent node.
			if (e.KeyData == Keys.Down || e.KeyData == Keys.Up)
			{
				e.Handled = true;
				ToolBase toolPrevNext = m_textBoxTool.ToolbarsManager.Toolbars["SearchToolbar"].Tools[e.KeyData == Keys.Up ? "SEARCH_UP" : "SEARCH_DOWN"];
				ButtonFind_ToolClick(toolPrevNext, null);
			}
		}
	}
}
