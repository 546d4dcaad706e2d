/*
 * Two drawing modes, Classic and Advanced; Classic is the default value 0.
 */
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors {
	public enum DrawMode { Classic, Advanced }
}
