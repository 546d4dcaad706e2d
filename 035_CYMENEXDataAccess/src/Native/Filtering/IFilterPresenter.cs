/*
 * Creates a parameter from a name and a .NET type for the filter UI.
 */
#nullable enable

using System;
using CYMENEX.Data;

namespace CYMENEX.DataAccess.Native.Filtering
{
    public interface IFilterPresenter
    {
        IParameter CreateParameter(string name, Type type);
    }
}
