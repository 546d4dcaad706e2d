/*
 * Defines the styles ribbon group. Both constructors load the ChangeFontStyle group image, and the
 * caption comes from the localizer. Attaching the group to a page also registers a gallery reduce
 * operation on that page.
 */
namespace CYMENEX.IxriVik.UI {
	#region StylesRibbonPageGroup
	public class StylesRibbonPageGroup : RichEditControlRibbonPageGroup {
		const string pageGroupImageName = "ChangeFontStyle";
		public StylesRibbonPageGroup()
			: base() {
			this.LoadDefaultGroupImage(pageGroupImageName);
		}
		public StylesRibbonPageGroup(string text)
			: base(text) {
			this.LoadDefaultGroupImage(pageGroupImageName);
		}
		public override string DefaultText { get { return Localization.RichEditExtensionsLocalizer.GetString(Localization.RichEditExtensionsStringId.CaptionGroupStyles); } }
		public override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.ShowEditStyleForm; } }
		/// <summary>
		/// The base call runs first so the group is set on the page before the reduce operation is
		/// added. Each call appends one more operation to the page's list.
		/// </summary>
		protected override void SetPage(XtraBars.Ribbon.RibbonPage page) {
			base.SetPage(page);
			this.AddReduceOperation(page);
		}
		protected internal virtual void AddReduceOperation(XtraBars.Ribbon.RibbonPage page) {
			// Without a ribbon, the page's reduce operations are left unchanged.
			if (this.Ribbon == null)
				return;
			XtraBars.Ribbon.ReduceOperation option = new XtraBars.Ribbon.ReduceOperation();
			option.Operation = XtraBars.Ribbon.ReduceOperationType.Gallery;
			option.Behavior = XtraBars.Ribbon.ReduceOperationBehavior.UntilAvailable;
			option.Group = this;
			// Index 0 makes the group's first item link the one that is reduced as a gallery.
			option.ItemLinkIndex = 0;
			page.ReduceOperations.Add(option);
		}
	}
	#endregion
}
