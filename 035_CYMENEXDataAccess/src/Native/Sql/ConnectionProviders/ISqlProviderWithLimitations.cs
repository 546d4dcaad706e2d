/*
 * Lets a provider report its limitations as bit flags that can be combined, with None equal to
 * zero.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    using System;

    [Flags]
    public enum SqlProviderLimitations {
        None = 0,
        NoParametersInSelect = 1
    }

    public interface ISqlProviderWithLimitations {
        SqlProviderLimitations Limitations { get; }
    }
}
