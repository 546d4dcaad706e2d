/*
 * Assembly-internal contract giving access to a WinForms CurrencyManager.
 */
using System.Windows.Forms;
namespace CYMENEX.XtraEditors {
	interface IDataNavigatorOwner {
		System.Windows.Forms.CurrencyManager CurrencyManager { get; }
	}
}
