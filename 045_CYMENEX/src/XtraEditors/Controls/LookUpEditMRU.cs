/*
 * Defines cancelable event arguments for adding and removing most-recently-used items, each
 * carrying the item. Adding also records a reason, which defaults to AddNew. MRUMemoryStream
 * ignores Close, so the stream stays open until CloseStream closes it.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using CYMENEX.XtraEditors.Controls;



namespace CYMENEX.XtraEditors.Controls {
	public class MRUMemoryStream : MemoryStream {
		public void CloseStream() {
			base.Close();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Close() {
		}
	}
	public class MRUItemEventArgs : CancelEventArgs {
		object item;
		public MRUItemEventArgs(object item) {
			this.item = item;
		}
		public object Item { get { return item; } }
	}
	public class AddingMRUItemEventArgs : MRUItemEventArgs {
		MRUItemAddReason reason;
		public AddingMRUItemEventArgs(object item)
			: this(item, MRUItemAddReason.AddNew) {
		}
		public AddingMRUItemEventArgs(object item, MRUItemAddReason reason)
			: base(item) {
			this.reason = reason;
		}
		public MRUItemAddReason AddReason { get { return reason; } }
	}
	public class RemovingMRUItemEventArgs : MRUItemEventArgs {
		public RemovingMRUItemEventArgs(object item)
			: base(item) {
		}
	}
}
