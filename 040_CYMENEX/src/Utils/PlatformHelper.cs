/*
 * Reports whether the process's default application domain declares a target framework name. It
 * creates the runtime host COM object, walks its list of domains until it finds the default one,
 * and always closes the enumerator and releases the COM object afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils
{
    [SecuritySafeCritical]
    internal static class PlatformHelper
    {
        public static bool IsManagedHostApplication()
        {
            var appDomain = GetDefaultAppDomain();
            // The result is false when no default domain is found or when its setup information
            // has a null or empty target framework name.
            return (appDomain != null && !string.IsNullOrEmpty(appDomain.SetupInformation?.TargetFrameworkName));
        }
        static AppDomain GetDefaultAppDomain()
        {
            IntPtr iterator = IntPtr.Zero;
            ICorRuntimeHost host = null;
            try
            {
                host = GetRuntimeHost();
                host.EnumDomains(out iterator);
                object domain;
                host.NextDomain(iterator, out domain);
                while (domain != null)
                {
                    AppDomain defaultDomain = (AppDomain)domain;
                    if (defaultDomain.IsDefaultAppDomain())
                        return defaultDomain;
                    host.NextDomain(iterator, out domain);
                }
            }
            catch { }
            finally
            {
                if (host != null)
                {
                    // The enumerator is closed only if EnumDomains produced a handle, and the host
                    // is released in every case where it was created.
                    if (iterator != IntPtr.Zero)
                        host.CloseEnum(iterator);
                    Marshal.ReleaseComObject(host);
                }
            }
            return null;
        }

        static ICorRuntimeHost GetRuntimeHost()
        {
            var guid = new Guid("CB2F6723-AB3A-11D2-9C40-00C04FA30A3E");
            return (ICorRuntimeHost)Activator.CreateInstance(Marshal.GetTypeFromCLSID(guid));
        }

        [Guid("CB2F6722-AB3A-11D2-9C40-00C04FA30A3E")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface ICorRuntimeHost
        {
            /// <summary>
            /// This placeholder fills the earlier vtable slots, so the three methods below map to
            /// their correct positions in the COM interface.
            /// </summary>
            [SpecialName]
            void _VtblGap1_11();
            void EnumDomains(out IntPtr enumHandle);
            void NextDomain([In]IntPtr enumHandle, [MarshalAs(UnmanagedType.IUnknown)]out object appDomain);
            void CloseEnum([In]IntPtr enumHandle);
        }
    }
}
