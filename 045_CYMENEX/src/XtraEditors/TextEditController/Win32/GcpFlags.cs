/*
 * Bit flags for character placement options. Each member is a single distinct power of two, so
 * they combine with |; for example, GCP_REORDER | GCP_LIGATE gives 2 + 32 = 34.
 */
using System;
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    [Flags()]
    public enum GcpFlags
    {
        GCP_DBCS = 1,
        GCP_REORDER = 2,
        GCP_USEKERNING = 8,
        GCP_GLYPHSHAPE = 16,
        GCP_LIGATE = 32,
        GCP_DIACRITIC = 256,
        GCP_KASHIDA = 1024,
        GCP_ERROR = 32768,
        GCP_JUSTIFY = 65536,
        GCP_CLASSIN = 524288,
        GCP_MAXEXTENT = 1048576,
        GCP_JUSTIFYIN = 2097152,
        GCP_DISPLAYZWG = 4194304,
        GCP_SYMSWAPOFF = 8388608,
        GCP_NUMERICOVERRIDE = 16777216,
        GCP_NEUTRALOVERRIDE = 33554432,
        GCP_NUMERICSLATIN = 67108864,
        GCP_NUMERICSLOCAL = 134217728
    }
}
