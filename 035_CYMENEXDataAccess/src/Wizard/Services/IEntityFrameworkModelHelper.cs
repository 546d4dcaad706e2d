/*
 * Exposes whether a custom assembly is used, its path, referenced assembly names, EF containers
 * and the current model, plus RefreshEntityModel, which returns nothing, and OpenAssembly, which
 * takes a file path and an IExceptionHandler and returns a bool.
 */
using CYMENEX.DataAccess.Native.EntityFramework;
using CYMENEX.Entity.Model;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface IEntityFrameworkModelHelper
    {
        bool IsCustomAssembly { get; }
        string CustomAssemblyPath { get; }
        string[] ReferencedAssemblies { get; }
        IEnumerable<IContainerInfo> Containers { get; }
        DataAccessEntityFrameworkModel EntityFrameworkModel { get; }
        void RefreshEntityModel();
        bool OpenAssembly(string filePath, IExceptionHandler exceptionHandler);
    }
}
