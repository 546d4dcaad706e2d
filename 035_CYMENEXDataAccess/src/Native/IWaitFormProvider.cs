/*
 * A contract to show a wait form and to close it, with a closeCompletely flag passed on close.
 */
namespace CYMENEX.DataAccess.Native {
	public interface IWaitFormProvider {
		void ShowWaitForm();
		void CloseWaitForm(bool closeCompletely);
	}
}
