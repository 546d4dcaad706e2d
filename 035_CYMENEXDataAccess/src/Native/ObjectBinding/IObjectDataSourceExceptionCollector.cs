/*
 * Gathers exceptions through Collect, returns them from GetErrors, and empties the store with
 * Clear.
 */
using System;

namespace CYMENEX.DataAccess.Native.ObjectBinding {
    public interface IObjectDataSourceExceptionCollector {
        void Collect(Exception e);
        System.Collections.Generic.IEnumerable<System.Exception> GetErrors();
        void Clear();
    }
}
