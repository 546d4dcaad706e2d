using System;

namespace CYMENEX.AspNetCore {
    /// <summary>
    /// Flags enum: values combine bitwise, e.g. ThirdParty | CYMENEX is 3.
    /// </summary>
    [Flags]
    public enum ResourcesType {
        None = 0,
        ThirdParty = 1 << 0,
        CYMENEX = 1 << 1
    }
}
