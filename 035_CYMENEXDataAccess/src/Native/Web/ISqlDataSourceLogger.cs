/*
 * Single-method sink that logs an exception.
 */
using System;

namespace CYMENEX.DataAccess.Native.Web {
    public interface ISqlDataSourceLogger {
        void LogException(Exception exception);
    }
}
