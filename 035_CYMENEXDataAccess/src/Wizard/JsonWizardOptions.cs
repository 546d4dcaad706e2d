/*
 * Flag options for JSON connections, plus a separate three-way choice for saving sensitive data.
 */
using System.ComponentModel;
using System;

namespace CYMENEX.DataAccess.Wizard
{
    [Flags]
    public enum JsonWizardOptions
    {
        None = 0,

        /// <summary>
        /// EditorBrowsable(Never) hides this member from editor IntelliSense, but code can still
        /// set it; combined with DisableNewConnections (2), the value is 1 + 2 = 3.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DXHelpExclude(true)]
        AlwaysSaveCredentials = 1,

        DisableNewConnections = 1 << 1
    }

    /// <summary>
    /// Plain enum, not flags: Always is 0, Never is 1 and Prompt is 2, so an unset field reads
    /// Always.
    /// </summary>
    public enum JsonSensitiveInfoSavingBehavior
    {
        Always,
        Never,
        Prompt
    }
}
