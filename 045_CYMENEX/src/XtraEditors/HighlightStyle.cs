/*
 * Highlight styles Default, Standard and Skinned, with Default as value 0 for unset fields.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Accessibility;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils.Drawing.Helpers;
namespace CYMENEX.XtraEditors {
	#region enums
	public enum HighlightStyle { Default, Standard, Skinned }
	#endregion enums
}
