/*
 * Single method returning connection descriptions as a string-to-string dictionary, so each key
 * appears at most once.
 */
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Web.Native
{
    public interface IDataSourceWizardJsonConnectionDescriptionsProvider
    {
        IDictionary<string, string> GetConnectionDescriptions();
    }
}
