/*
 * Reports whether the process runs in a Terminal Services session, answering false under partial
 * trust or when reading the system flag throws.
 */
using CYMENEX.Data.Helpers;

namespace CYMENEX.XtraScheduler.Native
{
    public static class RemoteDesktopDetector
	{
		public static bool IsRemoteSession
		{
			get
			{
				if (SecurityHelper.IsPartialTrust)
					return false;
				return DetectRemoteSession();
			}
		}

		static bool DetectRemoteSession()
        {
            bool result = false;
            try
            {
                result = System.Windows.Forms.SystemInformation.TerminalServerSession;
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
	
}
