/*
 * A plain list of autocorrect providers, adding no members to List.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Services.Implementation {
    #region AutoCorrectProviderCollection
    public class AutoCorrectProviderCollection : List<IAutoCorrectProvider> {
    }
    #endregion
}
