/*
 * Posts SOAP 1.1 requests over HTTP and returns either the typed response or the typed fault.
 * PostAsync serializes the object through TypedMessageConverter, renders it to text with
 * GetMessageText, optionally signs that text, and sends it as text/xml with a SOAPAction header.
 * The response stream then goes to MessageConverter.GetMessageData. A state dictionary gathers
 * request and response details as they appear, so a failure at any stage is logged with whatever
 * was collected so far. Signing uses a JinnServerService that is created and prepared once per
 * instance and then reused.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Clients;
using Allabex.Security.Signing;
using Allabex.Services.Common.Proxy;
using Microsoft.Extensions.Logging;

namespace Allabex.Esmv.Client.Clients
{
  public class EsmvHttpClient
  {
    private const string HTTP_HEADER_SOAP_ACTION = "SOAPAction";
    private readonly IHttpClientFactory m_httpClientFactory;
    private readonly ILogger<EsmvHttpClient> m_logger;
    private readonly ProxyProvider m_proxyProvider;
    /// <summary>
    /// Created on the first signing call and reused afterwards; GetCryptoService replaces its
    /// BaseParams on every call.
    /// </summary>
    private JinnServerService? m_jinnCryptoService;
    /// <summary>
    /// Seeded from the current ticks when the type is first used and advanced atomically in
    /// SignMessage, so concurrent signing calls get distinct ids.
    /// </summary>
    private static long s_lastConcurrentId = DateTime.Now.Ticks;

    public EsmvHttpClient(IHttpClientFactory httpClientFactory, ILogger<EsmvHttpClient> logger, ProxyProvider proxyProvider)
    {
      m_httpClientFactory = httpClientFactory;
      m_logger = logger;
      m_proxyProvider = proxyProvider;
    }

    /// <summary>
    /// A SOAP fault is returned inside the result rather than thrown, while transport and parsing
    /// errors are thrown. The HTTP status code is not inspected; the outcome depends on parsing the
    /// body.
    /// </summary>
    public async Task<EsmvHttpResponse<TOut, TFault>> PostAsync<TIn, TOut, TFault>(TIn messageObject, string requestUri, string action, TargetInfo targetInfo, CancellationToken cancellationToken = default(CancellationToken)) where TOut : class where TFault : class
    {
      Dictionary<string, object> state = new Dictionary<string, object>();
      try
      {
        using (Message msg = CreateMessage(messageObject))
        {
          string requestContent = GetMessageText(msg);
          // The signed text replaces the unsigned text, so it is what gets sent and logged.
          if (targetInfo != null && targetInfo.SignMessage) requestContent = SignMessage(requestContent, targetInfo);
          state.Add("requestContent", requestContent);
          using (HttpClient httpClient = m_httpClientFactory.CreateClient())
          {
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestUri))
            {
              request.Content = new StringContent(requestContent,
                  Encoding.UTF8,
                  "text/xml");
              request.Headers.Add(HTTP_HEADER_SOAP_ACTION, action);
              state.Add("request", request);
              using (var response = await httpClient.SendAsync(request, cancellationToken))
              {
                state.Add("response", response);
                Stream stream = await response.Content.ReadAsStreamAsync(cancellationToken);
                try
                {
                  TOut result;
                  TFault fault;
                  // If the SOAP fault has no detail, fault is null, so the wrapper ends up with
                  // neither Response set nor IsFault true.
                  EsmvHttpResponse<TOut, TFault> esmvResult =
                    MessageConverter.GetMessageData<TOut, TFault>(stream, action, out result, out fault)
                     ? new EsmvHttpResponse<TOut, TFault>(result)
                     : new EsmvHttpResponse<TOut, TFault>(fault);
                  string? messageText = null;
                  // GetMessageData has already read the stream, so it is rewound before the body
                  // is read again for logging; this needs a seekable stream. When Information
                  // logging is off, messageText stays null and this read is skipped.
                  if (m_logger.IsEnabled(LogLevel.Information))
                  {
                    stream.Seek(0, SeekOrigin.Begin);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                      messageText = await reader.ReadToEndAsync();
                      state.Add("responseContent", messageText);
                    }
                  }
                  m_logger.LogInformation(10002,
                      "ESMV:{action}\r\nRequest:\r\n{request}\r\n{requestContent}\r\nResponse:\r\n{response}\r\n{responseContent}",
                      action, request,
                      requestContent,
                      response,
                      messageText);
                  return esmvResult;
                }
                finally
                {
                  if (stream != null)
                    await stream.DisposeAsync();
                }
              }
            }
          }
        }
      }
      catch (OperationCanceledException)
      {
        // Cancellation is rethrown here before the general catch, so it is not logged as an error.
        throw;
      }
      catch (Exception ex)
      {
        // The scope attaches whichever of requestContent, request, response and responseContent
        // were added before the failure.
        using (m_logger.BeginScope(state))
        {
          m_logger.LogError(10002, ex, "ESMV:{action}", action);
          m_logger.LogError(ex, "ESMV:{action}", action);
        }
        throw;
      }
    }

    /// <summary>
    /// Writes UTF-8 without a BOM and without an XML declaration, and omits duplicate namespace
    /// declarations. Flush comes before ToArray so the buffered output reaches the stream.
    /// </summary>
    public static string GetMessageText(Message msg)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        XmlWriterSettings settings = new XmlWriterSettings()
        {
          Encoding = new UTF8Encoding(false),
          NamespaceHandling = NamespaceHandling.OmitDuplicates,
          OmitXmlDeclaration = true,
        };
        using XmlWriter innerWriter = XmlWriter.Create(memoryStream, settings);
        using var writer = XmlDictionaryWriter.CreateDictionaryWriter(innerWriter);
        msg.WriteMessage(writer);
        writer.Flush();
        byte[] messageBytes = memoryStream.ToArray();
        return Encoding.UTF8.GetString(messageBytes);
      }
    }

    private Message CreateMessage<TIn>(TIn messageObject)
    {
      // Uses the XmlSerializer format with a null action, which matches how MessageConverter reads
      // responses.
      TypedMessageConverter converter = TypedMessageConverter.Create(typeof(TIn), null, new XmlSerializerFormatAttribute());
      return converter.ToMessage(messageObject, MessageVersion.Soap11);
    }

    private string? SignMessage(string requestContent, TargetInfo targetInfo)
    {
      JinnServerService cryptoService = GetCryptoService(targetInfo);
      // A unique increasing id serves as the key of this call's concurrent data and is freed in the
      // finally block.
      long concurrentId = Interlocked.Increment(ref s_lastConcurrentId);
      cryptoService.SetConcurrentId(concurrentId);
      try
      {
        return cryptoService.SignText(requestContent);
      }
      finally
      {
        cryptoService.FreeConcurrentData(concurrentId);
      }
    }

    /// <summary>
    /// BaseParams is rebuilt on each call so debug mode follows the current log level. Prepare runs
    /// only while the service is not prepared, so SignUrl and SignTimeout come from the first call
    /// that prepares it and later TargetInfo values are ignored.
    /// </summary>
    private JinnServerService GetCryptoService(TargetInfo targetInfo)
    {
      if (m_jinnCryptoService == null)
      {
        m_jinnCryptoService = new JinnServerService();
        m_jinnCryptoService.SigningDbTextEncoding = Encoding.UTF8;
      }
      m_jinnCryptoService.BaseParams = new BaseParams
      {
        IsDebug = m_logger.IsEnabled(LogLevel.Information),
        LogError = (string message, Exception exception) => m_logger.LogError(exception, message),
        LogInfoFormat = (format, args) => m_logger.LogInformation(format, args),
      };
      if (m_jinnCryptoService.IsPrepared())
        return m_jinnCryptoService;

      m_jinnCryptoService.Prepare(new object[] { m_proxyProvider.DefineProxy(), null, targetInfo.SignUrl, targetInfo.SignTimeout });

      // The signature is attached rather than detached, applies to text, and uses CAdES and WSSE
      // signing.
      m_jinnCryptoService.Settings = new CryptoSettingsBase
      {
        CryptoArguments = { Detached = false, IsContainer = true, WhatSign = CryptoArgs.TypeSign.Text, Cades = true, WsseSign = true }
      };

      // Concurrent mode is enabled after preparation; SignMessage relies on it when it sets and
      // frees a concurrent id.
      m_jinnCryptoService.EnableConcurrent();
      return m_jinnCryptoService;
    }
  }
}
