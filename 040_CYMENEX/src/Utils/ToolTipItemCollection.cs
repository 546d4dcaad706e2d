/*
 * Keeps the ordered list of items shown in one SuperToolTip. The text, title and separator helpers
 * each create an item, fill it in and pass it to Add(BaseToolTipItem), which adds each item at
 * most once. Every completed insert hands the item the owning tooltip through SetContainer.
 */
using System;
using System.Collections;
using CYMENEX.LookAndFeel;
namespace CYMENEX.Utils {
	public class ToolTipItemCollection : CollectionBase {
		/// <summary>
		/// Owning tooltip, given to each inserted item.
		/// </summary>
		SuperToolTip container;
		public ToolTipItemCollection(SuperToolTip container) : base() {
			this.container = container;
		}
		protected SuperToolTip Container { get { return container; } }
		public BaseToolTipItem this[int index] { get { return List[index] as BaseToolTipItem; } }
		public virtual ToolTipItem Add(string text) {
			var item = new ToolTipItem();
			item.Text = text;
			Add(item);
			return item;
		}
		public virtual ToolTipSeparatorItem AddSeparator() {
			var item = new ToolTipSeparatorItem();
			Add(item);
			return item;
		}
		public virtual ToolTipTitleItem AddTitle(string text) {
			var item = new ToolTipTitleItem();
			item.Text = text;
			Add(item);
			return item;
		}
		public int Add(BaseToolTipItem item) {
			// A duplicate is not added again, and its existing index is returned. No second insert
			// happens, so the container is not set again.
			if(List.Contains(item)) return List.IndexOf(item);
			return List.Add(item);
		}
		public bool Contains(BaseToolTipItem item) {
			return List.Contains(item);
		}
		/// <summary>
		/// Runs after each insert into the underlying list, including inserts made through Add.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			(value as BaseToolTipItem).SetContainer(Container);
			base.OnInsertComplete(index, value);
		}
	}
}
