/*
 * Resolves the JSON wizard options from a service provider, with one fallback after another. An
 * options provider, if registered, is used directly. Otherwise settings are converted into
 * options.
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
    public static class JsonWizardOptionsHelper
    {
        public static JsonWizardOptions GetJsonWizardOptions(IServiceProvider serviceProvider)
        {
            var p = serviceProvider.GetService<IJsonWizardOptionsProvider>();
            if (p != null)
            {
                return p.JsonWizardOptions;
            }
            else
            {
                // Settings come from a settings provider when one exists. Otherwise a default
                // JsonWizardSettings is used, so the caller always gets options built from
                // something.
                var p2 = serviceProvider.GetService<IJsonWizardSettingsProvider>();
                var settings = p2 == null ? new JsonWizardSettings() : p2.JsonWizardSettings;
                // Both settings branches pass through ToJsonWizardOptions, so the conversion is
                // the same whatever the settings source.
                return settings.ToJsonWizardOptions();
            }
        }
    }
}
