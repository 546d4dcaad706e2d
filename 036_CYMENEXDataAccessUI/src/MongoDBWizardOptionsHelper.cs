/*
 * Resolves the MongoDB wizard options from a service provider. It prefers a registered options
 * provider. Failing that, it converts settings into options, taking them from a settings provider
 * or from fresh defaults.
 */
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Presentation;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.UI;
using CYMENEX.Utils;
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using CYMENEX.DataAccess.Wizard.Utils;
using CYMENEX.DataAccess.UI.Native.Sql;

namespace CYMENEX.DataAccess.UI
{
    public static class MongoDBWizardOptionsHelper
    {
        public static MongoDBWizardOptions GetMongoDBWizardOptions(IServiceProvider serviceProvider)
        {
            // The options provider is checked first, so when both providers are registered the
            // settings provider is never consulted.
            var p = serviceProvider.GetService<IMongoDBWizardOptionsProvider>();
            if (p != null)
            {
                return p.MongoDBWizardOptions;
            }
            else
            {
                var p2 = serviceProvider.GetService<IMongoDBWizardSettingsProvider>();
                // With no settings provider, a freshly constructed MongoDBWizardSettings is
                // converted unchanged. Nothing is altered before ToMongoDBWizardOptions runs.
                var settings = p2 == null ? new MongoDBWizardSettings() : p2.MongoDBWizardSettings;
                return settings.ToMongoDBWizardOptions();
            }
        }
    }
}
