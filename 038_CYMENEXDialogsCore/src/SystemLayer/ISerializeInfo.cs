/*
 * Serialized item data that rebuilds a shell item using a service provider.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.SystemLayer
{
    public interface ISerializeInfo
    {
        ShellItem Deserialize(IServiceProvider serviceProvider);
    }
}
