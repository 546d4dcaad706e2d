/*
 * Reports a connection failure to the user through a LoaderExceptionHandler. The handler is owned
 * by the given window, styled with the given look and feel, and set up with localized error and
 * cancellation messages.
 */
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;
using System;
using System.Windows.Forms;
using CYMENEX.DataAccess.Localization;
using CYMENEX.DataAccess.UI.Localization;

namespace CYMENEX.DataAccess.UI.Native
{
    public static class UIConnectionExceptionHandler
    {
        public static void HandleException(Exception exception, IWin32Window win32Window, UserLookAndFeel lookAndFeel)
        {
            IExceptionHandler exceptionHandler = new LoaderExceptionHandler(win32Window, lookAndFeel)
            {
                ErrorsMessage = DataAccessUILocalizer.GetString(DataAccessUIStringId.ServiceErrorsMessage),
                CanceledMessage = DataAccessLocalizer.GetString(DataAccessStringId.LoadingDataCanceledMessage)
            };
            // An inner exception, when present, is handled in place of its wrapper.
            exceptionHandler.HandleException(exception.InnerException ?? exception);
        }
    }
}
