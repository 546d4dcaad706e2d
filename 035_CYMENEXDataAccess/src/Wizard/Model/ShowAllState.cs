/*
 * Four distinct bits, 1, 2, 4 and 8; All adds them to 15, and because the bits do not overlap, the
 * sum equals their bitwise OR.
 */
using System;

namespace CYMENEX.DataAccess.Wizard.Model
{
    [Flags]
    public enum ShowAllState
    {
        None = 0,
        Assemblies = 1,
        Classes = 1 << 1,
        Members = 1 << 2,
        Constructors = 1 << 3,
        All = Assemblies + Classes + Members + Constructors
    }
}
