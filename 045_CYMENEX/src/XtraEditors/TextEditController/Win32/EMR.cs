/*
 * Header of an enhanced metafile record: the record type and its size in bytes.
 */
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    public struct EMR
    {
        public int iType;
        public int nSize;
    }
}
