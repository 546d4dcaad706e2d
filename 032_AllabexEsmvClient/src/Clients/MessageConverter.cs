/*
 * Parses a SOAP 1.1 response stream into either a typed message or a typed fault. The message is
 * buffered and a copy is inspected. A fault with a detail is deserialized by trying the candidate
 * root names in order, each with the namespace at the same index. Serializers are cached per fault
 * type, root name and namespace in a concurrent dictionary.
 */
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using System.Xml.Serialization;

namespace Allabex.Esmv.Client.Clients
{
  public static class MessageConverter
  {
    private const string DEFAULT_NAMESPACE = "http://www.roskazna.ru/eb/services/transferDocumentService/types";

    // Ошибки могут быть возвращены с различным корневым тегом.
    // При чем, ошибка EsmvFault, возвращается с деревом кодов ошибок от ESMV. А неймспейс у всего этого от WCF - http://schemas.datacontract.org/2004/07/
    private static readonly string[] m_possibleRootNames = new string[]
      {
                "ValidationError",
                "SignatureVerificationError",
                "SignatureGenerationError",
                "ESMVException",
                "ESMVFault"
      };

    /// <summary>
    /// Paired by index with m_possibleRootNames, so both arrays must keep the same length and
    /// order.
    /// </summary>
    private static readonly string[] m_possibleRootNameSpaces = new string[]
      {
                DEFAULT_NAMESPACE,
                DEFAULT_NAMESPACE,
                DEFAULT_NAMESPACE,
                DEFAULT_NAMESPACE,
                "http://schemas.datacontract.org/2004/07/"
      };

    /// <summary>
    /// The key includes the root name and namespace because each XmlSerializer is built for one
    /// specific XmlRootAttribute.
    /// </summary>
    private static readonly ConcurrentDictionary<(Type, string, string), XmlSerializer> m_serializers = new ConcurrentDictionary<(Type, string, string), XmlSerializer>();

    public static bool GetMessageData<TMessage>(Stream stream, string action, out TMessage? result, out ESMVFault? fault) where TMessage : class
    {
      return GetMessageData<TMessage, ESMVFault>(stream, action, out result, out fault);
    }

    /// <summary>
    /// Returns true with result set when the body is not a fault. Otherwise it returns false, with
    /// fault null when the fault has no detail. The int.MaxValue arguments lift the header and
    /// buffer size limits.
    /// </summary>
    public static bool GetMessageData<TMessage, TFault>(Stream stream, string action, out TMessage? result, out TFault? fault) where TMessage : class where TFault : class
    {
      using (XmlReader reader = XmlReader.Create(stream))
      {
        using (Message msg = Message.CreateMessage(reader, int.MaxValue, MessageVersion.Soap11))
        {
          using (var buff = msg.CreateBufferedCopy(int.MaxValue))
          {
            using (Message copy = buff.CreateMessage())
            {
              result = default(TMessage);

              if (copy.IsFault)
              {
                MessageFault messageFault = MessageFault.CreateFault(copy, int.MaxValue);

                if (messageFault.HasDetail)
                {
                  fault = TryGetFault<TFault>(messageFault)!;
                }
                else
                {
                  fault = default(TFault);
                }

                return false;
              }

              // The action is passed so the converter matches the expected message contract.
              result = (TMessage)TypedMessageConverter.Create(typeof(TMessage), action, new XmlSerializerFormatAttribute()).FromMessage(copy);
              fault = default(TFault);
              return true;
            }
          }
        }
      }
    }

    /// <summary>
    /// Способ получения ошибки из различных типов корневых тегов
    /// </summary>
    private static TFault? TryGetFault<TFault>(MessageFault faultMessage)
    {
      // The first root name whose serializer accepts the detail wins; a root mismatch moves on to
      // the next candidate.
      for (int i = 0; i < m_possibleRootNames.Length; i++)
      {
        var rootName = m_possibleRootNames[i];
        var rootNamespace = m_possibleRootNameSpaces[i];
        try
        {
          var attribute = new XmlRootAttribute(rootName);
          if (!string.IsNullOrEmpty(rootNamespace))
          {
            attribute.Namespace = rootNamespace;
          }
          // Under contention GetOrAdd may run the factory more than once, but only one serializer
          // is kept for each key.
          XmlSerializer serializer = m_serializers.GetOrAdd((typeof(TFault), rootName, rootNamespace), _ => new XmlSerializer(typeof(TFault), attribute));
          // A fresh reader is taken on every attempt because a failed deserialization has already
          // consumed the previous one.
          using (XmlDictionaryReader reader = faultMessage.GetReaderAtDetailContents())
          {
            return (TFault?)serializer.Deserialize(reader);
          }
        }
        catch (InvalidOperationException ex) when (IsRootMismatch(ex))
        {
          // буду пытаться дальше
          continue;
        }
        catch (Exception)
        {
          // Errors other than a root mismatch propagate immediately instead of trying further
          // roots.
          throw;
        }
      }
      // Reached only after every candidate root name has been rejected.
      throw new InvalidOperationException("Не удалось разобрать сообщение об ошибке. Допустимые значения: " + String.Join(", ", m_possibleRootNames));
    }

    /// <summary>
    /// Treats an exception as a root mismatch when its message, or its inner exception's message,
    /// contains "not expected".
    /// </summary>
    private static bool IsRootMismatch(Exception ex)
    {
      return ex.Message.Contains("not expected") ||
             ex.Message.Contains("was not expected") ||
             (ex.InnerException?.Message.Contains("not expected") ?? false);
    }
  }
}
