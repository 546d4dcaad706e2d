/*
 * Fills the shared state from a predicted text. It matches the text against the node tree,
 * resolves the current node from the match kind, and records the key, text, force flag and caret
 * position. It also marks the state dirty when IsParentOf holds for the selected node's parent, so
 * suggestions are rebuilt even when the node reference is unchanged.
 */
using System;

namespace CYMENEX.XtraEditors
{
	public class BreadCrumbAutoCompleteStateCalculator : IDisposable
	{
		private BreadCrumbEdit owner;

		public BreadCrumbAutoCompleteStateCalculator(BreadCrumbEdit owner)
		{
			this.owner = owner;
		}
		
		public virtual void CalcState(string editText, char keyChar, ref BreadCrumbAutoCompleteState state)
		{
			BreadCrumbValidationData data = BreadCrumbValidationUtils.IsMatch(Owner.CreateTreeEvaluationOptions(), editText);
			
			BreadCrumbNode node = GetCurrentNode(editText, data);

			state.SetNode(node);
			state.SetData(data);
			state.SetKeyChar(keyChar);
			state.SetEditText(editText);
			state.SetForceEditValueFlag(CalcForceEditValue());
			state.SetCaretPos(GetCaretPos(keyChar));

			if (state.IsReady && SelectedNode != null && node.IsParentOf(SelectedNode.Parent))
			{
				state.SetDirty();
			}
		}

		protected int GetCaretPos(char keyChar)
		{
			int pos = Owner.InnerEditorSelectionStart;
			// Backspace with no selection moves the caret back one: 4 becomes 3. With a selection,
			// the caret stays at 4.
			if (keyChar == '\b' && pos > 0 && Owner.InnerEditorSelectionLength == 0)
			{
				--pos;
			}

			return pos;
		}

		protected virtual BreadCrumbNode GetCurrentNode(string editText, BreadCrumbValidationData data)
		{
			var nodes = Owner.Properties.Nodes;

			// With no match, the target's parent is used (or null). A partial match uses the
			// target itself, and a full match keeps the selected node.
			if (data.IsNotMatch)
			{
				return data.TargetNode == null ? null : data.TargetNode.Parent;
			}
			else if (data.IsPartialMatch)
			{
				return data.TargetNode;
			}
			else
			{
				return Owner.SelectedNode;
			}
		}

		protected virtual bool CalcForceEditValue()
		{
			var maskBox = Owner.MaskBoxInternal;

			// A selection or a caret before the end means the edit is in the middle of the text.
			// In that case the controller writes the value itself instead of leaving it to the
			// text box.
			if (Owner.InnerEditorSelectionLength > 0)
			{
				return true;
			}

			if (Owner.InnerEditorSelectionStart < Owner.InnerEditorTextLength)
			{
				return true;
			}

			return false;
		}

		protected BreadCrumbNode SelectedNode
		{
			get { return Owner.SelectedNode; }
		}

		public void Dispose()
		{
			Dispose(true);
		}
		protected virtual void Dispose(bool disposing)
		{
			owner = null;
		}

		public BreadCrumbEdit Owner
		{
			get { return owner; }
		}
	}
}
