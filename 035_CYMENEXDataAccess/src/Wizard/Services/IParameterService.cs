/*
 * Pairs AddParameter and CreateParameter with display strings, a CanCreateParameters flag and the
 * current IParameter sequence.
 */
using CYMENEX.Data;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface IParameterService
    {
        string AddParameterString { get; }
        void AddParameter(IParameter parameter);
        /// <summary>
        /// Takes a System.Type and returns only the IParameter interface, so the implementation
        /// chooses the concrete parameter class.
        /// </summary>
        IParameter CreateParameter(Type type);
        string CreateParameterString { get; }

        bool CanCreateParameters { get; }
        IEnumerable<IParameter> Parameters { get; }
    }
}
