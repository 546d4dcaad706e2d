/*
 * Declares StreamSource, which only code in this assembly can construct, and abstract pen and
 * brush bases. The pen base keeps a thickness and a dash style that starts as Solid. Derived types
 * supply the color, and pens also supply a DXPen.
 */
using System.Security.Permissions;
using CYMENEX.Data.Utils;
using CYMENEX.Office.Localization;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Native;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Drawing;
using SysDrawing = System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Styles;
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik {
	public sealed class StreamSource {
		internal StreamSource() { }
	}
	#region RichEditPenBase
	public abstract class RichEditPenBase {
		int thickness;
		RichEditDashStyle dashStyle;
		internal abstract System.Drawing.Color GetColor();
		internal abstract DXPen CreatePlatformIndependentPen();
		protected RichEditPenBase(int thickness) {
			this.thickness = thickness;
			dashStyle = RichEditDashStyle.Solid;
		}
		/// <summary>
		/// The setter stores any int with no range check.
		/// </summary>
		public int Thickness { get { return thickness; } set { thickness = value; } }
		public RichEditDashStyle DashStyle { get { return dashStyle; } set { dashStyle = value; } }
	}
	#endregion
	#region RichEditBrushBase
	public abstract class RichEditBrushBase {
		protected internal abstract System.Drawing.Color GetColor();
	}
	#endregion
}
