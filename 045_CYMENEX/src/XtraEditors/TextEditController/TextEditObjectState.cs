/*
 * Groups four ObjectState values for the text edit controller; each static property returns the
 * ObjectState member of the same name.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.TextEditController.Rendering;
using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraEditors.TextEditController {
	class TextEditObjectState {
		public static ObjectState ReadOnly { get { return ObjectState.ReadOnly; } }
		public static ObjectState Inplace { get { return ObjectState.Inplace; } }
		public static ObjectState InplaceInactive { get { return ObjectState.InplaceInactive; } }
		public static ObjectState Inactive { get { return ObjectState.Inactive; } }
	}
}
