/*
 * Event data that pairs a created Control with its item.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using System;
	using System.Windows.Forms;

	public class CreateItemControlEventArgs : EventArgs {
		public Control Control { get; set; }
		public object Item { get; set; }
	}

}
