/*
 * Lets an owner get and set its drop-down control.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.XtraEditors.Menus;
using CYMENEX.Data.Filtering;
namespace CYMENEX.XtraEditors {
	public interface IDXDropDownControlOwner {
		IDXDropDownControl DropDownControl { get; set; }
	}
}
