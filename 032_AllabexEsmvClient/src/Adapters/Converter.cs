/*
 * Converts between the generated SOAP contract types and the core message DTOs, all as static
 * helpers, most of them extension methods. CreateGetMessagesRequests builds pull requests: it
 * clamps the count and picks filter items by a fixed precedence. ToDto(getMessagesRequest) reads
 * those items back through their parallel element-name array. Outgoing transfer documents are
 * parsed into an XmlDocument so they travel as an XML element. Incoming documents are turned back
 * into OuterXml strings. Transfer responses and ESMV faults both become a StatusResult, with
 * IsEsmvFault set only for faults.
 */
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Configuration;
using System.Linq;
using System.Xml;
using HeaderInfo = Allabex.EOD.Core.Service.Messages.HeaderInfo;
using MessagesResponse = Allabex.EOD.Core.Service.Messages.MessagesResponse;
using StatusResult = Allabex.EOD.Core.Service.Messages.StatusResult;

namespace Allabex.Esmv.Client.Adapters
{
  public static class Converter
  {
    /// <summary>
    /// Items and ItemsElementName are parallel arrays: the enum at index i names the field that the
    /// string at index i fills. For example, Items ["q1","T"] with names [queueName,
    /// targetSystemId] give QueueName "q1" and TargetId "T".
    /// </summary>
    public static MessagesRequest ToDto(this getMessagesRequest request)
    {
      var result = new MessagesRequest
      {
        HeaderInfo = new EOD.Core.Service.Messages.HeaderInfo(),
        Count = request.getMessagesRequest1.count
      };

      // The loop runs to Items.Length, so ItemsElementName needs at least as many entries. A
      // repeated name overwrites the earlier value, and names outside the switch are ignored.
      for (int i = 0; i < request.getMessagesRequest1.Items.Length; i++)
      {
        switch (request.getMessagesRequest1.ItemsElementName[i])
        {
          case ItemsChoiceType.documentType:
            result.HeaderInfo.DocumentType = request.getMessagesRequest1.Items[i];
            break;
          case ItemsChoiceType.queueName:
            result.QueueName = request.getMessagesRequest1.Items[i];
            break;
          case ItemsChoiceType.senderSystemId:
            result.HeaderInfo.SenderId = request.getMessagesRequest1.Items[i];
            break;
          case ItemsChoiceType.targetSystemId:
            result.HeaderInfo.TargetId = request.getMessagesRequest1.Items[i];
            break;
        }
      }

      return result;
    }

    public static getMessagesResponse ToMessageContract(this MessagesResponse request)
    {
      return new getMessagesResponse();
    }

    public static transferDocumentRequest ToMessageContract(this TransferRequest request, string senderSystemId)
    {
      XmlDocument document = new XmlDocument();
      document.LoadXml(request.Document);

      return new transferDocumentRequest
      {
        transferDocumentRequest1 = new transferDocumentRequestType
        {
          header = new transferDocumentHeaderType
          {
            packageId = request.HeaderInfo.PackageId,
            senderSystemId = senderSystemId,
            targetSystemId = request.HeaderInfo.TargetId,
            documentType = request.HeaderInfo.DocumentType,
            documentGuid = request.HeaderInfo.DocumentGuid,
            documentOrgCode = request.HeaderInfo.DocumentOrgCode,
            creationDateTime = request.HeaderInfo.CreationDateTime,
            @params = request.HeaderInfo.Params?.Select(
                p => new paramType
                {
                  name = p.Key,
                  value = p.Value?.ToString()
                }).ToArray(),
          },
          document = document.DocumentElement
        }
      };
    }

    /// <summary>
    /// Reads packageId and status from transferDocumentResponse1 without null checks. IsEsmvFault
    /// keeps its default.
    /// </summary>
    public static StatusResult ToDto(this transferDocumentResponse request)
    {
      return new StatusResult
      {
        HeaderInfo = new HeaderInfo
        {
          PackageId = request.transferDocumentResponse1.packageId
        },
        StatusCode = request.transferDocumentResponse1.status.statusCode,
        StatusMessage = request.transferDocumentResponse1.status.statusMessage,
      };
    }

    /// <summary>
    /// Carries only the fault's error code and text and flags IsEsmvFault; no header info is set.
    /// </summary>
    public static StatusResult ToDto(this ESMVFault fault)
    {
      return new StatusResult
      {
        IsEsmvFault = true,
        StatusCode = fault.errorcode,
        StatusMessage = fault.errortext,
      };
    }

    public static MessagesResponse ToDto(this getMessagesResponse response)
    {
      var result = new MessagesResponse
      {
        TransferDocuments = new List<TransferRequest>(),
      };

      foreach (var document in response.transferDocumentRequests.transferDocumentRequest)
      {
        // Entries without a header are skipped silently, so the result can hold fewer documents
        // than the response.
        if (document.header is null)
          continue;

        // Missing params become an empty list rather than null, so consumers of HeaderInfo.Params
        // can enumerate it directly.
        var list = document.header.@params?
          .Select(p => new KeyValuePair<string, string?>(p.name, p.value))
          .ToList() ?? new List<KeyValuePair<string, string?>>();

        var transferRequest = new TransferRequest
        {
          HeaderInfo = new EOD.Core.Service.Messages.HeaderInfo
          {
            TargetId = document.header.targetSystemId,
            SenderId = document.header.senderSystemId,
            PackageId = document.header.packageId,
            DocumentType = document.header.documentType,
            DocumentGuid = document.header.documentGuid,
            DocumentOrgCode = document.header.documentOrgCode,
            CreationDateTime = document.header.creationDateTime,
            Params = list!,
          },
          Document = document.document.OuterXml
        };

        result.TransferDocuments.Add(transferRequest);
      }

      return result;
    }

    /// <summary>
    /// Builds one request per sender id, so ["A","B"] yields two requests. A null or empty array
    /// yields a single request with an empty sender, which pushes CreateGetMessagesRequest into its
    /// queue or target fallbacks.
    /// </summary>
    public static List<getMessagesRequest> CreateGetMessagesRequests(string queueName, string targetId, string[] senderIds, string documentType, int count = 1)
    {
      var result = new List<getMessagesRequest>();
      if (senderIds is { Length: > 0 })
      {
        result.AddRange(senderIds.Select(senderId => CreateGetMessagesRequest(queueName, targetId, senderId, documentType, count)));
      }
      else
      {
        result.Add(CreateGetMessagesRequest(queueName, targetId, string.Empty, documentType, count));
      }

      return result;
    }

    /// <summary>
    /// A count above MAX_PACK_SIZE is lowered to it and one below MIN_PACK_SIZE is raised to it.
    /// Because Max runs last, MIN_PACK_SIZE wins if the two limits ever cross.
    /// </summary>
    static getMessagesRequest CreateGetMessagesRequest(string queueName, string targetId, string senderId, string documentType, int count = 1)
    {
      count = Math.Min(count, EsmvConfiguration.MAX_PACK_SIZE);
      count = Math.Max(count, EsmvConfiguration.MIN_PACK_SIZE);

      var parameters = new List<string>();
      var parametersNames = new List<ItemsChoiceType>();
      // Precedence is sender+target+documentType together, then queueName (plus target if given),
      // then target alone. With the full triple present, queueName is not sent, and documentType
      // is sent only in the first branch.
      if (!String.IsNullOrEmpty(senderId) && !String.IsNullOrEmpty(targetId) && !String.IsNullOrEmpty(documentType))
      {
        parameters.Add(senderId);
        parametersNames.Add(ItemsChoiceType.senderSystemId);
        parameters.Add(targetId);
        parametersNames.Add(ItemsChoiceType.targetSystemId);
        parameters.Add(documentType);
        parametersNames.Add(ItemsChoiceType.documentType);
      }
      else if (!String.IsNullOrEmpty(queueName))
      {
        parameters.Add(queueName);
        parametersNames.Add(ItemsChoiceType.queueName);
        if (!String.IsNullOrEmpty(targetId))
        {
          parameters.Add(targetId);
          parametersNames.Add(ItemsChoiceType.targetSystemId);
        }
      }
      else if (!String.IsNullOrEmpty(targetId))
      {
        parameters.Add(targetId);
        parametersNames.Add(ItemsChoiceType.targetSystemId);
      }
      else
      {
        // Reached when there is no full triple, no queue name and no target id.
        throw new Exception("Не достаточно данных для формирования запроса на предоставление документов из очереди");
      }

      // Each value was added together with its enum, which keeps Items and ItemsElementName
      // aligned by index.
      return new getMessagesRequest
      {
        getMessagesRequest1 = new getMessagesRequestType
        {
          Items = parameters.ToArray(),
          ItemsElementName = parametersNames.ToArray(),
          count = count,
        }
      };
    }
  }
}
