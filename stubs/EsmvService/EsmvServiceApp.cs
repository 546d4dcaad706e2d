// Part of the stand-in for the document-exchange SOAP service (see Program.cs).
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Allabex.Esmv.Client.Clients;

namespace EsmvService
{
    /// <summary>
    /// The two SOAP 1.1 endpoints of the service contracts in Reference.cs: getMessages and
    /// ackMessages at /MessageDeliveryService, transferDocument at /transferDocumentService. The
    /// operation is taken from the SOAPAction header.
    /// </summary>
    public static class EsmvServiceApp
    {
        private const string GET_MESSAGES_PATH = "/MessageDeliveryService";
        private const string TRANSFER_DOCUMENT_PATH = "/transferDocumentService";

        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSingleton<DocumentQueue>();
            WebApplication app = builder.Build();
            app.MapPost(GET_MESSAGES_PATH, context => HandleAsync(context));
            app.MapPost(TRANSFER_DOCUMENT_PATH, context => HandleAsync(context));
            return app;
        }

        private static async Task HandleAsync(HttpContext context)
        {
            DocumentQueue queue = context.RequestServices.GetRequiredService<DocumentQueue>();
            string action = context.Request.Headers["SOAPAction"].ToString().Trim('"');
            using MemoryStream body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body, context.RequestAborted);
            body.Position = 0;

            string replyText;
            bool isFault = false;
            try
            {
                object result = action switch
                {
                    "getMessages" => queue.GetMessages(Read<getMessagesRequest>(body, action)),
                    "ackMessages" => queue.Ack(Read<ackMessagesRequest>(body, action)),
                    _ => queue.Transfer(Read<transferDocumentRequest>(body, action)),
                };
                using Message reply = TypedMessageConverter.Create(result.GetType(), null, new XmlSerializerFormatAttribute())
                    .ToMessage(result, MessageVersion.Soap11);
                replyText = EsmvHttpClient.GetMessageText(reply);
            }
            catch (EsmvFaultException ex)
            {
                (replyText, isFault) = (EsmvFault.GetFaultText(ex.RootName, ex.Fault), true);
            }

            context.Response.StatusCode = isFault ? StatusCodes.Status500InternalServerError : StatusCodes.Status200OK;
            context.Response.ContentType = "text/xml; charset=utf-8";
            await context.Response.WriteAsync(replyText, context.RequestAborted);
        }

        private static T Read<T>(Stream body, string action) where T : class
        {
            MessageConverter.GetMessageData(body, action, out T? request, out _);
            return request!;
        }
    }
}
