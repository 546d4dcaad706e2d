/*
 * Flags that describe how a connection is stored.
 */
using System;

namespace CYMENEX.DataAccess.Wizard.Model
{
    [Flags]
    public enum SaveConnectionMethod
    {
        /// <summary>
        /// Hardcode is 0, so HasFlag(Hardcode) is true for every value; compare it with ==.
        /// SaveToAppConfigWithCredentials is 2 + 1 = 3.
        /// </summary>
        Hardcode = 0,
        KeepCredentials = 1,
        SaveToAppConfig = 1 << 1,
        SaveToAppConfigWithCredentials = SaveToAppConfig + KeepCredentials
    }
}
