
/*
 * Four-state Doc boolean with fixed values. Inverse, 0x81, is Leave, 0x80, with the low bit set.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    public enum DocBoolWrapper { False = 0, True = 1, Leave = 0x80, Inverse = 0x81 }
}
