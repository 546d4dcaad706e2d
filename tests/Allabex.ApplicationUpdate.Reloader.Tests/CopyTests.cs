/*
 * Drives the reloader's Copy worker end to end in a fresh directory tree under the temp folder.
 * The constructor builds an app directory holding old a.dll and b.dll and a run.sh that exits 0,
 * plus a download set with new versions of both DLLs. It starts a sleep process whose id is passed
 * as the application's ProcessId, and sends the parameters to Copy over the named pipe. Each test
 * then calls Start, and RestoreApp where needed, on that prepared instance and checks the file
 * contents. xUnit builds a new instance for every fact, so each test gets its own root, process
 * and pipe exchange.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using Allabex.ApplicationUpdate.Core;
using Allabex.ApplicationUpdate.Logger;
using Allabex.WCF.Common;
using Allabex.WCF.UpdateService.Common;
using Xunit;

namespace Allabex.ApplicationUpdate.Reloader.Tests
{
    // The worker as the form drives it: parameters over the named pipe, Start (close the application,
    // archive it, copy the update set, run it), and RestoreApp after a failed copy.
    public class CopyTests : IDisposable
    {
        /// <summary>
        /// A random name keeps runs from sharing a tree; Dispose deletes the whole root.
        /// </summary>
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "reloader-" + Path.GetRandomFileName());
        private readonly string m_app;
        /// <summary>
        /// Field initializers run before the constructor body, so the process exists when its Id
        /// goes into AppInfo; the 60-second sleep bounds its life if nothing ends it.
        /// </summary>
        private readonly Process m_mainApp = Process.Start("sleep", "60");

        public CopyTests()
        {
            m_app = Path.Combine(m_root, "app");
            var files = Path.Combine(m_root, "download", "files");
            Directory.CreateDirectory(m_app);
            Directory.CreateDirectory(files);
            foreach (var name in new[] { "a.dll", "b.dll" })
            {
                File.WriteAllText(Path.Combine(m_app, name), "old " + name);
                File.WriteAllText(Path.Combine(files, name), "new " + name);
            }
            // run.sh is the ExecutableFileName in the params; chmod and WaitForExit make it
            // executable before any test can try to run it.
            File.WriteAllText(Path.Combine(m_app, "run.sh"), "#!/bin/sh\nexit 0\n");
            Process.Start("chmod", "+x " + Path.Combine(m_app, "run.sh")).WaitForExit();

            // The log file sits inside the root, so Dispose removes it with everything else.
            Copy.Logger = new UpdateLogger(new UpdateLoggerInfo(Path.Combine(m_root, "update.log")), true);
            var reloaderParams = new ReloaderParams
            {
                UpdateFilesDir = files,
                UpdateVersion = "1.1",
                AppInfo = new AppInfo { Name = "App", Version = "1.0", PreviousVersion = "1.0", AppPath = m_app, ExecutableFileName = "run.sh", ProcessId = m_mainApp.Id }
            };
            // The server runs on its own task because LoadInputParams below connects as the client
            // and blocks reading; the using closes the pipe right after the one object is written.
            var server = Task.Run(() =>
            {
                using (var pipe = new NamedPipeServerStream(AppUpdateConstants.NamedPipe, PipeDirection.Out))
                {
                    pipe.WaitForConnection();
                    new BinaryFormatter().Serialize(pipe, reloaderParams);
                }
            });
            // LoadInputParams must read the ReloaderParams from the pipe and return non-null;
            // server.Wait then rethrows any server-side failure before the test starts.
            Assert.NotNull(Copy.LoadInputParams(new[] { "" }));
            server.Wait();
        }

        /// <summary>
        /// This initializer also runs before the constructor body, so the instance is ready when
        /// the constructor configures it.
        /// </summary>
        private Copy Copy { get; } = new Copy();

        /// <summary>
        /// Path segments are joined under the app directory, e.g. Text("update", "archive", "1.0",
        /// "a.dll") reads app/update/archive/1.0/a.dll.
        /// </summary>
        private string Text(params string[] path) => File.ReadAllText(Path.Combine(m_app, Path.Combine(path)));

        [Fact]
        public void UpdateReplacesFilesAndKeepsArchive()
        {
            Copy.Start();

            Assert.True(m_mainApp.HasExited);
            Assert.Equal("new a.dll", Text("a.dll"));
            Assert.Equal("new b.dll", Text("b.dll"));
            // The archive folder is named 1.0, which is the version given in AppInfo.
            Assert.Equal("old a.dll", Text("update", "archive", "1.0", "a.dll"));
            Assert.Equal("old b.dll", Text("update", "archive", "1.0", "b.dll"));
        }

        [Fact]
        public void FailedCopyRollsBack()
        {
            string error = null, backOff = null;
            Copy.EventErrorCopy += name => error = name;
            Copy.EventBackOff += name => backOff = name;

            // b.dll stays busy (readable, not writable) while the update copies.
            using (new FileStream(Path.Combine(m_app, "b.dll"), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The read handle is released when the using ends, so RestoreApp below can write
                // b.dll again.
                Copy.Start();
            }
            Assert.NotNull(error);

            // Both files must come back old, including a.dll, which the failed run may already
            // have replaced.
            Copy.RestoreApp();

            Assert.Equal(Copy.BackOffGood, backOff);
            Assert.Equal("old a.dll", Text("a.dll"));
            Assert.Equal("old b.dll", Text("b.dll"));
        }

        [Fact]
        public void InputParamsAdmitOnlyTheirOwnTypes()
        {
            // Only this formatter uses ReloaderParamsBinder; the writers below are unbound, so the
            // binder is checked on reading alone.
            var formatter = new BinaryFormatter { Binder = new ReloaderParamsBinder() };
            var uri = new Uri("http://updates.local/app/");
            using (var stream = new MemoryStream())
            {
                // The nested enum, UpdateServerInfo, ServiceAddress and Uri must all get past the
                // binder for this round trip to succeed.
                new BinaryFormatter().Serialize(stream, new ReloaderParams
                {
                    UpdateSourceType = UpdateSourceType.RootDir,
                    UpdateServer = new UpdateServerInfo { Address = new ServiceAddress { Uri = uri }, Timeout = 30 }
                });
                stream.Position = 0;
                var read = (ReloaderParams)formatter.Deserialize(stream);
                Assert.Equal(UpdateSourceType.RootDir, read.UpdateSourceType);
                Assert.Equal(uri, read.UpdateServer.Address.Uri);

                // The stream is emptied and rewound so the second read sees only the Version
                // object, which the binder must refuse.
                stream.SetLength(0);
                new BinaryFormatter().Serialize(stream, new Version(1, 1));
                stream.Position = 0;
                Assert.Throws<SerializationException>(() => formatter.Deserialize(stream));
            }
        }

        public void Dispose()
        {
            // Start may already have ended the process, and killing an exited process would throw.
            if (!m_mainApp.HasExited) m_mainApp.Kill();
            // An IOException during cleanup is ignored so that it cannot fail a test that has
            // already passed.
            try { Directory.Delete(m_root, true); } catch (IOException) { }
        }
    }
}
