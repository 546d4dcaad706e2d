/*
 * Reports the fixed name "Unix"; version and bitness come from BasePlatformInfo.
 */
using P7ZipSharp.Native.Cross;

namespace P7ZipSharp.Native.Specific.Posix.Unix
{
    public class UnixInfo : BasePlatformInfo
    {
        #region Properties
        public override string OSName
        {
            get { return "Unix"; }
        }
        #endregion
    }
}
