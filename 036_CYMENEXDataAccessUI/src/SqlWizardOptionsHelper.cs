/*
 * Resolves the SQL wizard options from a service provider. A registered options provider wins.
 * Otherwise settings are converted into options, coming from a settings provider or from built-in
 * defaults.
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
    public static class SqlWizardOptionsHelper
    {
        public static SqlWizardOptions GetSqlWizardOptions(IServiceProvider serviceProvider)
        {
            // The options provider takes precedence, and its options are returned without passing
            // through the settings conversion.
            var p = serviceProvider.GetService<ISqlWizardOptionsProvider>();
            if(p != null)
            {
                return p.SqlWizardOptions;
            }
            else
            {
                var p2 = serviceProvider.GetService<ISqlWizardSettingsProvider>();
                // Only the fallback default sets EnableCustomSql to true. Settings from a provider
                // are converted as they are, so their own EnableCustomSql value is kept.
                var settings = p2 == null ? new SqlWizardSettings() { EnableCustomSql = true } : p2.SqlWizardSettings;
                return settings.ToSqlWizardOptions();
            }
        }
    }
}
