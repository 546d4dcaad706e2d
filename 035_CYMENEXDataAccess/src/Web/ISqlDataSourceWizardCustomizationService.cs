/*
 * Read-only contract exposing whether custom SQL is turned off and which ICustomQueryValidator
 * checks it.
 */
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.Web
{
    public interface ISqlDataSourceWizardCustomizationService
    {
        bool IsCustomSqlDisabled { get; }
        ICustomQueryValidator CustomQueryValidator { get; }
    }
}
