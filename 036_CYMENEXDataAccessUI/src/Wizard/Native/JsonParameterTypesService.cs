/*
 * Supplies a map from parameter types to names for a given context name.
 */
namespace CYMENEX.DataAccess.UI.Wizard.Native
{
    using System;
    using System.Collections.Generic;
    using CYMENEX.DataAccess.UI.Native.ParametersGrid;

    class JsonParameterTypesService : ParameterTypesService
    {
        public override Dictionary<Type, string> GetParameterTypes(string contextName)
        {
            // A new empty dictionary on every call, whatever contextName holds.
            return new Dictionary<Type, string>();
        }
    }
}
