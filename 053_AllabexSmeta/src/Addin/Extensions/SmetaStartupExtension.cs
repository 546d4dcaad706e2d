/*
 * Runs startup work for the main add-in when the main menu opens. First it registers the main data
 * source and, on a worker thread, logs in to fill SmetaTask.IsDevelopDb and SmetaTask.UserLink.
 * After that it opens the business-period and user-organization presenters. Last, it reads a
 * settings case to decide whether to register an external device through KKTModel. The login task
 * is awaited before the presenters open, and each step logs its own errors so a failure does not
 * stop the later steps.
 */
using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Abstract.Presenters;
using Allabex.Core.DomainControllers.Addins;
using Allabex.Core.DomainControllers.Presenters;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.Utils;
using Allabex.Smeta.DomainControllers.Models;
using Allabex.Smeta.DomainControllers.Presenters;
using Allabex.Smeta.DomainModels;
using Allabex.Smeta.Utils;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Allabex.Smeta.Addin.Extensions
{
    public class SmetaStartupExtension : DbDrivenStartupExtension
    {
        /// <summary>
        /// A new DbCompatInfo is built on every read, tying the Smeta complex flag to version
        /// "20.02" and the domain-objects assembly name.
        /// </summary>
        public override DbCompatInfo DbCompatInfo => new DbCompatInfo(ComplexFlags.Smeta, "20.02", "Allabex.Smeta.DomainObjects.dll");

        /// <summary>
        /// Declared async void, so callers cannot await it; every awaited step has its own catch,
        /// which keeps exceptions from leaving the method.
        /// </summary>
        public override async void OnMainMenuOpened()
        {
            if (IsMainAddin)
            {
                // Null-conditional: if DataSources is null or holds no main source, the login
                // block is skipped but the presenters are still opened.
                DataSource source = DataSources?.Find(ds => ds.IsMain);
                if (source != null)
                {
                    SmetaDataSourceProvider.AddDataSource(source);
                    await Task.Run(async () =>
                    {
                        UserLoginModel loginModel = null;
                        try
                        {
                            // If resolving the model throws, loginModel stays null and the
                            // UserLink step below short-circuits to 0.
                            loginModel = SimpleModelProvider.ResolveModel<UserLoginModel>(source);
                            SmetaTask.IsDevelopDb = await loginModel.LoginAsync();
                        }
                        catch(Exception ex) { ErrorHelper.LogError("Определение базы разработки", ex); }

                        int userLink = 0;
                        try
                        {
                            // This is still tried when LoginAsync threw, as long as the model
                            // itself resolved.
                            userLink = loginModel == null ? 0 : await loginModel.GetUserLinkAsync();
                        }
                        catch (Exception ex)
                        {
                            ErrorHelper.LogError("Определение UserLink", ex);
                        }
                        // Always assigned, so UserLink becomes 0 whenever the lookup failed or was
                        // skipped.
                        SmetaTask.UserLink = userLink;
                    });
                }

                try
                {
                    // Runs only after the login task above has finished, because that task is
                    // awaited.
                    PresenterProvider.ResolvePresenter<BusinessPeriodPresenter>(outcomeIdentifier: new BusinessPeriodIdentifier(true)).BeginOpen();
                    PresenterProvider.ResolvePresenter<UserOrganizationsPresenter>().BeginOpen();
                }
                catch (Exception ex)
                {
                    ErrorHelper.LogError("", ex);
                }
            }

            if (IsMainAddin)
            {
                int useExternalDeviceCase = await Task.Run(async () =>
                { 
                    try
                    {
                        // A read failure is logged and gives 0, which counts as "no external
                        // device".
                        return await SimpleModelProvider.ResolveModel<SettingsModel>().GetCaseAsync("NASTR_EXTERNAL_DEVICE", "CASE_VALUE");
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.LogError("", ex);
                        return 0;
                    }
                });

                // Only the exact value 1 turns on registration; 0, 2 or any other value skips it.
                if (useExternalDeviceCase == 1)
                {
                    try
                    {
                        KKTModel kktModel = SimpleModelProvider.ResolveModel<KKTModel>();

                        DataTable extDeviceDataTable = await kktModel.GetExternalDevice();
                        // The table fetched just above is passed straight on to register the
                        // device in the same model instance.
                        kktModel.RegisterExternalDevice(extDeviceDataTable);
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.LogError("", ex);
                    }
                }
            }
        }
    }
}
