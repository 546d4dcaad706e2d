/*
 * Defines the illustrations bar and two picture buttons, each bound to an editor command.
 * PopulateItems appends only a new InsertFloatingPictureItem to the list the framework passes in.
 */
namespace CYMENEX.IxriVik.UI {
	#region RichEditIllustrationsItemBuilder
	public class RichEditIllustrationsItemBuilder : XtraBars.Commands.CommandBasedBarItemBuilder {
		public override void PopulateItems(System.Collections.Generic.List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext) {
			items.Add(new InsertFloatingPictureItem());
		}
	}
	#endregion
	#region InsertPictureItem
	/// <summary>
	/// Each of the four constructors forwards its arguments unchanged to the base class. The button
	/// differs from its siblings only through CommandId.
	/// </summary>
	public class InsertPictureItem : RichEditCommandBarButtonItem {
		public InsertPictureItem()
			: base() {
		}
		public InsertPictureItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertPictureItem(string caption)
			: base(caption) {
		}
		public InsertPictureItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Binds this button to InsertPicture, while the floating variant below returns
		/// InsertFloatingPicture.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.InsertPicture; } }
	}
	#endregion
	#region InsertFloatingPictureItem
	public class InsertFloatingPictureItem : RichEditCommandBarButtonItem {
		public InsertFloatingPictureItem()
			: base() {
		}
		public InsertFloatingPictureItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertFloatingPictureItem(string caption)
			: base(caption) {
		}
		public InsertFloatingPictureItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.InsertFloatingPicture; } }
	}
	#endregion
}
