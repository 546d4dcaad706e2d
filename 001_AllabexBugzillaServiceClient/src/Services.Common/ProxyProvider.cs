using System;
using System.Net;

namespace Allabex.Services.Common.Proxy
{
    /// <summary>
    /// Tells clients which proxy to use for outgoing requests; the host registers one instance.
    /// </summary>
    public class ProxyProvider
    {
        private readonly string m_proxyAddress;

        /// <summary>
        /// An empty address means requests go out directly.
        /// </summary>
        public ProxyProvider(string proxyAddress)
        {
            m_proxyAddress = proxyAddress;
        }

        /// <summary>
        /// Returns null when no proxy is set.
        /// </summary>
        public IWebProxy DefineProxy()
        {
            return string.IsNullOrEmpty(m_proxyAddress) ? null : new WebProxy(new Uri(m_proxyAddress));
        }
    }
}
