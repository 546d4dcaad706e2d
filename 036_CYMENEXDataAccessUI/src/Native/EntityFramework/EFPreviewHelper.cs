/*
 * Supplies the UI-side stored procedure preview: it builds a dialog-based loader exception handler
 * and a cancellable wait form, both owned by the parent form, and passes them to the non-UI
 * EFPreviewHelper together with the connection, procedure and evaluated parameters, returning that
 * result unchanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.DataAccess.EntityFramework;
using CYMENEX.DataAccess.Native.EntityFramework;
using CYMENEX.DataAccess.UI;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.Images;
using CYMENEX.LookAndFeel;

namespace CYMENEX.DataAccess.UI.Native.EntityFramework {
	public static class EFPreviewHelper {
		public static object GetPreviewData(Form parentForm, UserLookAndFeel lookAndFeel, EFDataConnection connection, CYMENEX.DataAccess.EntityFramework.EFStoredProcedureInfo storedProcedure, IEnumerable<CYMENEX.Data.IParameter> evaluatedParameters) {
			var exceptionHandler = new LoaderExceptionHandler(parentForm, lookAndFeel);
			var waitingFormAct = new WaitFormActivator(parentForm, typeof(WaitFormWithCancel), true);
			// Fully qualified because within this namespace the simple name EFPreviewHelper would
			// resolve to this class, not the Native helper.
			return CYMENEX.DataAccess.Native.EntityFramework.EFPreviewHelper.GetPreviewData(connection, storedProcedure, evaluatedParameters, exceptionHandler, waitingFormAct);
		}
	}
}
