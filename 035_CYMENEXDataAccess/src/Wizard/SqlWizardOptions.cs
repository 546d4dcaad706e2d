/*
 * Flag options for SQL connections; each member is a distinct bit from 1 to 128.
 */
using System.ComponentModel;
using System;

namespace CYMENEX.DataAccess.Wizard
{
    [Flags]
    public enum SqlWizardOptions
    {
        None = 0,
        /// <summary>
        /// Hidden from editor IntelliSense, but still a valid bit (1) when set in code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DXHelpExclude(true)]
        AlwaysSaveCredentials = 1,
        DisableNewConnections = 1 << 1,
        EnableCustomSql = 1 << 2,
        QueryBuilderLight = 1 << 3,
        QueryBuilderTreeListView = 1 << 4,
        LegacyExpressionEditor = 1 << 5,
        MultiQueryWizard = 1 << 6,
        LegacyMasterDetailEditor = 1 << 7,
        /// <summary>
        /// Composite of 32 + 128 + 16 = 176; HasFlag(LegacyUI) is true only when all three bits are
        /// set, so a value with only LegacyExpressionEditor fails it.
        /// </summary>
        LegacyUI = LegacyExpressionEditor + LegacyMasterDetailEditor + QueryBuilderTreeListView
    }
}
