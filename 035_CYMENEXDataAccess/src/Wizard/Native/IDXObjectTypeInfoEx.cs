/*
 * Two internal interfaces, visible only inside this assembly, extend assembly and type info with
 * display state and type traits.
 */
using CYMENEX.Entity.ProjectModel;
using System;

namespace CYMENEX.DataAccess.Wizard.Native
{
    /// <summary>
    /// Assembly entry that adds a highlight flag and a System.Version.
    /// </summary>
    interface IDXAssemblyInfoEx : IDXAssemblyInfo, IHasTypesCache, IHasName
    {
        bool IsHighlighted { get; }
        Version Version { get; }
    }

    /// <summary>
    /// Type entry that adds the declaring type's full name, highlight and visibility flags,
    /// reflection-style traits, and flags marking EF context and XPObject types.
    /// </summary>
    interface IDXTypeInfoEx : IDXTypeInfo, IHasName
    {
        string DeclaringTypeFullName { get; }

        bool IsHighlighted { get; }
        bool IsVisible { get; }

        bool IsGenericTypeDefinition { get; }
        bool IsEnum { get; }
        bool IsNested { get; }
        bool IsInterface { get; }
        bool IsAbstract { get; }
        bool IsSealed { get; }

        bool IsEFContext { get; }
        bool IsXPObject { get; }
    }
}
