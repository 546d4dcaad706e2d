// Removes/creates the native image of the application's executable with ngen.exe of the running
// framework. Windows only: elsewhere (Mono) there is no ngen.exe, and both calls only write to the
// log that they did nothing.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Allabex.ApplicationUpdate.Logger;

namespace Allabex.ApplicationUpdate.Core
{
    public static class Ngen
    {
        public static void Install(AppInfo appInfo, BaseLogger logger) => Run("install", appInfo, logger);

        public static void Uninstall(AppInfo appInfo, BaseLogger logger) => Run("uninstall", appInfo, logger);

        private static void Run(string command, AppInfo appInfo, BaseLogger logger)
        {
            var ngen = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "ngen.exe");
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || !File.Exists(ngen))
            {
                logger.WriteEntry($"NGen {command}: no ngen.exe on this platform, nothing done.");
                return;
            }
            try
            {
                var startInfo = new ProcessStartInfo(ngen, $"{command} \"{appInfo.ExecutablePath}\" /nologo")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true
                };
                using (var process = Process.Start(startInfo))
                {
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    logger.WriteEntry($"NGen {command} {appInfo.ExecutablePath}: {process.ExitCode}{Environment.NewLine}{output}");
                }
            }
            catch (Exception ex)
            {
                logger.WriteEntry($"NGen {command} {appInfo.ExecutablePath}: {ex}");
            }
        }
    }
}
