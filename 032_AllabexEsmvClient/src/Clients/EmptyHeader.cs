/*
 * Defines a SOAP message header named "EmptyHeader" with a null namespace. Its body is written as
 * an empty string, so the header element is emitted with no content.
 */
using System.ServiceModel.Channels;
using System.Xml;

namespace Allabex.Esmv.Client.Clients
{
    public class EmptyHeader : MessageHeader
    {
        public override string Name
        {
            get
            {
                return "EmptyHeader";
            }
        }

        public override string Namespace
        {
            get
            {
                return null;
            }
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteString(string.Empty);
        }
    }
}
