using System;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Allabex.Services.Common.SslPolicy
{
    /// <summary>
    /// Decides which server certificates a client trusts; the host registers the implementation.
    /// </summary>
    public interface IServerCertificateValidator
    {
        /// <summary>
        /// Trusts the certificate presented by the server at this address.
        /// </summary>
        void AddTrustServerCertificates(string url);

        Func<HttpRequestMessage, X509Certificate2, X509Chain, SslPolicyErrors, bool> ServerCertificateValidationCallback { get; }
    }
}
