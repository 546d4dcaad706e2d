/*
 * Owner data for an HTML content scroll bar: flags, client rectangle, control, small change step,
 * look-and-feel and handler.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraEditors {
	public interface IHtmlContentControlScrollBarOwner {
		bool IsDesignMode { get; }
		bool IsRightToLeft { get; }
		Rectangle ClientRect { get; }
		Control Control { get; }
		int SmallChange { get; }
		UserLookAndFeel LookAndFeel { get; }
   		HtmlContentControlHandler Handler { get; }
	}
}
