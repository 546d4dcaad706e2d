/*
 * Exposes an ILayoutControlOwner from the layout library namespace.
 */
using CYMENEX.XtraLayout;

namespace CYMENEX.XtraEditors
{
    internal interface ILayoutAssemblyRef
    {
        ILayoutControlOwner Owner { get; }
    }
}
