using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Clr = Microsoft.Diagnostics.Runtime;

namespace Allabex.Diagnostics.Runtime.ClrRuntime
{
    /// <summary>
    /// Снимки стеков управляемых нитей процесса
    /// </summary>
    public static class PerformanceAnalyzer
    {
        /// <summary>
        /// Стеки управляемых нитей процесса по снимку процесса
        /// </summary>
        /// <param name="processId">Идентификатор процесса, в том числе вызывающего</param>
        /// <param name="managedThreadId">Управляемая нить, которая снимает стеки; её стек не берётся</param>
        /// <returns>По OS идентификатору нити её кадры от внешнего вызова к внутреннему, каждый в виде "IP|SP|метод"</returns>
        public static Dictionary<uint, List<string>> GetStackTraceData(int processId, uint managedThreadId)
        {
            ClrMdResolver.Register();
            return ReadStackTraceData(processId, managedThreadId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<uint, List<string>> ReadStackTraceData(int processId, uint managedThreadId)
        {
            var stackTraceData = new Dictionary<uint, List<string>>();
            using (Clr.DataTarget target = Clr.DataTarget.CreateSnapshotAndAttach(processId))
            {
                foreach (Clr.ClrInfo clrInfo in target.ClrVersions)
                {
                    Clr.ClrRuntime runtime = ClrRuntimes.Create(clrInfo);
                    try
                    {
                        foreach (Clr.ClrThread thread in runtime.Threads)
                        {
                            if (!thread.IsAlive || thread.ManagedThreadId == managedThreadId)
                            {
                                continue;
                            }

                            // ClrMD отдаёт кадры от внутреннего вызова к внешнему
                            stackTraceData[thread.OSThreadId] = thread.EnumerateStackTrace()
                                .Select(frame => $"{frame.InstructionPointer:X16}|{frame.StackPointer:X16}|{frame.DisplayString}")
                                .Reverse()
                                .ToList();
                        }
                    }
                    finally
                    {
                        ClrRuntimes.Release(runtime);
                    }
                }
            }
            return stackTraceData;
        }
    }
}
