/*
 * Hosts a wizard in a modal skinned dialog and sends its messages, confirmations and wait form to
 * that dialog while it exists, otherwise to the owner window. CreateWizardView must be called
 * before Run, because Run uses the stored view; Run shows it modally, and the wizard's Completed
 * event closes it with OK and clears the reference.
 */
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using System.ComponentModel;
using CYMENEX.Data.WizardFramework;
using CYMENEX.DataAccess.Wizard;
using System.Diagnostics.CodeAnalysis;
using System.Data.Common;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.UI.Native;
using CYMENEX.XtraEditors;
using System.Drawing;
using CYMENEX.DataAccess.UI.Localization;

namespace CYMENEX.DataAccess.UI.Wizard {
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "The base class relies on it.")]
	public class WizardRunnerContext : UIRunnerContext, IWizardRunnerContext {
		WizardView view;
		IWaitFormActivator waitFormActivator;
		public WizardRunnerContext(UserLookAndFeel lookAndFeel, IWin32Window owner)
			: base(lookAndFeel, owner) {
		}
		public IWaitFormActivator WaitFormActivator {
			get { return waitFormActivator ?? (waitFormActivator = CreateWaitFormActivator()); }
		}
		public bool Run<TModel>(Data.WizardFramework.Wizard<TModel> wizard) where TModel : IWizardModel {
			((UserLookAndFeel)view.LookAndFeel).ParentLookAndFeel = LookAndFeel;
			wizard.Completed += (sender, e) => {
				// The null check makes a repeated Completed harmless; clearing view afterwards
				// sends later captions and messages to the owner.
				if(view != null) {
					view.DialogResult = DialogResult.OK;
					view.Close();
					view = null;
				}
			};
			return ShowWizard<TModel>();
		}
		protected virtual bool ShowWizard<TModel>() where TModel : IWizardModel {
			// Any close other than the OK set by Completed, such as the user cancelling, yields
			// false.
			return view.ShowDialog(Owner) == DialogResult.OK;
		}
		protected override string GetCaption() {
			return view != null ? view.Text : null;
		}
		protected override IWin32Window GetWindow() {
			return (IWin32Window)view ?? Owner;
		}
		public IWizardView CreateWizardView(string wizardTitle, Size wizardSize) {
			view = CreateWizardViewCore();
			view.Text = wizardTitle;
			// Size.Empty keeps the view's default size.
			if(wizardSize != Size.Empty)
				view.Size = wizardSize;
			return view;
		}
		protected virtual WizardView CreateWizardViewCore() {
			return new WizardView();
		}
		public void ShowMessage(string message) {
			string caption = view != null ? view.Text : DataAccessUILocalizer.GetString(DataAccessUIStringId.MessageBoxWarningTitle);
			ShowMessage(message, caption);
		}
		public void ShowMessage(string message, string caption) {
			XtraMessageBox.Show(LookAndFeel, (IWin32Window)view ?? Owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		public bool Confirm(string message) {
			IWin32Window parent;
			string caption;
			if(view != null) {
				parent = view;
				caption = view.Text;
			} else {
				parent = Owner;
				caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.MessageBoxConfirmationTitle);
			}
			return XtraMessageBox.Show(LookAndFeel, parent, message, caption,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
		}
		IWaitFormActivator CreateWaitFormActivator() {
			// As binds tighter than ??, so this is view ?? (Owner as Form); since
			// WaitFormActivator caches the result, the parent is fixed at first access and is null
			// if no view exists and the owner is not a Form.
			return new WaitFormActivator(view ?? Owner as Form, typeof(WaitFormWithCancel), true);
		}
		public void Dispose() {
			if(view != null)
				view.Dispose();
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
	public class DefaultWizardRunnerContext : WizardRunnerContext {
		public DefaultWizardRunnerContext(UserLookAndFeel lookAndFeel, IWin32Window owner)
			: base(lookAndFeel, owner) {
		}
	}
}
