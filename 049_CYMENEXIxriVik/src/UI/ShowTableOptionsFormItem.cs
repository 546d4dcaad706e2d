/*
 * Button bound to the ShowTableOptionsForm command id; unlike the text direction buttons it
 * overrides only CommandId, so ShouldUpdateItemStateAfterInvokeCommand keeps the base class value.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;

namespace CYMENEX.IxriVik.UI {
	public class ShowTableOptionsFormItem : RichEditCommandBarButtonItem {
		public ShowTableOptionsFormItem() : base() { }
		public ShowTableOptionsFormItem(BarManager manager) : base(manager) { }
		public ShowTableOptionsFormItem(string caption) : base(caption) { }
		public ShowTableOptionsFormItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ShowTableOptionsForm; } }
	}
}
