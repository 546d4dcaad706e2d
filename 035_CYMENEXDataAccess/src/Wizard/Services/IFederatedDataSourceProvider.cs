/*
 * Single method yielding a sequence of DataComponentBase instances.
 */
using CYMENEX.DataAccess.DataFederation;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface IFederatedDataSourceProvider
    {
        IEnumerable<DataComponentBase> GetDataSources();
    }
}
