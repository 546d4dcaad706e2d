/*
 * Exposes a token editor as Text. It has one ListItem child for each selected token and, outside
 * AdvancedMode, one text child for the mask box. Tokens are added first and the text child last,
 * so token i is child i. The Text property rebuilds the children when needed so callers get the
 * text child. Each TokenEditItemAccessible keeps only the editor and an index. Its name, owner,
 * bounds and Selected and Focused states re-read SelectedItems[index] on every call, so it follows
 * whichever token sits at that index.
 */
using System;
using CYMENEX.XtraEditors;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.Accessibility
{
	public class TokenEditAccessible : BaseEditAccessible
	{

		private TokenEditTextAccessible accText;
		public TokenEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }

		protected override ChildrenInfo GetChildrenInfo()
		{
			var res = new ChildrenInfo();
			// A text child exists only when the editor is not in AdvancedMode.
			if(HasMaskBox)
				res[ChildType.Text] = 1;
			if(Edit != null)
				res[ChildType.Item] = Edit.SelectedItems.Count;
			return res;
		}

		protected override void OnChildrenCountChanged()
		{
			if(Edit != null)
			{
				for(int i = 0; i < Edit.SelectedItems.Count; i++)
				{
					AddChild(new TokenEditItemAccessible(Edit, i));
				}
			}
			if(HasMaskBox)
			{
				// accText is saved so the Text property returns this same instance until the next
				// rebuild.
				accText = CreateTextAccessible();
				AddChild(accText);
			}
		}

		public override string Value
		{
			get
			{
				return Edit.Return(x => x.EditText, null);
			}
			set
			{
				if(Edit != null)
					Edit.Text = value;
			}
		}
		protected bool HasMaskBox { get { return Edit != null && !Edit.AdvancedMode; } }
		public TokenEditTextAccessible Text
		{
			get
			{
				// The children are rebuilt only when a mask box exists but its child has not been
				// created; in AdvancedMode this returns null.
				if(accText == null && HasMaskBox)
					ForceUpdateChildren();
				return accText;
			}
		}
		/// <summary>
		/// This is a hard cast, so a base edit of another type throws InvalidCastException instead
		/// of giving null.
		/// </summary>
		public new CYMENEX.XtraEditors.TokenEdit Edit { get { return (CYMENEX.XtraEditors.TokenEdit)base.Edit; } }
		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Text;
		}

		protected virtual TokenEditTextAccessible CreateTextAccessible()
		{
			return new TokenEditTextAccessible(Edit);
		}

	}
	public class TokenEditTextAccessible : BaseAccessible
	{
		private readonly CYMENEX.XtraEditors.TokenEdit edit;
		public TokenEditTextAccessible(CYMENEX.XtraEditors.TokenEdit edit) { this.edit = edit; }


		protected override AccessibleRole GetRole()
		{
			if(edit == null)
				return AccessibleRole.None;
			return AccessibleRole.Text;
		}

		protected override AccessibleStates GetState()
		{
			AccessibleStates result = base.GetState();
			if(edit != null && edit.ContainsFocus)
				result |= AccessibleStates.Focused;
			if(IsMaskReadOnly())
				result |= AccessibleStates.ReadOnly;
			return result;
		}
		bool IsMaskReadOnly()
		{
			var box = edit?.MaskBox;
			// The mask counts as read-only when it is missing, read-only or hidden.
			return box == null || box.ReadOnly || !box.Visible;
		}
		public override string Value
		{
			get
			{
				return edit.Return(x => x.EditText, null);
			}
			set
			{
				if(edit != null)
					edit.Text = value;
			}
		}

		public override Rectangle ClientBounds
		{
			get
			{
				// Empty bounds are returned when the editor is missing or hidden; otherwise the
				// editor's content rectangle is used.
				if(edit == null || !edit.Visible)
					return Rectangle.Empty;
				return edit.ViewInfo.ContentRect;
			}
		}

		public override Control GetOwnerControl()
		{
			return edit;
		}
	}
	public class TokenEditItemAccessible : BaseAccessible
	{
		private CYMENEX.XtraEditors.TokenEdit edit;
		private int index;

		public TokenEditItemAccessible(CYMENEX.XtraEditors.TokenEdit edit, int index)
		{
			this.edit = edit;
			this.index = index;
		}


		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.ListItem;
		}

		protected override AccessibleStates GetState()
		{
			// The state starts from None, not from the base state.
			AccessibleStates result = AccessibleStates.None;
			if(edit != null && edit.Enabled)
				result |= AccessibleStates.Focusable | AccessibleStates.Selectable;
			// A checked token is Selected, and the one that is the last entry of CheckedItems is
			// also Focused.
			if(IsTokenItemChecked())
			{
				result |= AccessibleStates.Selected;
				if(IsTokenItemCheckedLast())
					result |= AccessibleStates.Focused;
			}
			return result;
		}

		protected override string GetName()
		{
			return GetTokenItem()?.Description;
		}

		public override Control GetOwnerControl()
		{
			return edit;
		}
		public override object GetOwner()
		{
			return GetTokenItem();
		}
		public override Rectangle ClientBounds
		{
			get
			{
				if(edit == null || !edit.Visible)
					return Rectangle.Empty;
				var item = GetTokenItem();
				if(item == null)
					return Rectangle.Empty;
				// Bounds come from the view info entry keyed by this token, and are empty when
				// there is no TokenEditTokenInfo for it.
				var ti = edit.ViewInfo.Items[item] as CYMENEX.XtraEditors.ViewInfo.TokenEditTokenInfo;
				if(ti == null)
					return Rectangle.Empty;
				return ti.Bounds;
			}
		}

		private bool IsTokenItemChecked()
		{
			return edit != null && edit.CheckedItems.Contains(edit.SelectedItems[index]);
		}
		private CYMENEX.XtraEditors.TokenEditToken GetTokenItem()
		{
			return edit?.SelectedItems[index];
		}
		private bool IsTokenItemCheckedLast()
		{
			if(edit == null || edit.CheckedItems.IsEmpty) return false;
			return edit.CheckedItems[edit.CheckedItems.Count - 1] == GetTokenItem();
		}
		/// <summary>
		/// Once the editor reference is cleared, the state reads None, the bounds are empty and the
		/// name and owner are null.
		/// </summary>
		public override void Dispose()
		{
			edit = null;
			base.Dispose();
		}
	}
}
