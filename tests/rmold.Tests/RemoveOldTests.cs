/*
 * Runs the built rmold.dll as a separate dotnet process and checks its exit codes and what it
 * leaves in a temporary directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Allabex.RemoveOld.Tests
{
    public class RemoveOldTests
    {
        private static int RunRmold(params string[] args)
        {
            // Stdout is redirected and read to the end before waiting, so the child cannot block
            // on a full pipe.
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "rmold.dll"));
            foreach (var a in args) psi.ArgumentList.Add(a);
            using var p = Process.Start(psi)!;
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode;
        }

        [Fact]
        public void DeletesFilesOlderThanTheGivenMinutesAndKeepsNewerOnes()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var old = Path.Combine(dir, "old.log");
            var fresh = Path.Combine(dir, "fresh.log");
            File.WriteAllText(old, "x");
            File.WriteAllText(fresh, "x");
            // The old file is backdated three hours, past the 60-minute limit given below. The
            // fresh file keeps its current write time.
            File.SetLastWriteTime(old, DateTime.Now.AddHours(-3));

            Assert.Equal(0, RunRmold("-d", dir, "-t", "60"));

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(fresh));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MissingDirectoryReturnsErrorCode()
        {
            // A random GUID name gives a directory that does not exist, which is expected to
            // return 4. "-n" on its own is expected to return 2.
            Assert.Equal(4, RunRmold("-d", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), "-t", "60"));
            Assert.Equal(2, RunRmold("-n"));
        }
    }
}
