/*
 * Reads a crash dump with ClrMD and formats either its thread stacks or its module list as text.
 * Each public method first registers the assembly resolver and only then calls a non-inlined
 * worker, so the ClrMD types named in the worker are resolved after the resolver is in place. The
 * dump is opened as a minidump on Windows and as a core dump elsewhere.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

using Clr = Microsoft.Diagnostics.Runtime;

namespace Allabex.Diagnostics.Runtime.DataTarget
{
    /// <summary>
    /// Чтение crash dump'а
    /// </summary>
    public static class DumpReader
    {
        /// <summary>
        /// Стеки нитей из crash dump'а
        /// </summary>
        /// <param name="dumpPath">Путь к crash dump'у</param>
        /// <returns>По нити: управляемый и OS идентификаторы, затем её кадры стека</returns>
        public static string GetCrashInfo(string dumpPath)
        {
            ClrMdResolver.Register();
            return ReadCrashInfo(dumpPath);
        }

        /// <summary>
        /// Модули из crash dump'а
        /// </summary>
        /// <param name="dumpPath">Путь к crash dump'у</param>
        /// <returns>По модулю: адрес загрузки, размер и путь к файлу</returns>
        public static string[] GetLibraryInfo(string dumpPath)
        {
            ClrMdResolver.Register();
            return ReadLibraryInfo(dumpPath);
        }

        /// <summary>
        /// NoInlining keeps this body, and the ClrMD types it names, from being compiled into
        /// GetCrashInfo before Register runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadCrashInfo(string dumpPath)
        {
            var info = new StringBuilder();
            using (Clr.DataTarget target = Open(dumpPath))
            {
                // A dump can hold more than one CLR, and the threads of each runtime are appended
                // in turn.
                foreach (Clr.ClrInfo clrInfo in target.ClrVersions)
                {
                    // Create keeps the DAC loaded. The finally block releases the runtime even
                    // when a stack walk throws.
                    Clr.ClrRuntime runtime = ClrRuntimes.Create(clrInfo);
                    try
                    {
                        foreach (Clr.ClrThread thread in runtime.Threads)
                        {
                            // Gives a header such as "Thread 1 (OS 0x1A2C)", followed by one
                            // indented line per frame with the instruction and stack pointers as
                            // 16 hex digits each.
                            info.AppendLine($"Thread {thread.ManagedThreadId} (OS 0x{thread.OSThreadId:X})");
                            foreach (Clr.ClrStackFrame frame in thread.EnumerateStackTrace())
                            {
                                info.AppendLine($"  {frame.InstructionPointer:X16} {frame.StackPointer:X16} {frame.DisplayString}");
                            }
                        }
                    }
                    finally
                    {
                        ClrRuntimes.Release(runtime);
                    }
                }
            }
            return info.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string[] ReadLibraryInfo(string dumpPath)
        {
            using (Clr.DataTarget target = Open(dumpPath))
            {
                // Each module gives one line: its base address as 16 hex digits, its file size
                // right-aligned in 10 columns, then its file name.
                return target.EnumerateModules().Select(module => $"{module.ImageBase:X16} {module.FileSize,10} {module.FileName}").ToArray();
            }
        }

        private static Clr.DataTarget Open(string dumpPath)
        {
            // Windows: minidump; Linux: core dump
            return RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? Clr.DataTarget.LoadCrashDump(dumpPath) : Clr.DataTarget.LoadCoreDump(dumpPath);
        }
    }
}
