/*
 * Accessibility objects for a color list box. The list object reports an empty name and no focused
 * or selected child, and creates item objects that show as focused when their index matches the
 * control's hot item.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Accessibility;

namespace CYMENEX.XtraEditors.Popup {
	public class ColorListBoxAccessible : ListBoxAccessible {
		public ColorListBoxAccessible(BaseListBoxControl listBox) : base(listBox) { }
		protected override string GetName() {
			return string.Empty;
		}
		/// <summary>
		/// Focus is not reported here; each item flags itself instead, using HotItemIndex.
		/// </summary>
		protected override BaseAccessible GetFocused() {
			return null;
		}
		protected override BaseAccessible GetSelected() {
			return null;
		}
		protected internal int HotItemIndex { get { return ListControl.HotItemIndex; } }
		protected override ListControlItemAccessible CreateItemAccessible(int index) {
			return new ColorListBoxItemAccessible(this, index);
		}
	}
	public class ColorListBoxItemAccessible : ListControlItemAccessible {
		public ColorListBoxItemAccessible(ColorListBoxAccessible accessible, int index) : base(accessible, index) { }
		protected override AccessibleStates GetState() {
			AccessibleStates state = base.GetState();
			// With HotItemIndex 3, only the item whose Index is 3 adds Focused to its base states.
			if(ListBoxAccessible != null && ListBoxAccessible.HotItemIndex == Index) {
				state |= AccessibleStates.Focused;
			}
			return state;
		}
		ColorListBoxAccessible ListBoxAccessible { get { return (ColorListBoxAccessible)ListAccessible; } }
	}
}
