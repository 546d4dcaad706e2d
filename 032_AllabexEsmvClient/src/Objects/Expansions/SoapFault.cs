using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Allabex.Esmv.Client.Objects.Expansions
{
    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public class SoapFault
    {

        [MessageBodyMember(Name = "Fault", Order = 0)]
        public SoapFaultType soapFault;

        public SoapFault()
        {
        }

        public SoapFault(SoapFaultType soapFault)
        {
            this.soapFault = soapFault;
        }
    }

    [GeneratedCode("xsd", "4.7.3081.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlRoot("Fault")]
    public class SoapFaultType
    {
        [MessageBodyMember(Name = "faultcode")]
        [XmlElement("faultcode")]
        public string FaultCode { get; set; }

        [MessageBodyMember(Name = "faultstring")]
        [XmlElement("faultstring")]
        public string FaultString { get; set; }

        [MessageBodyMember(Name = "faultactor")]
        [XmlElement("faultactor")]
        public string FaultActor { get; set; }

        [MessageBodyMember(Name = "detail")]
        [XmlElement("detail")]
        public ESMVFaultDetail Detail { get; set; }
    }

    public class ESMVFaultDetail
    {
        public ESMVFaultDetail()
        {
        }

        [XmlElement("faultcode")]
        public ESMVFault ValidationError { get; set; }
    }
}
