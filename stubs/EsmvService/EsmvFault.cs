// Part of the stand-in for the document-exchange SOAP service (see Program.cs).
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace EsmvService
{
    /// <summary>
    /// A request the service refuses: the fault's detail root (one of the fault names of the
    /// service contracts) and its ESMVFault content.
    /// </summary>
    public class EsmvFaultException : Exception
    {
        public EsmvFaultException(string rootName, string errorCode, string errorText) : base(errorText)
        {
            RootName = rootName;
            Fault = new ESMVFault { errorcode = errorCode, errortext = errorText };
        }

        public string RootName { get; }

        public ESMVFault Fault { get; }
    }

    /// <summary>
    /// A SOAP 1.1 client fault whose detail is the ESMVFault, XML-serialized under the given root
    /// (a fault name of the service contracts) in the service's types namespace.
    /// </summary>
    internal static class EsmvFault
    {
        private const string SOAP_NAMESPACE = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string TYPES_NAMESPACE = "http://www.roskazna.ru/eb/services/transferDocumentService/types";

        public static string GetFaultText(string rootName, ESMVFault fault)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("s", "Envelope", SOAP_NAMESPACE);
                writer.WriteStartElement("s", "Body", SOAP_NAMESPACE);
                writer.WriteStartElement("s", "Fault", SOAP_NAMESPACE);
                writer.WriteElementString("faultcode", "s:Client");
                writer.WriteElementString("faultstring", fault.errortext);
                writer.WriteStartElement("detail");
                new XmlSerializer(typeof(ESMVFault), new XmlRootAttribute(rootName) { Namespace = TYPES_NAMESPACE }).Serialize(writer, fault);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return text.ToString();
        }
    }
}
