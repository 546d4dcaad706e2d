/*
 * Kinds of alpha channel a thumbnail bitmap can have: unknown, plain RGB, or RGB with alpha.
 */
namespace CYMENEX.Dialogs.Core.Base.Enums
{
    internal enum WTS_ALPHATYPE
    {
        WTSAT_UNKNOWN,
        WTSAT_RGB,
        WTSAT_ARGB
    }
}
