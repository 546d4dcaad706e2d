/*
 * Defines a popup menu keyed by rich-edit command ids; both constructors start its own id as None,
 * one also taking a before-popup handler.
 */
using CYMENEX.Utils.Menu;
using CYMENEX.XtraBars;
using CYMENEX.IxriVik.Commands;
using System;
using System.Windows.Forms;

namespace CYMENEX.IxriVik.Menu {
	public class RichEditPopupMenu : CommandPopupMenu<RichEditCommandId> {
		public RichEditPopupMenu(EventHandler beforePopup)
			: base(beforePopup) {
			Id = RichEditCommandId.None;
		}
		public RichEditPopupMenu()
			: base() {
			Id = RichEditCommandId.None;
		}
	}
}
