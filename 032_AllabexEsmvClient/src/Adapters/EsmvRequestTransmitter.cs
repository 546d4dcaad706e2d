/*
 * Signs outgoing documents when their configured target asks for it, sends them to the ESMV
 * transfer service, and maps the reply or the fault to a status result. GetTargetIdInfo builds the
 * TargetInfo that SendRequestAsync uses, from the matching target entry and the sign paths. To
 * sign, the code reads the Id attribute of the leading element, or inserts a generated one. It
 * then signs the text through a JinnServerService that the instance creates and prepares lazily,
 * and adds a SignatureType element to the unsigned signature properties. Each signing call takes
 * and releases its own concurrent id on that shared service.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Allabex.Esmv.Client.Clients;
using Allabex.Esmv.Client.Configuration;
using Allabex.Esmv.Client.Services;
using Allabex.EOD.Core.Service.Messages;
using Allabex.Security.Signing;
using Allabex.Services.Common.Proxy;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Allabex.Esmv.Client.Adapters
{
    public class EsmvRequestTransmitter : IRequestTransmitter
    {
        private JinnServerService m_jinnCryptoService;
        /// <summary>
        /// This counter is static, so ids are unique across all instances in the process. It is
        /// seeded with the current tick count and only ever increased.
        /// </summary>
        private static long s_lastConcurrentId = DateTime.Now.Ticks;
        private readonly EsmvDocumentTransferService m_documentTransferService;
        private readonly EsmvConfiguration m_configuration;
        private readonly ILogger<EsmvRequestTransmitter> m_logger;
        private readonly ProxyProvider m_proxyProvider;
        /// <summary>
        /// Captures the Id value of a tag that opens the string or directly follows a "?&gt;", as
        /// in `&lt;?xml version="1.0"?&gt; &lt;Doc a="1" Id="X1"&gt;`, which gives "X1". Like the
        /// other patterns here, a match that runs over five seconds throws
        /// RegexMatchTimeoutException.
        /// </summary>
        private readonly Regex m_idFindPattern = new Regex("(?:^|\\?>\\s*)<[^>]*[\\\" ][^>]*Id=\"([^\"]+)\"[^>]*>", RegexOptions.None, TimeSpan.FromSeconds(5));  
        /// <summary>
        /// Captures a quote or a space right before "&gt;", so `&lt;Doc a="1"&gt;` becomes `&lt;Doc
        /// a="1" Id="KS_…"&gt;` through the "$1" replacement.
        /// </summary>
        private readonly Regex m_idPlacePattern = new Regex("([\\\" ])(>)", RegexOptions.None, TimeSpan.FromSeconds(5));
        /// <summary>
        /// Matches the closing UnsignedSignatureProperties tag, with or without a namespace prefix.
        /// </summary>
        private readonly Regex m_unsignedAttrsEndPattern = new Regex("</[\\w:]*UnsignedSignatureProperties>", RegexOptions.None, TimeSpan.FromSeconds(5));

        public EsmvRequestTransmitter(EsmvDocumentTransferService documentTransferService, IOptions<EsmvConfiguration> configuration, ProxyProvider proxyProvider, ILogger<EsmvRequestTransmitter> logger)
        {
            m_documentTransferService = documentTransferService;
            m_configuration = configuration.Value;
            m_proxyProvider = proxyProvider;
            m_logger = logger;
        }

        /// <summary>
        /// Signing replaces Document on the caller's request object itself. With a null targetInfo,
        /// the document is sent unsigned. The configured SystemId goes into the message contract,
        /// and a fault result takes priority over the response when both are mapped to the DTO.
        /// </summary>
        public async Task<StatusResult> SendRequestAsync(TransferRequest transferRequest, TargetInfo? targetInfo, CancellationToken cancellationToken)
        {
            if (targetInfo != null && targetInfo.SignDocument)
                transferRequest.Document = SignDocument(transferRequest.Document, targetInfo);
            
            var result = await m_documentTransferService.TransferDocumentToEsmvAsync(Converter.ToMessageContract(transferRequest, m_configuration.SystemId), targetInfo, cancellationToken);
            return result.IsFault ?  Converter.ToDto(result.Fault) : Converter.ToDto(result.Response);
        }

        /// <summary>
        /// Returns null when no configured target has this exact id. SignUrl and SignTimeout stay
        /// at their defaults when the configuration has no Paths section.
        /// </summary>
        public TargetInfo? GetTargetIdInfo(string targetId)
        {
            var targetConfiguration = m_configuration.TargetIds.FirstOrDefault(t => t.Id == targetId);
            if (targetConfiguration == null)
                return null;
            var targetInfo = new TargetInfo
            {
                Id = targetConfiguration.Id,
                SignDocument = targetConfiguration.SignDocument,
                SignMessage = targetConfiguration.SignMessage,
            };
            var cfg = m_configuration.Paths;
            if (cfg != null)
            {
                targetInfo.SignUrl = cfg.SignUrl;
                targetInfo.SignTimeout = cfg.SignTimeout;
            }

            return targetInfo;
        }

        /// <summary>
        /// Returns the signed text with the SignatureType marker added. The Id lookup always runs
        /// on the unmodified input.
        /// </summary>
        private string SignDocument(string document, TargetInfo targetInfo)
        {
            var cryptoService = GetCryptoService(targetInfo);
            var signedDocument = document;


            var idMatch = m_idFindPattern.Match(document);
            string id;
            if (!idMatch.Success)
            {
                id = "KS_" + Guid.NewGuid().ToString();
                // Only the first match is replaced, so only the first tag ending in a quote or
                // space followed by '>' gets the Id. When the document has no such
                // tag, nothing is inserted and the generated id is passed only as the signing tag.
                signedDocument = m_idPlacePattern.Replace(document, "$1 Id=\"" + id + "\">", 1);
            }
            else
            {
                // An Id already present in the document is reused as the signing tag, and the
                // document is left as it is.
                id = idMatch.Groups[1].ToString();
            }

            // A unique increasing id keys the per-call concurrent data on the shared crypto service.
            var concurrentId = Interlocked.Increment(ref s_lastConcurrentId);
            cryptoService.SetConcurrentId(concurrentId);
            var sb = new StringBuilder();
            try
            {
                // Whether found or generated, the id is passed as the Tag crypto argument before
                // SignText runs.
                cryptoService.Settings.CryptoArguments.Tag = id;
                sb.Append(cryptoService.SignText(signedDocument));
                // The search runs on the signed output. When the closing tag is missing, the
                // result is returned without the SignatureType element.
                var idx = m_unsignedAttrsEndPattern.Match(sb.ToString());
                if (idx.Success)
                    sb.Insert(idx.Index, "<SignatureType>sys-xades-c</SignatureType>");
            }
            finally
            {
                // This runs even if signing throws, so the concurrent data keyed by concurrentId is
                // always released.
                cryptoService.FreeConcurrentData(concurrentId);
            }

            return sb.ToString();
        }


        /// <summary>
        /// The service is created once per instance. BaseParams is replaced on every call, so
        /// logging follows the logger's current level. Prepare, Settings and EnableConcurrent run
        /// only while the service is not yet prepared. After that, the sign URL and timeout of
        /// later targets are not passed to it again.
        /// </summary>
        private JinnServerService GetCryptoService(TargetInfo targetInfo)
        {
            m_jinnCryptoService ??= new JinnServerService
            {
                SigningDbTextEncoding = Encoding.UTF8
            };

            // Debug mode on the crypto service follows whether Information-level logging is
            // enabled.
            m_jinnCryptoService.BaseParams = new BaseParams
            {
                IsDebug = m_logger.IsEnabled(LogLevel.Information),
                LogError = (message, exception) => m_logger.LogError(exception, message),
                LogInfoFormat = (format, args) => m_logger.LogInformation(format, args)
            };

            if (m_jinnCryptoService.IsPrepared())
                return m_jinnCryptoService;

            // Prepare receives the proxy from the ProxyProvider, a null second argument, and the
            // target's sign URL and timeout.
            m_jinnCryptoService.Prepare(new object[] { m_proxyProvider.DefineProxy(), null, targetInfo.SignUrl, targetInfo.SignTimeout});
            // The settings ask for an attached, enhanced signature in container form. SignedInfo
            // is an XML Transforms block that holds an XSLT stylesheet.
            m_jinnCryptoService.Settings = new CryptoSettingsBase
            {
                CryptoArguments =
                {
                    Detached = false,
                    IsContainer = true,
                    WhatSign = CryptoArgs.TypeSign.Sign,
                    Enhanced = true,
                    SignedInfo = @"<Transforms xmlns=""http://www.w3.org/2000/09/xmldsig#""><Transform Algorithm=""http://www.w3.org/TR/1999/REC-xslt-19991116""><xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" version=""1.0""><xsl:output method=""text""/><xsl:variable name=""crlf"">&#10;</xsl:variable><xsl:variable name=""headerNavigationId"">1</xsl:variable><xsl:variable name=""headerNavigationNumber"">1</xsl:variable><xsl:variable name=""headerNavigationParentId"">0</xsl:variable><xsl:variable name=""rootTag"" select=""name(/*)""/><xsl:template match=""/*""><xsl:call-template name=""navigationTitle""><xsl:with-param name=""id"" select=""$headerNavigationId""/><xsl:with-param name=""number"" select=""$headerNavigationNumber""/><xsl:with-param name=""parentId"" select=""$headerNavigationParentId""/><xsl:with-param name=""title"">Платежное поручение (Исходящее) (ф. 0401060)</xsl:with-param></xsl:call-template><xsl:call-template name=""simpleLine""><xsl:with-param name=""header"">Сумма платежного поручения</xsl:with-param><xsl:with-param name=""text"" select=""BasicRequisites_PaySum""/></xsl:call-template><xsl:call-template name=""simpleLine""><xsl:with-param name=""header"">БИК в блоке «Плательщик»</xsl:with-param><xsl:with-param name=""text""><xsl:choose><xsl:when test=""substring-after($rootTag, ':') = 'TSE_0401060_D07'""><xsl:value-of select=""PayerAndRecipient_Payer_BIK""/></xsl:when><xsl:when test=""substring-after($rootTag, ':') = 'FAM_PaymOrderCr'""><xsl:value-of select=""Payer_BIK""/></xsl:when></xsl:choose></xsl:with-param></xsl:call-template><xsl:call-template name=""simpleLine""><xsl:with-param name=""header"">Расчетный счет в блоке «Плательщик»</xsl:with-param><xsl:with-param name=""text""><xsl:choose><xsl:when test=""substring-after($rootTag, ':') = 'TSE_0401060_D07'""><xsl:value-of select=""PayerAndRecipient_Payer_CheckAcc""/></xsl:when><xsl:when test=""substring-after($rootTag, ':') = 'FAM_PaymOrderCr'""><xsl:value-of select=""Payer_CheckAcc""/></xsl:when></xsl:choose></xsl:with-param></xsl:call-template><xsl:call-template name=""simpleLine""><xsl:with-param name=""header"">БИК в блоке «Получатель»</xsl:with-param><xsl:with-param name=""text""><xsl:choose><xsl:when test=""substring-after($rootTag, ':') = 'TSE_0401060_D07'""><xsl:value-of select=""PayerAndRecipient_Recip_BIK""/></xsl:when><xsl:when test=""substring-after($rootTag, ':') = 'FAM_PaymOrderCr'""><xsl:value-of select=""Recip_BIK""/></xsl:when></xsl:choose></xsl:with-param></xsl:call-template><xsl:call-template name=""simpleLine""><xsl:with-param name=""header"">Расчетный счет в блоке «Получатель»</xsl:with-param><xsl:with-param name=""text""><xsl:choose><xsl:when test=""substring-after($rootTag, ':') = 'TSE_0401060_D07'""><xsl:value-of select=""PayerAndRecipient_Recip_CheckAcc""/></xsl:when><xsl:when test=""substring-after($rootTag, ':') = 'FAM_PaymOrderCr'""><xsl:value-of select=""Recip_CheckAcc""/></xsl:when></xsl:choose></xsl:with-param></xsl:call-template><xsl:text/></xsl:template><xsl:template name=""navigationTitle""><xsl:param name=""number""/><xsl:param name=""parentId""/><xsl:param name=""title""/><xsl:param name=""id""/>[Title id='<xsl:value-of select=""$id""/>' number='<xsl:value-of select=""$number""/>' parentId='<xsl:value-of select=""$parentId""/>' name='<xsl:value-of select=""$title""/>']</xsl:template><xsl:template name=""simpleLine""><xsl:param name=""header""/><xsl:param name=""text""/><xsl:value-of disable-output-escaping=""yes"" select=""normalize-space($header)""/><xsl:text>=</xsl:text><xsl:value-of disable-output-escaping=""yes"" select=""normalize-space($text)""/><xsl:value-of disable-output-escaping=""yes"" select=""$crlf""/></xsl:template></xsl:stylesheet></Transform></Transforms>"
                }
            };

            // Concurrent mode is turned on last, after Prepare and Settings. SignDocument depends
            // on it through SetConcurrentId and FreeConcurrentData.
            m_jinnCryptoService.EnableConcurrent();
            return m_jinnCryptoService;
        }
    }
}
