/*
 * Drop-down arrow options: Default, SplitButton, Hide or Show, with Default as value 0 for unset
 * fields.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Accessibility;
using CYMENEX.LookAndFeel.Design;
using CYMENEX.Utils.Drawing.Helpers;
namespace CYMENEX.XtraEditors {
	#region enums
	public enum DropDownArrowStyle { Default, SplitButton, Hide, Show }
	#endregion
}
