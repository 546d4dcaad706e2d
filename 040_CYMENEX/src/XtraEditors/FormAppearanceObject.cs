/*
 * Connects a control to its look-and-feel and appearance objects and forwards their change events
 * to the owning IDXControl. It also provides static helpers for the active form, horizontal
 * mouse-wheel messages and layout suspension. The constructor first stores the owner, because
 * CreateLookAndFeel reads owner.Control. It then builds the look-and-feel and appearance through
 * virtual factories, so subclasses can substitute their own. Dispose detaches both event handlers
 * and disposes the objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Returns false from ShouldSerializeFont, so the Font of a form's appearance is not serialized
	/// into designer code.
	/// </summary>
	public class FormAppearanceObject : AppearanceObject {
		protected override bool ShouldSerializeFont() { return false; }
	}
	public class FormControlHelper : ControlHelper {
		public FormControlHelper(IDXControl owner, bool isForm)
			: base(owner, isForm, false) {
		}
		/// <summary>
		/// This override is called from the base constructor, before any FormControlHelper
		/// constructor body runs, so it must not depend on fields that subclass sets.
		/// </summary>
		protected override AppearanceObject CreateAppearance() {
			return new FormAppearanceObject();
		}
	}
	public class ControlHelper : IDisposable {
		readonly IDXControl owner;
		protected CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel;
		AppearanceObject appearance;
		bool isDisposing;
		public static Point InvalidPoint = new Point(-10000, -10000);
		public ControlHelper(IDXControl owner, bool isForm, bool isUserControl) {
			this.owner = owner;
			lookAndFeel = CreateLookAndFeel(isForm, isUserControl);
			this.lookAndFeel.StyleChanged += new EventHandler(OnLookAndFeelStyleChanged);
			this.appearance = CreateAppearance();
			this.appearance.Changed += new EventHandler(OnAppearance_Changed);
		}
		public ControlHelper(IDXControl owner, bool isForm) : this(owner, isForm, false) { }
		/// <summary>
		/// The arguments are checked in order, so isForm wins when both flags are true; with
		/// neither set, a plain control look-and-feel is made.
		/// </summary>
		protected virtual CYMENEX.LookAndFeel.UserLookAndFeel CreateLookAndFeel(bool isForm, bool isUserControl) {
			if(isForm)
				return new CYMENEX.LookAndFeel.Helpers.FormUserLookAndFeel(owner.Control as Form);
			if(isUserControl)
				return new CYMENEX.LookAndFeel.Helpers.ContainerUserLookAndFeel(owner.Control);
			return new CYMENEX.LookAndFeel.Helpers.ControlUserLookAndFeel(owner.Control);
		}
		protected virtual AppearanceObject CreateAppearance() {
			return new AppearanceObject();
		}
		/// <summary>
		/// Returns null instead of the active form when that form belongs to another thread, so
		/// callers never touch it across threads.
		/// </summary>
		public static Form GetSafeActiveForm() {
			Form active = Form.ActiveForm;
			if(active != null && active.InvokeRequired) return null;
			return active;
		}
		public static bool IsHMouseWheel(MouseEventArgs e) {
			DXMouseEventArgs dxe = e as DXMouseEventArgs;
			return dxe != null && dxe.IsHMouseWheel;
		}
		public static DXMouseEventArgs GenerateMouseHWheel(ref Message m, Control c) {
			// The scroll delta is the signed high word of wParam; the pointer position packed in
			// lParam is in screen coordinates.
			short delta = (short)CYMENEX.XtraPrinting.Native.Win32.HiWord(m.WParam);
			CYMENEX.XtraPrinting.Native.Win32.LoWord(m.WParam);
			Point point = new Point();
			point.X = CYMENEX.XtraPrinting.Native.Win32.LoWord(m.LParam);
			point.Y = CYMENEX.XtraPrinting.Native.Win32.HiWord(m.LParam);
			// Without a window handle the point stays in screen coordinates.
			if(c.IsHandleCreated) point = c.PointToClient(point);
			DXMouseEventArgs e = new DXMouseEventArgs(MouseButtons.None, 0, point.X, point.Y, delta);
			// Marks the args as a horizontal wheel event so IsHMouseWheel can tell them apart from
			// ordinary MouseEventArgs.
			e.ishMouseWheel = true;
			return e;
		}
		public static void SuspendLayout(Control control) {
			// Forms go through separate static helpers, which call the same Form layout methods.
			if(control is Form) {
				SuspendFormLayout((Form)control);
				return;
			}
			control.SuspendLayout();
		}
		public static void ResumeLayout(Control control, bool performLayout) {
			if(control is Form) {
				ResumeFormLayout((Form)control, performLayout);
				return;
			}
			control.ResumeLayout(performLayout);
		}
		public static void ResumeLayout(Control control) {
			if(control is Form) {
				ResumeFormLayout((Form)control);
				return;
			}
			control.ResumeLayout();
		}
		static void ResumeFormLayout(Form form, bool performLayout) {
			form.ResumeLayout(performLayout);
		}
		static void ResumeFormLayout(Form form) {
			form.ResumeLayout();
		}
		static void SuspendFormLayout(Form form) {
			form.SuspendLayout();
		}
		public IDXControl Owner { get { return owner; } }
		public bool IsDisposing { get { return isDisposing; } }
		public virtual void Dispose() {
			// Set first so the owner can see IsDisposing while teardown runs.
			this.isDisposing = true;
			if(this.appearance != null) {
				// Handlers are detached before disposal, so the owner gets no further
				// notifications from these objects.
				this.appearance.Changed -= new EventHandler(OnAppearance_Changed);
				this.appearance.Dispose();
			}
			if(lookAndFeel != null) {
				this.lookAndFeel.StyleChanged -= new EventHandler(OnLookAndFeelStyleChanged);
				this.lookAndFeel.Dispose();
				this.lookAndFeel = null;
			}
			GC.SuppressFinalize(this);
		}
		public AppearanceObject Appearance { get { return appearance; } }
		public CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		void OnLookAndFeelStyleChanged(object sender, EventArgs e) {
			Owner.OnLookAndFeelStyleChanged(sender);
		}
		protected void OnAppearance_Changed(object sender, EventArgs e) {
			Owner.OnAppearanceChanged(sender);
		}
	}
}
