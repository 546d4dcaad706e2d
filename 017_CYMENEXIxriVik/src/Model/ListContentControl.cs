/*
 * List-based content controls and their items. Each ContentControlListItem belongs to one list and
 * holds a value and display text. The list tracks its items, a selected index (-1 for none) and
 * whether the placeholder is selected, and ReplaceActiveString rewrites the text between the
 * control's markers.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	using System.Collections.Generic;
	#region ListContentControl

	public class ContentControlListItem {
		readonly ListContentControl list;
		/// <summary>
		/// A null or empty display text throws ArgumentNullException; a null or empty value is
		/// allowed and makes IsEmpty true.
		/// </summary>
		public ContentControlListItem(ListContentControl list, string value, string displayText) {
			if (string.IsNullOrEmpty(displayText))
				throw new ArgumentNullException(displayText, "cannot be null or empty");
			this.list = list;
			Value = value;
			DisplayText = displayText;
		}
		public string DisplayText { get; set; }
		public string Value { get; set; }
		internal ListContentControl List { get { return list; } }

		public bool IsEmpty { get { return string.IsNullOrEmpty(Value); } }

		public override string ToString() {
			return DisplayText;
		}
		/// <summary>
		/// Items match on value, display text and owning list. Lists compare through
		/// ContentControlBase.Equals, which ignores Items, so items belonging to two equal lists
		/// can also match.
		/// </summary>
		public override bool Equals(object obj) {
			ContentControlListItem item = obj as ContentControlListItem;
			if (item == null) return false;
			return string.Equals(item.Value, Value) && item.DisplayText.Equals(DisplayText) && item.List.Equals(List);
		}

		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.Calculate(Value != null ? Value.GetHashCode() : 0, DisplayText.GetHashCode(), list.GetHashCode());
		}

		/// <summary>
		/// Compares this item by Equals with the item at SelectedIndex, so an equal item that is
		/// not the same instance also counts as selected.
		/// </summary>
		internal bool IsSelected() {
			return list.SelectedIndex >= 0 && Equals(list.Items[list.SelectedIndex]);
		}
	}

	public struct ContentControlComboBoxInplaceValueStorage {

		public List<ContentControlListItem> ContentControlComboBoxInplaceAllowedValues { get; set; }
		public ContentControlListItem ContentControlComboBoxInplaceActiveValue { get; set; }

		/// <summary>
		/// Empty when there is no allowed-values list and the active value is missing or has an
		/// empty Value.
		/// </summary>
		public bool IsEmpty { get { return (ContentControlComboBoxInplaceAllowedValues == null) && (ContentControlComboBoxInplaceActiveValue == null || ContentControlComboBoxInplaceActiveValue.IsEmpty); } }
	}

	public abstract class ListContentControl : ContentControlBase {
		public static string DefaultListPlaceholder = "Choose an item.";
		#region ctor
		protected ListContentControl(PieceTable pieceTable) : base(pieceTable) {
			Items = new List<ContentControlListItem>();
			SelectedIndex = -1;
		}


		#endregion

		public List<ContentControlListItem> Items { get; protected set; }

		#region Placeholder Text
		public bool IsPlaceholderSelected { get; set; }
		#endregion

		public int SelectedIndex { get; internal set; }


		/// <summary>
		/// Items are rebuilt so that each copy names the clone as its list.
		/// </summary>
		protected override void CopyCore(ContentControlBase contentControlBase) {
			base.CopyCore(contentControlBase);
			var clone = (ListContentControl)contentControlBase;
			Items.ForEach(item => clone.Items.Add(new ContentControlListItem(clone, item.Value, item.DisplayText)));
			clone.IsPlaceholderSelected = IsPlaceholderSelected;
		}

		/// <summary>
		/// Replaces everything between the markers: with the start marker at 10 and the end marker
		/// at 15, positions 11 to 14 (length 4) become value.
		/// </summary>
		internal void ReplaceActiveString(string value) {
			DocumentLogPosition start = this.PieceTable.GetRunLogPosition(this.StartRunIndex) + 1;
			DocumentLogPosition end = this.PieceTable.GetRunLogPosition(this.EndRunIndex) - 1;
			this.PieceTable.ReplaceText(start, (end - start) + 1, value);
		}

		/// <summary>
		/// IndexOf uses the item's Equals, so a matching item need not be the same instance; the
		/// result is -1 when no item matches.
		/// </summary>
		internal int GetIndexByListItem(ContentControlListItem item) {
			return Items.IndexOf(item);
		}
	}
	#endregion
}
