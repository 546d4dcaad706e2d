/*
 * Supplies the data components in a designer that may be combined into a federation. Every
 * DataComponentBase component from the host passes through the optional predicate.
 * Federation-based components are kept only when they are a FederationDataSource, and a missing
 * host yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
    public class DesignFederatedDataSourceProvider : IFederatedDataSourceProvider
    {
        readonly IDesignerHost designerHost;
        readonly Predicate<DataComponentBase> predicate;

        public DesignFederatedDataSourceProvider(IDesignerHost designerHost, Predicate<DataComponentBase> predicate = null)
        {
            this.designerHost = designerHost;
            // With no predicate, every component passes the caller's filter.
            this.predicate = predicate ?? (_ => true);
        }
        public IEnumerable<DataComponentBase> GetDataSources()
        {
            // ToArray takes a snapshot of the host's components at call time.
            return designerHost?.AllComponents<DataComponentBase>()
                .Where(DataSourceIsAvailableForFederation).ToArray()
                ?? Enumerable.Empty<DataComponentBase>();
        }

        private bool DataSourceIsAvailableForFederation(DataComponentBase dataSource)
        {
            var isAvailable = predicate(dataSource);
            // For example, a FederationDataSourceBase that is not a FederationDataSource is
            // dropped even when the predicate returns true; any other type keeps the predicate's
            // result.
            return dataSource is FederationDataSourceBase
                ? isAvailable && dataSource is FederationDataSource
                : isAvailable;
        }
    }
}
