/*
 * Choice between near and far alignment for a context image; Near is value 0 and therefore the
 * default of an unset field.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design.Serialization;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Accessibility;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Internal;
namespace CYMENEX.XtraEditors {
	#region enums
	public enum ContextImageAlignment { Near, Far }
	#endregion enums
}
