/*
 * Reflection lookups: whether a Type has bindable members, an ObjectMember found on a data source
 * object by member name and ParameterList, and a ConstructorInfo matching a ParameterList.
 */
using CYMENEX.DataAccess.ObjectBinding;
using System;
using System.Reflection;

namespace CYMENEX.DataAccess.Wizard.Native
{
    public interface IObjectTypeInfoProvider
    {
        bool TypeHasBindableMembers(Type typeName);
        ObjectMember FindMember(object dataSource, string dataMember, ParameterList parameters);
        ConstructorInfo FindConstructor(Type type, ParameterList parameters);
    }
}
