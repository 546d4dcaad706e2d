/*
 * Collects per-thread diagnostic lines while logging is allowed. When FinishLogging gets a
 * NotSupported result, it either writes them to a file or hands them to a DirectXProvider event,
 * depending on DirectXProvider.DirectXRenderLogMode. FinishLogging appends the result and switches
 * logging off, so later writes on that thread are dropped until AllowLogging is set again.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CYMENEX.Utils.DirectXPaint
{
    public static class DirectXLogger
    {
        /// <summary>
        /// Both fields are per thread. Each thread gets its own list when it first writes an
        /// entry.
        /// </summary>
        [ThreadStatic]
        public static bool AllowLogging = false;
        /// <summary>
        /// The initializer runs only on the thread that initializes the class. Every other thread
        /// starts with null, which is why WriteLog creates the list lazily.
        /// </summary>
        [ThreadStatic]
        static List<string> Log = new List<string>();

        internal static readonly string D3D11DeviceContextNull = "ID3D11DeviceContext is null";
        internal static readonly string D3D11DeviceNull = "ID3D11Device is null";
        internal static readonly string D2D1DeviceContextNull = "ID2D1DeviceContext is null";
        internal static readonly string D2D1DeviceNull = "ID2D1Device is null";
        internal static readonly string D2D1FactoryNull = "ID2D1Factory1 is null";
        internal static readonly string DXGIAdapterNull = "IDXGIAdapter is null";
        internal static readonly string DXGIDeviceNull = "IDXGIDevice1 is null";
        internal static readonly string DXGIFactoryNull = "IDXGIFactory2 is null";
        internal static readonly string DXGISurfaceNull = "IDXGISurface is null";
        internal static readonly string DXGISwapChainNull = "IDXGISwapChain1 is null";

        internal static readonly string D3D11DeviceException = "ID3D11Device creation failed.";
        internal static readonly string DXGISwapChainException = "IDXGISwapChain1 creation failed.";
        internal static readonly string Windows7Message = "Create device for Windows7";
        internal static readonly string RenderTargetNull = "Cannot create render target";
        internal static readonly string BeginInitMessage = "Initialization started";

        internal static void WriteLog(string s)
        {
            if (AllowLogging) (Log ?? (Log = new List<string>())).Add(s);
        }

        internal static void WriteLine(string s, Exception ex)
        {
            WriteLog(s + " Exception: " + ex.ToString());
        }

        internal static void WriteLine(string s, uint hResult)
        {
            WriteLog(s + " HResult: " + hResult.ToString());
        }

        /// <summary>
        /// The list is not cleared here, so a later session on the same thread appends after the
        /// entries already stored.
        /// </summary>
        internal static void FinishLogging(RenderOperationState result)
        {
            if (!AllowLogging) return;
            WriteLog("Result: " + result.ToString());
            AllowLogging = false;
            if (result == RenderOperationState.NotSupported)
            {
                if (DirectXProvider.DirectXRenderLogMode == DirectXRenderLogMode.ToFile) WriteToFile();
                else if (DirectXProvider.DirectXRenderLogMode == DirectXRenderLogMode.RaiseDeviceCreationFailedEvent)
                    DirectXProvider.RaiseDeviceCreationFailed(new DeviceCreationFailedEventArgs(Log));
            }
        }

        static void WriteToFile()
        {
            // Log is non-null here because FinishLogging writes the result line before calling
            // this.
            lock (Log)
            {
                try
                {
                    // The path is relative, so the file lands in the process's current directory,
                    // and FileMode.Create truncates any earlier log. Any I/O failure is swallowed
                    // by the empty catch, so reporting never throws back to FinishLogging's
                    // caller.
                    FileStream file = System.IO.File.Open("dxLog.txt", FileMode.Create, FileAccess.Write);
                    using (StreamWriter sw = new StreamWriter(file))
                    {
                        for (int i = 0; i < Log.Count; i++)
                        {
                            sw.WriteLine(Log[i]);
                        }
                        sw.Close();
                    }
                    file.Close();
                }
                catch { }
            }
        }
    }
}
