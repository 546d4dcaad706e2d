using System;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Helpers;
using IServiceProvider = CYMENEX.Dialogs.Core.Base.ComInterfaces.IServiceProvider;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    /// <summary>
    /// Defined enumerator site, used when enumerating items from Shell API. It takes responsibility for handling cancellation - if cancellation occurs then,
    /// enumeration should be halted.
    /// </summary>
    internal sealed class EnumeratorDefaultSite : IServiceProvider
    {
        /// <summary>
        /// Keyed by service GUID; adding an existing GUID replaces the earlier service.
        /// </summary>
        private readonly Dictionary<Guid, object> services;

        public EnumeratorDefaultSite()
        {
            services = new Dictionary<Guid, object>();
        }

        public void AddService(Guid guid, object service)
        {
            services[guid] = service;
        }

        /// <summary>
        /// Unknown services return E_NOINTERFACE (0x80004002) with a null pointer, as COM callers
        /// expect.
        /// </summary>
        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            if (services.TryGetValue(guidService, out var service))
            {
                return MarshalHelper.QueryInterface(MarshalHelper.GetIUnknownForObject(service), ref riid, out ppvObject);
            }

            ppvObject = IntPtr.Zero;
            return unchecked((int)0x80004002);
        }
    }
}
