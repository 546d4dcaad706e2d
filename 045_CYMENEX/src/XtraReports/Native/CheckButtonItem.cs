/*
 * A check button that cannot take keyboard focus and passes its two drawing-suppression settings
 * to a single painter it keeps for its lifetime.
 */
using System.Windows.Forms;
using System.ComponentModel;

using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraReports.Native {
	[ToolboxItem(false)]
	public class CheckButtonItem : CheckButton {
		/// <summary>
		/// Stored only in the painter; this default matches the painter's constructor argument.
		/// </summary>
		[DefaultValue(ObjectState.Disabled)]
		public ObjectState NotDrawButtonState {
			get {
				return painter.NotDrawButtonState;
			}
			set {
				painter.NotDrawButtonState = value;
			}
		}
		[DefaultValue(false)]
		public bool NotDrawButtonOnNormalState {
			get {
				return painter.NotDrawButtonOnNormalState;
			}
			set {
				painter.NotDrawButtonOnNormalState = value;
			}
		}
		/// <summary>
		/// Field initializers run before the base constructor, so this is already set if the base
		/// constructor calls CreatePainter.
		/// </summary>
		CheckButtonItemPainter painter = new CheckButtonItemPainter(ObjectState.Disabled, false);
		public CheckButtonItem() {
			SetStyle(ControlStyles.Selectable, false);
		}
		protected override BaseControlPainter CreatePainter() {
			return painter;
		}
		protected override BaseStyleControlViewInfo CreateViewInfo() {
			return new LayoutItemButtonViewInfo(this);
		}
	}
}
