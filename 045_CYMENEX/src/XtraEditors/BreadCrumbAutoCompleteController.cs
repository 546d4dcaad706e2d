/*
 * Turns each key press in a breadcrumb editor into one autocomplete step. ProcessAutoSearchChar
 * filters the key and predicts the text the editor will hold after it. ProcessAutoSearchCharCore
 * then has the calculator refresh the shared state object, rebuilds the suggestions when that
 * state is dirty, and opens or refreshes the popup. OnProcessKeyCore decides whether the predicted
 * text is written to EditValue. The controller owns one state object and one calculator; Dispose
 * resets and releases both and clears the owner.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
	public class BreadCrumbAutoCompleteController : IDisposable
	{
		private static readonly char SpaceChar = ' ';
		/// <summary>
		/// Keys.Back is 8, the same '\b' that the state and the calculator compare against.
		/// </summary>
		private static readonly char BackSpaceChar = (char)Keys.Back;

		private BreadCrumbEdit owner;

		private BreadCrumbAutoCompleteState state;
		private BreadCrumbAutoCompleteStateCalculator stateCalculator;


		public BreadCrumbAutoCompleteController(BreadCrumbEdit owner)
		{
			this.owner = owner;
			// Both objects come from virtual factories that read the owner, so owner must be
			// assigned before these two calls.
			this.state = CreateStateObject();
			this.stateCalculator = CreateStateCalculator();
		}


		protected virtual BreadCrumbAutoCompleteState CreateStateObject()
		{
			return new BreadCrumbAutoCompleteState(this.owner.Properties);
		}

		protected virtual BreadCrumbAutoCompleteStateCalculator CreateStateCalculator()
		{
			return new BreadCrumbAutoCompleteStateCalculator(this.Owner);
		}


		protected BreadCrumbAutoCompleteStateCalculator StateCalculator
		{
			get { return stateCalculator; }
		}

		public virtual void ProcessAutoSearchChar(KeyPressEventArgs e)
		{
			// Read-only editors and suppressed validation get no autocomplete, and the key is left
			// to the text box.
			if (owner.Properties.ReadOnly || owner.IsInstantValidationSuppressed)
			{
				return;
			}

			if (!AcceptChar(e))
			{
				return;
			}

			// The text is predicted before the text box applies the key, so every later check sees
			// the result of this key.
			string editText = GetEditText(e);

			ProcessAutoSearchCharCore(editText, e);
		}

		public virtual void ProcessAutoSearchCharCore(string editText, KeyPressEventArgs e)
		{
			// The state is passed by ref so the calculator works on the controller's own field.
			StateCalculator.CalcState(editText, e.KeyChar, ref state);

			if (!State.IsReady)
			{
				// A state that is not ready lacks a node or match data. If the text mismatches and
				// the evaluator resolves that mismatch, processing continues. Otherwise only an
				// open popup is refiltered and the key is left to the text box.
				if (!State.Data.IsNotMatch || !ProcessMismatch(State.Data, editText))
				{
					RefreshPopupIfOpen();
					return;
				}
				// SetNode marks the state dirty when the node changes, so the suggestion list
				// below is rebuilt.
				State.SetNode(Owner.SelectedNode);
			}

			Owner.AutoSearchText = State.EditText;

			if (State.IsDirty)
			{
				Owner.Properties.InitAutoCompleteItems(State.Node);
			}

			if (!Owner.IsPopupOpen)
			{
				Owner.ShowPopup();
			}
			else
			{
				RefreshPopup();
			}

			// When the key is handled here, the predicted text is written directly. Setting
			// e.Handled keeps the text box from inserting the character a second time.
			if (OnProcessKeyCore())
			{
				UpdateEditValue(editText);
				e.Handled = true;
			}

			// Clearing the flag means the next key rebuilds suggestions only if the node changes
			// again.
			State.ResetDirty();

			Owner.LayoutChanged();
		}

		private void RefreshPopupIfOpen()
		{
			if (Owner.IsPopupOpen)
			{
				RefreshPopup();
			}
		}

		private void RefreshPopup()
		{
			// Without a BreadCrumbPopupForm no filter is applied, and only the owner's refresh
			// runs.
			BreadCrumbPopupForm popup = Owner.GetPopupEditForm();
			if (popup != null)
			{
				popup.SetFilter(State.EditText);
			}

			Owner.RefreshPopup();
		}

		protected bool ProcessMismatch(BreadCrumbValidationData data, string editText)
		{
			var evaluator = BreadCrumbTreeEvaluator.CreateDefaultEvaluator(Owner.Properties);
			return evaluator.ProcessMismatch(Owner.SelectedNode, data, editText);
		}

		/// <summary>
		/// The modification is bracketed by the Before/AfterModifiedByUser calls. The caret then
		/// goes to the calculator's position, for example one left of the old caret after a
		/// backspace.
		/// </summary>
		protected void UpdateEditValue(string editText)
		{
			Owner.BeforeModifiedByUser();
			Owner.EditValue = editText;
			Owner.AfterModifiedByUser();

			Owner.InnerEditorSelectionStart = State.CaretPos;
		}

		protected virtual bool OnProcessKeyCore()
		{
			// The checks are not exclusive, and the key counts as handled if any of them acts. The
			// separator and exact-path checks cannot both hold for one text, because only one
			// requires a trailing separator.
			bool retValue = false;

			if (State.KeyChar == BackSpaceChar)
			{
				OnProcessBackSpaceKey();
				retValue = true;
			}

			if (State.IsKeySeparator(Owner.Properties.PathSeparator) && OnProcessSeparatorKey())
			{
				retValue = true;
			}

			if (State.IsExactPath(Owner.Properties.PathSeparator) && OnProcessExactPath())
			{
				retValue = true;
			}

			if (State.ForceEditValue)
			{
				retValue = true;
			}

			return retValue;
		}

		/// <summary>
		/// A typed separator commits the path and closes the popup at once. It then loads the new
		/// node's children and shows them as fresh suggestions, and it always reports the key as
		/// handled.
		/// </summary>
		protected virtual bool OnProcessSeparatorKey()
		{
			Owner.ClosePopup(PopupCloseMode.Immediate);
			Owner.SetPathInternal(State.EditText);

			BreadCrumbNode node = Owner.SelectedNode;
			if (node != null)
			{
				node.EnsureRaiseNodePopulate();
				// IMPORTANT: Refresh the popup collection
				Owner.Properties.InitAutoCompleteItems(node);
				Owner.ShowPopup();

				ResetCaret();
			}

			return true;
		}

		protected virtual void ResetCaret()
		{
			Owner.ResetCaret();
			// The caret goes to the end of the control text: a text of length 9 gives a caret of
			// 9.
			State.SetCaretPos(((Control)Owner).Text.Length);
		}

		protected virtual bool OnProcessExactPath()
		{
			// With the popup closed there is no suggestion to commit, so the key is not handled
			// here.
			if (!Owner.IsPopupOpen)
			{
				return false;
			}

			Owner.ClosePopup(PopupCloseMode.Normal);
			Owner.SetPathInternal(State.EditText);

			ResetCaret();

			return true;
		}

		protected virtual void OnProcessBackSpaceKey()
		{
			// This acts only while a popup list item is highlighted, and the selection is cleared
			// afterwards.
			BreadCrumbPopupFormBase form = Owner.PopupForm;
			if (form == null || form.ListBox.SelectedIndex == -1)
			{
				return;
			}

			// Forcing the InnerType to the current editText, 
			// Otherwise the popupList will synch with the older editText
			// when moving up or down from an invalid path (i.e directly from keyboard input)
			Owner.EditValue = State.EditText;

			Owner.PopupForm.ListBox.SelectedIndex = -1;
		}

		/// <summary>
		/// The order matters. Backspace is a control character and would be rejected below if it
		/// were not accepted first. Space is refused in Select mode while the pointer hovers over a
		/// node.
		/// </summary>
		protected virtual bool AcceptChar(KeyPressEventArgs e)
		{
			if (!Owner.Properties.AllowPathValidation)
			{
				return false;
			}

			// char pass as first
			if (e.KeyChar == BackSpaceChar)
			{
				return true;
			}

			// disable SPACE key when node 
			if (e.KeyChar == SpaceChar && Owner.Properties.BreadCrumbMode == BreadCrumbMode.Select)
			{
				if (Owner.ViewInfo.HotNode?.Node != null)
				{
					return false;
				}
			}

			if (Char.IsControl(e.KeyChar))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Example with text "abc" and no selection: typing 'x' at caret 1 gives "axbc". Backspace
		/// at caret 2 removes index 1 and gives "ac". Backspace at caret 3 (the end) falls to
		/// Substring and gives "ab". At caret 0, or with a selection, the text only loses its
		/// selection.
		/// </summary>
		protected internal string GetEditText(KeyPressEventArgs e)
		{
			char keyChar = e.KeyChar;

			int selStart = Owner.InnerEditorSelectionStart;

			if (Owner.Properties.CharacterCasing != CharacterCasing.Normal)
			{
				keyChar = Owner.Properties.CharacterCasing == CharacterCasing.Lower ? Char.ToLower(e.KeyChar) : Char.ToUpper(e.KeyChar);
			}

			// The selected range is removed first, so typing replaces the selection at its start
			// position.
			string text = ClearSelection(((Control)Owner).Text);

			if (keyChar == BackSpaceChar)
			{
				if (selStart == 0)
				{
					return text;
				}

				if (Owner.InnerEditorSelectionLength > 0)
				{
					return text;
				}

				if (selStart > 0 && selStart < Owner.InnerEditorTextLength)
				{
					return text.Remove(Owner.InnerEditorSelectionStart - 1, 1);
				}

				return text.Substring(0, Math.Max(0, text.Length - 1));
			}

			return text.Insert(Owner.InnerEditorSelectionStart, keyChar.ToString());
		}

		protected TextBoxMaskBox MaskBox
		{
			get
			{
				return Owner.MaskBoxInternal;
			}
		}

		/// <summary>
		/// Reads the control text when a selection exists: "abcdef" with start 2 and length 3 gives
		/// "abf".
		/// </summary>
		protected string ClearSelection(string editText)
		{
			int start = Owner.InnerEditorSelectionStart;
			int length = Owner.InnerEditorSelectionLength;

			if (length == 0)
			{
				return editText;
			}

			return ((Control)Owner).Text.Remove(start, length);
		}

		public virtual bool CanProcessAutoSearchText
		{
			get
			{
				return true;
			}
		}

		public virtual bool AllowAutoSearchSelectionLength
		{
			get
			{
				return false;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The references are dropped whether or not disposing is true, so the controller cannot be
		/// used afterwards.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (State != null)
				{
					State.Reset();
				}

				if (StateCalculator != null)
				{
					StateCalculator.Dispose();
				}
			}
			owner = null;
			state = null;
			stateCalculator = null;
		}

		public BreadCrumbEdit Owner
		{
			get { return owner; }
		}

        public BreadCrumbAutoCompleteState State
        {
            get { return state; }
        }
    }
}
