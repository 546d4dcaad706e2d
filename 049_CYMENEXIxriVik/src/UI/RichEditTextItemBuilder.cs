/*
 * Builds the text bar. PopulateItems appends a text box item and then an object item. Each item
 * class picks its editor command through CommandId, and its constructors pass their arguments
 * straight to the base.
 */
namespace CYMENEX.IxriVik.UI {
	#region RichEditTextItemBuilder
	public class RichEditTextItemBuilder : XtraBars.Commands.CommandBasedBarItemBuilder {
		public override void PopulateItems(System.Collections.Generic.List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext) {
			items.Add(new InsertTextBoxItem());
			items.Add(new InsertObjectItem());
		}
	}
	#endregion
	#region InsertTextBoxItem
	public class InsertTextBoxItem : RichEditCommandBarButtonItem {
		public InsertTextBoxItem()
			: base() {
		}
		public InsertTextBoxItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertTextBoxItem(string caption)
			: base(caption) {
		}
		public InsertTextBoxItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Binds this button directly to the InsertTextBox command id, unlike the object button
		/// below.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.InsertTextBox; } }
	}
	#endregion
	#region InsertObjectItem
	public class InsertObjectItem : RichEditCommandBarButtonItem {
		public InsertObjectItem()
			: base() {
		}
		public InsertObjectItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertObjectItem(string caption)
			: base(caption) {
		}
		public InsertObjectItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Although the class is named for inserting, it returns ShowInsertObjectForm, so it is
		/// bound to the command id for the insert object form.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.ShowInsertObjectForm; } }
	}
	#endregion
}
