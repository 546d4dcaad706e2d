/*
 * Reports the fixed name "Mac OS X"; version and bitness come from BasePlatformInfo.
 */
using P7ZipSharp.Native.Cross;

namespace P7ZipSharp.Native.Specific.Posix.MacOSX
{
    public class MacOSXInfo : BasePlatformInfo
    {
        #region Properties
        public override string OSName
        {
            get { return "Mac OS X"; }
        }
        #endregion
    }
}
