/*
 * Holds one extension and its optional added extension, both set only at construction.
 */
namespace P7ZipSharp
{
    public class CArcExtInfo
    {
        public string? Ext { get; private set; }
        public string? AddExt { get; private set; }

        public CArcExtInfo(string? ext = null, string? addExt = null)
        {
            Ext = ext;
            AddExt = addExt;
        }
    }
}
