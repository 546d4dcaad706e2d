/*
 * Color tooltip formats: Argb or Hex.
 */
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors {
	#region ColorTooltip
	public enum ColorTooltipFormat { Argb, Hex }
	#endregion
}
