using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Allabex.DiagnosticTools.Win.Tests
{
    // Runtime as the part loads it: the embedded libraries are written out and loaded, and the crash
    // info of a dump of a running .NET process (the dotnet CLI waiting for F# interactive, dumped with
    // the runtime's createdump) lists its threads.
    public class RuntimeTests
    {
        [Fact]
        public void GetCrashInfo_lists_the_threads_of_a_dump()
        {
            string dump = Path.Combine(Path.GetTempPath(), "dump-" + Path.GetRandomFileName());
            var start = new ProcessStartInfo("dotnet", "fsi --quiet") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process dotnet = Process.Start(start))
            {
                dotnet.StandardInput.WriteLine("printfn \"ready\";;");
                while (dotnet.StandardOutput.ReadLine() is string line && line != "ready")
                {
                }
                Run(CreateDump(), $"-f {dump} {dotnet.Id}");
                dotnet.StandardInput.Close();
                dotnet.WaitForExit();
            }

            try
            {
                Assert.Contains("Microsoft.DotNet.Cli.Program.Main(", Runtime.GetCrashInfo(dump));
                Assert.Contains(Runtime.GetLibraryInfo(dump), module => module.EndsWith("/libcoreclr.so"));
            }
            finally
            {
                File.Delete(dump);
            }
        }

        [Fact]
        public void PerformanceAnalyzer_goes_on_when_the_raw_data_cannot_be_saved()
        {
            var analyzer = new PerformanceAnalyzer(Microsoft.Extensions.Logging.Abstractions.NullLoggerFactory.Instance);
            analyzer.Start(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "missing"));
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (analyzer.LastRawDataFileName == null && DateTime.UtcNow < deadline)
                System.Threading.Thread.Sleep(10);
            System.Threading.Thread.Sleep(200);

            // The periodic save into a missing folder fails on the sampling thread; the process lives on.
            string pure = analyzer.Stop(Path.GetTempPath());
            Assert.NotNull(analyzer.LastRawDataFileName);
            Assert.True(File.Exists(pure));
            File.Delete(pure);
        }

        // "Microsoft.NETCore.App 10.0.12 [/usr/share/dotnet/shared/Microsoft.NETCore.App]" -> createdump of that runtime
        private static string CreateDump()
        {
            string[] runtime = Run("dotnet", "--list-runtimes").Split('\n').Last(line => line.StartsWith("Microsoft.NETCore.App ")).Split(new[] { ' ' }, 3);
            return Path.Combine(runtime[2].Trim('[', ']'), runtime[1], "createdump");
        }

        private static string Run(string file, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }
    }
}
