/*
 * Bit-flag options with one switch; None is 0 and carries no bit, so test ShowBrowseButton with a
 * bitwise AND.
 */
using System;

namespace CYMENEX.DataAccess.Wizard
{
    [Flags]
    public enum EFWizardOptions
    {
        None = 0,
        ShowBrowseButton = 1
    }
}
