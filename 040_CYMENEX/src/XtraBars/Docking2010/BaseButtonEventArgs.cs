/*
 * Event data carrying the button an event concerns; Button is set once by the constructor.
 */
using System;
using System.ComponentModel;
using CYMENEX.XtraEditors.ButtonPanel;

namespace CYMENEX.XtraBars.Docking2010 {
	public class BaseButtonEventArgs : EventArgs {
		public BaseButtonEventArgs(IBaseButton button) {
			this.Button = button;
		}
		[Description("")]
		public virtual IBaseButton Button { get; private set; }
	}
}
