using System;
using System.Reflection;

using Clr = Microsoft.Diagnostics.Runtime;

namespace Allabex.Diagnostics.Runtime
{
    /// <summary>
    /// Создание и освобождение ClrRuntime
    /// </summary>
    internal static class ClrRuntimes
    {
        // DacLibrary.Dispose в ClrMD освобождает все интерфейсы DAC, кроме ISOSDacInterface6. Через
        // него DAC держит цель отладки, и всё это живёт до выхода из процесса, где Mono завершает
        // объекты в произвольном порядке и падает
        private static readonly FieldInfo s_sos6 = typeof(Clr.DacLibrary).GetField("_sos6", BindingFlags.NonPublic | BindingFlags.Instance);

        internal static Clr.ClrRuntime Create(Clr.ClrInfo clrInfo)
        {
            Clr.ClrRuntime runtime = clrInfo.CreateRuntime();
            // DAC остаётся загруженным: в Linux нити, которые его вызывали, при завершении вызывают
            // его обработчики, и после выгрузки процесс падает
            Clr.DataTarget.PlatformFunctions.LoadLibrary(clrInfo.LocalMatchingDac);
            return runtime;
        }

        internal static void Release(Clr.ClrRuntime runtime)
        {
            (s_sos6?.GetValue(runtime.DacLibrary) as IDisposable)?.Dispose();
        }
    }
}
