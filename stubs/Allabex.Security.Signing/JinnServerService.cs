// Stand-in for JinnServerService of the Allabex.Security.Signing library, the client of an outside
// crypto server that signs XML and message text. No such server or library exists in this build,
// so this stand-in keeps the settings its callers set and signs nothing: SignText throws. The
// ESMV client signs only for a target configured with SignDocument or SignMessage, so signing
// stays off unless a configuration turns it on.
using System.Text;

namespace Allabex.Security.Signing
{
    public class JinnServerService
    {
        private bool m_prepared;

        public Encoding SigningDbTextEncoding { get; set; } = Encoding.UTF8;

        public BaseParams BaseParams { get; set; } = new BaseParams();

        public CryptoSettingsBase Settings { get; set; } = new CryptoSettingsBase();

        public bool IsPrepared()
        {
            return m_prepared;
        }

        /// <summary>
        /// Takes the connection parameters: proxy (IWebProxy or null), an unused slot, the crypto
        /// server URL and its timeout. With no crypto server, it only marks the service prepared.
        /// </summary>
        public void Prepare(object?[] parameters)
        {
            m_prepared = true;
        }

        /// <summary>
        /// Per-call signing data is kept by the crypto server; with none, there is nothing to keep.
        /// </summary>
        public void EnableConcurrent()
        {
        }

        public void SetConcurrentId(long concurrentId)
        {
        }

        public void FreeConcurrentData(long concurrentId)
        {
        }

        /// <summary>
        /// Always throws: this build has no crypto server to sign with.
        /// </summary>
        public string SignText(string text)
        {
            throw new NotSupportedException(
                "No crypto server in this build: Allabex.Security.Signing is a stand-in that signs nothing. Turn SignDocument/SignMessage off for the target.");
        }
    }

    /// <summary>
    /// Logging hooks of the signing service.
    /// </summary>
    public class BaseParams
    {
        public bool IsDebug { get; set; }

        public Action<string, Exception>? LogError { get; set; }

        public Action<string, object[]>? LogInfoFormat { get; set; }
    }

    public class CryptoSettingsBase
    {
        public CryptoArgs CryptoArguments { get; } = new CryptoArgs();
    }

    /// <summary>
    /// What and how to sign.
    /// </summary>
    public class CryptoArgs
    {
        public enum TypeSign
        {
            Text,
            Sign,
        }

        public bool Detached { get; set; }

        public bool IsContainer { get; set; }

        public TypeSign WhatSign { get; set; }

        public bool Cades { get; set; }

        public bool WsseSign { get; set; }

        public bool Enhanced { get; set; }

        public string? SignedInfo { get; set; }

        /// <summary>
        /// The Id of the element the signature refers to.
        /// </summary>
        public string? Tag { get; set; }
    }
}
