/*
 * Holds the result of one autocomplete evaluation: the resolved node, the match data, the key, the
 * predicted text, the caret position and two flags. The calculator fills it on every key, and the
 * controller reads it and clears the dirty flag after each key it processes. The dirty flag is set
 * only by SetDirty or by SetNode with a different node. IsReady requires both a node and match
 * data.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
	public class BreadCrumbAutoCompleteState : IDisposable
	{
		private bool isDirty;
		private bool forceEditValue;

		private BreadCrumbNode node;
		private char keyChar;
		private string editText;
		private BreadCrumbValidationData data;

		private RepositoryItemBreadCrumbEdit properties;

		private int caretPos;

		public BreadCrumbAutoCompleteState(RepositoryItemBreadCrumbEdit properties)
		{
			// Reset runs before properties is assigned. Properties is used only by Equals to
			// compare texts.
			Reset();
			this.properties = properties;
		}

		public void SetNode(BreadCrumbNode node)
		{
			// The node is compared by reference, so setting the same node leaves the dirty flag
			// unchanged.
			if (this.Node != node)
			{
				this.node = node;
				OnChanged();
			}
		}

		public void SetData(BreadCrumbValidationData data)
		{
			this.data = data;
		}

		public void SetKeyChar(char keyChar)
		{
			this.keyChar = keyChar;
		}

		public void SetEditText(string editText)
		{
			this.editText = editText;
		}

		public void SetForceEditValueFlag(bool forceEditValue)
		{
			this.forceEditValue = forceEditValue;
		}

		public bool IsKeySeparator(string pathSeparator)
		{
			// Backspace is excluded so that deleting back to a separator does not count as typing
			// one. With separator "/", typing '/' into "docs" gives true, while a backspace from
			// "docs/x" gives false.
			return KeyChar != '\b' && EditText.EndsWith(pathSeparator);
		}

		public bool IsExactPath(string pathSeparator)
		{
			// This reads Data without a null check, so match data must already be set.
			return this.Data.IsPartialMatch && !EditText.EndsWith(pathSeparator);
		}

		public void Reset()
		{
			this.node = null;
			this.data = null;
			this.keyChar = '\0';
			this.editText = string.Empty;
			this.isDirty = false;
			this.forceEditValue = false;
			this.caretPos = 0;
		}

		public bool IsReady
		{
			get { return Node != null && this.Data != null; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
		}

		public bool ForceEditValue
		{
			get
			{
				return forceEditValue;
			}
		}

		public void SetDirty()
		{
			isDirty = true;
		}

		public void ResetDirty()
		{
			isDirty = false;
		}

		public void SetCaretPos(int caretPos)
		{
			this.caretPos = caretPos;
		}

		public int CaretPos
		{
			get { return this.caretPos; }
		}

		protected virtual void OnChanged()
		{
			isDirty = true;
		}

		public override bool Equals(object obj)
		{
			// Equality covers the data, the edit text (compared using the editor's rules for this
			// instance's properties), the node by reference and the key. The caret position and
			// both flags are ignored.
			BreadCrumbAutoCompleteState other = obj as BreadCrumbAutoCompleteState;

			if (other == null) return false;

			if (this.Data != null)
			{
				if (!this.Data.Equals(other.Data))
				{
					return false;
				}
			}
			else if (other.Data != null)
			{
				return false;
			}

			if (!BreadCrumbEdit.IsStringEquals(this.properties, this.EditText, other.EditText))
			{
				return false;
			}

			return (this.Node == other.Node) && (this.KeyChar == other.KeyChar);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("Node: {0}", Node != null ? Node.ToString() : "null");
			sb.Append(", ");
			sb.AppendFormat("IsDirty: {0}", IsDirty.ToString());
			sb.Append(", ");
			sb.AppendFormat("VInfo: {0}", this.data != null ? this.data.ToString() : "null");
			sb.Append(", ");
			sb.AppendFormat("KeyChar: {0}", KeyChar.ToString());
			sb.Append(", ");
			sb.AppendFormat("EditText: {0}", EditText.ToString());
			sb.Append(", ");
			sb.AppendFormat("ForceEditValue: {0}", ForceEditValue.ToString());
			sb.Append(", ");
			sb.AppendFormat("CaretPos: {0}", CaretPos.ToString());

			return sb.ToString();
		}

		public BreadCrumbNode Node
		{
			get { return node; }
		}

		public char KeyChar
		{
			get { return keyChar; }
		}

		public string EditText
		{
			get { return editText; }
		}

		public BreadCrumbValidationData Data
		{
			get { return data; }
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Dispose only resets the fields; the properties reference is kept.
			Reset();
		}

		#endregion
	}
}
