/*
 * Provider chooser exposing a settable DataSourceType and provider key; InitializeDataProviders
 * takes a DataSourceTypes value and the ProviderLookupItem entries to offer.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Services;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseDataProviderPageView
    {
        DataSourceType DataSourceType { get; set; }
        string ProviderKey { get; set; }
        void InitializeDataProviders(DataSourceTypes dataSourceTypes, IEnumerable<ProviderLookupItem> providers);
    }
}
