// The reloader's start. Arguments as Copy.CreateLogger/LoadInputParams read them:
//   <log settings, base64>                     parameters come over the named pipe AppUpdateConstants.NamedPipe
//   <anonymous pipe handle> <log settings>     parameters come over the anonymous pipe
using System;
using System.Windows.Forms;

namespace Allabex.ApplicationUpdate.Reloader
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Copy.CreateLogger(args);
            var copy = new Copy();
            if (copy.LoadInputParams(args) == null)
            {
                return (int)WorkerExitCode.InvalidParams;
            }
            return (int)UpdateFormHost.Show(copy);
        }
    }
}
