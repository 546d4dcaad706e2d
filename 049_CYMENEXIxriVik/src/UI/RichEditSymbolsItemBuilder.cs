/*
 * Builds the symbols bar. PopulateItems appends one new InsertSymbolItem, whose four constructors
 * forward their arguments to the base class.
 */
namespace CYMENEX.IxriVik.UI {
	#region RichEditSymbolsItemBuilder
	public class RichEditSymbolsItemBuilder : XtraBars.Commands.CommandBasedBarItemBuilder {
		public override void PopulateItems(System.Collections.Generic.List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext) {
			items.Add(new InsertSymbolItem());
		}
	}
	#endregion
	#region InsertSymbolItem
	public class InsertSymbolItem : RichEditCommandBarButtonItem {
		public InsertSymbolItem()
			: base() {
		}
		public InsertSymbolItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertSymbolItem(string caption)
			: base(caption) {
		}
		public InsertSymbolItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Although the class is named for inserting, it returns ShowSymbolForm, so it is bound to
		/// the command id for the symbol form.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.ShowSymbolForm; } }
	}
	#endregion
}
