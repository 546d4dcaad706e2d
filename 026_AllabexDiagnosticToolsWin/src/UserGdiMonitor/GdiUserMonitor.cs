/*
 * Runs one session that monitors GDI and USER object use through two hook tools. Start empties the
 * stored results, installs both hooks and sets Worked. Stop clears Worked, uninstalls the hooks
 * and takes each tool's Collector as the result. LogError writes to a logger that does nothing
 * until SetLoggerFactory supplies a factory.
 */
using Microsoft.Extensions.Logging;

using System;
using System.Collections.Generic;

namespace Allabex.DiagnosticTools.Win.UserGdiMonitor
{
	public static class GdiUserMonitor
	{
		private static Dictionary<IntPtr, List<UserHookTool.UserData>> s_userObjects;
		private static Dictionary<IntPtr, List<GdiHookTool.GdiData>> s_gdiObjects;

		static GdiUserMonitor()
		{
			Worked = false;
			s_userObjects = new Dictionary<IntPtr, List<UserHookTool.UserData>>();
			s_gdiObjects = new Dictionary<IntPtr, List<GdiHookTool.GdiData>>();
		}

		public static bool Worked { get; private set; }

		private static ILogger s_logger = Microsoft.Extensions.Logging.Abstractions.NullLoggerFactory.Instance.CreateLogger("GdiUserMonitor");

		public static void SetLoggerFactory(ILoggerFactory factory)
		{
			s_logger = factory.CreateLogger("GdiUserMonitor");
		}

		internal static void LogError(Exception ex, string message)
		{
			s_logger.LogError(ex, message);
		}

		public static void Start()
		{
			s_userObjects.Clear();
			s_gdiObjects.Clear();
			GdiHookTool.Install();
			UserHookTool.Install();
			Worked = true;
		}



		public static void Stop()
		{
			Worked = false;
			GdiHookTool.Uninstall();
			UserHookTool.Uninstall();
			// The results are filled only here, after both hooks are uninstalled, so they stay
			// empty while monitoring runs.
			s_gdiObjects = GdiHookTool.Collector;
			s_userObjects = UserHookTool.Collector;
		}
	}
}
