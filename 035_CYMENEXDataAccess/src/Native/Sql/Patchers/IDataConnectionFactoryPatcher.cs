/*
 * Internal disposable patcher that returns a data connection factory patcher.
 */
using System;

namespace CYMENEX.DataAccess.Native.Sql.Patchers {
    internal interface IDataConnectionFactoryPatcher : IDisposable {
        IDataConnectionFactoryPatcher GetDataConnectionFactoryPatcher();
    }
}
