/*
 * Produces a message string for an exception.
 */
using System;

namespace CYMENEX.DataAccess.Native.Web {
    public interface IExceptionHandlerProxy {
        string GetExceptionMessage(Exception ex);
    }
}
