/*
 * Exposes parameter-type lookups through a lazily created shared instance, passing each call with
 * its context name straight to the static ParameterEditorService methods.
 */
using CYMENEX.DataAccess.UI;
using CYMENEX.XtraReports.Design;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.UI.Native.ParametersGrid {
    public class ParameterTypesService : IParameterEditorService
    {
        private static IParameterEditorService instance;
        public static IParameterEditorService Instance
        {
            get
            {
                // Builds the instance on the first read and returns that same object on later
                // reads.
                return instance ?? (instance = new ParameterTypesService());
            }
        }

        public string GetDisplayNameByParameterType(string contextName, Type type)
        {
            return ParameterEditorService.GetDisplayNameByParameterType(contextName, type);
        }

        /// <summary>
        /// Being virtual, a subclass can replace the returned type-to-name map, while
        /// GetDisplayNameByParameterType still always goes to the static service.
        /// </summary>
        public virtual Dictionary<Type, string> GetParameterTypes(string contextName)
        {
            return ParameterEditorService.GetParameterTypes(contextName);
        }
    }
}
