// Does what the main application does before it starts the reloader: hands it the ReloaderParams
// over the named pipe (once). For trying the reloader by hand, see README. Run with Mono's C# shell:
//   APP_DIR=... FILES_DIR=... APP_PID=... csharp -r:<bin>/Allabex.ApplicationUpdate.Reloader.exe serve-params.csx
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using Allabex.ApplicationUpdate.Core;

var reloaderParams = new ReloaderParams
{
    UpdateFilesDir = Environment.GetEnvironmentVariable("FILES_DIR"),
    UpdateVersion = "1.1",
    AppInfo = new AppInfo
    {
        Name = "App",
        Version = "1.0",
        PreviousVersion = "1.0",
        AppPath = Environment.GetEnvironmentVariable("APP_DIR"),
        ExecutableFileName = "run.sh",
        ProcessId = int.Parse(Environment.GetEnvironmentVariable("APP_PID"))
    }
};
using (var pipe = new NamedPipeServerStream(AppUpdateConstants.NamedPipe, PipeDirection.Out))
{
    pipe.WaitForConnection();
    new BinaryFormatter().Serialize(pipe, reloaderParams);
}
