/*
 * Small helpers: one formats an exception as its full string form, and one copies a stream into
 * another in 8192-byte chunks until Read returns zero.
 */
using System;

namespace CYMENEX.Web.Internal
{
	public static class CommonUtils
	{
		public static string RaiseCallbackErrorInternal (object sender, Exception exc) {
			return string.Format("{0}", exc);
		}

		public static void CopyStream(System.IO.Stream input, System.IO.Stream output)
		{
			byte[] buffer = new byte[8192];
			int bytesRead;
			while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0) {
				output.Write(buffer, 0, bytesRead);
			}
		}
	}
}
