/*
 * Opens diagnostic user controls inside an XtraDialogForm in one of three ways: modeless and
 * topmost, modal on the calling thread, or modal on a new STA thread. Every path goes through
 * ShowCore, which calls the content factory and passes the control and caption to
 * ShowMessageBoxDialog. The public facade classes only choose the content type and the caption.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Internal;

namespace CYMENEX.Utils.Diagnostics {
	static class DiagnosticFormRunner {
		public static void Show(Func<ucDiagnosticBase> createContent, string caption) {
			ShowCore(new DiagnosticForm { Modeless = true, TopMost = true }, createContent, caption);
		}
		public static DialogResult ShowDialog(Func<ucDiagnosticBase> createContent, string caption) {
			return ShowCore(new DiagnosticForm(), createContent, caption);
		}
		public static void ShowOnDedicatedUIThread(Func<ucDiagnosticBase> createContent, string caption) {
			// The modal loop runs on this new thread, so the caller returns at once. IsBackground
			// lets the process exit while the dialog is still open, and STA is set before Start
			// because WinForms UI needs it.
			System.Threading.Thread thread = new System.Threading.Thread(s => {
				ShowCore(new DiagnosticForm(), createContent, caption);
			}) {
				Name = "Diagnostics UI thread (Dedicated)",
				IsBackground = true
			};
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.Start();
		}
		static DialogResult ShowCore(DiagnosticForm form, Func<ucDiagnosticBase> createContent, string caption) {
			// The factory runs here, on the thread that shows the form, so the content for the
			// dedicated-thread path is created on that thread.
			return form.ShowMessageBoxDialog(new XtraDialogArgs(null, null, createContent(), caption, null, 0, CYMENEX.Utils.DefaultBoolean.Default, MessageBeepSound.None));
		}
		sealed class DiagnosticForm : XtraDialogForm {
			internal bool Modeless;
			protected override DialogResult DoShowDialog(IWin32Window owner) {
				// Show(owner) does not wait for the form to close, so OK is reported at once and
				// the result is discarded by Show. Closing is wired to the first button by hand.
				if(Modeless) {
					Buttons[0].Click += OnCloseButtonClick;
					Show(owner);
					return DialogResult.OK;
				}
				return base.DoShowDialog(owner);
			}
			void OnCloseButtonClick(object sender, EventArgs e) {
				Close();
			}
		}
	}
	public static class GUIResourcesDiagnostic {
		public static void Show() {
			DiagnosticFormRunner.Show(() => new ucGUIResourcesDiagnostic(), "GUI Resources");
		}
		public static DialogResult ShowDialog() {
			return DiagnosticFormRunner.ShowDialog(() => new ucGUIResourcesDiagnostic(), "GUI Resources");
		}
	}
	public static class HandleSpyDiagnostic {
		public static void Show(HandleSpy spy) {
			DiagnosticFormRunner.Show(() => new ucHandleSpyDiagnostic(spy), "Handle Spy");
		}
		public static DialogResult ShowDialog(HandleSpy spy) {
			return DiagnosticFormRunner.ShowDialog(() => new ucHandleSpyDiagnostic(spy), "Handle Spy");
		}
	}
	public static class XtraLocalizerDiagnostic {
		public static void Show() {
			DiagnosticFormRunner.ShowOnDedicatedUIThread(() => new ucXtraLocalizerSpyDiagnostic(true), "XtraLocalizer Spy");
		}
		public static DialogResult ShowDialog() {
			return DiagnosticFormRunner.ShowDialog(() => new ucXtraLocalizerSpyDiagnostic(false), "XtraLocalizer Spy");
		}
	}
}
