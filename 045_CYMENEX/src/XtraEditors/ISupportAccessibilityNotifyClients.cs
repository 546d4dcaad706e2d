/*
 * Internal hook for notifying accessibility clients of an event on a child id.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
	internal interface ISupportAccessibilityNotifyClients {
		void AccessibilityNotifyClients(AccessibleEvents accEvent, int childId);
	}
}
