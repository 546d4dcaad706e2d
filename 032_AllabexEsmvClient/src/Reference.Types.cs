// The message contracts and XML types that the two service contracts of Reference.cs and the
// client code use, in the shape dotnet-svcutil gives them (global namespace, XmlSerializer
// attributes, body members in the .../transferDocumentService/types namespace); only the members
// the code reads or sets.
#nullable disable

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class getMessagesRequestType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("documentType", typeof(string), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("queueName", typeof(string), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("senderSystemId", typeof(string), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("targetSystemId", typeof(string), Order=0)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
    public string[] Items { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemsChoiceType[] ItemsElementName { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public int count { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class transferDocumentRequestType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public transferDocumentHeaderType header { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public System.Xml.XmlElement document { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class transferDocumentHeaderType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string packageId { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string senderSystemId { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string targetSystemId { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string documentType { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public string documentGuid { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public string documentOrgCode { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public System.DateTime creationDateTime { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
    [System.Xml.Serialization.XmlArrayItemAttribute("param", IsNullable=false)]
    public paramType[] @params { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class paramType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string name { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string value { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class transferDocumentRequests {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("transferDocumentRequest", Order=0)]
    public transferDocumentRequestType[] transferDocumentRequest { get; set; }
}

/// <summary>
/// The service's answer to transferDocument and the content of a "transferDocumentReceipt"
/// document that comes back through getMessages.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
[System.Xml.Serialization.XmlRootAttribute("transferDocumentReceipt", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types", IsNullable=false)]
public partial class transferDocumentReceiptType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string packageId { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public statusType status { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class statusType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string statusCode { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string statusMessage { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class ackMessagesRequestType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("message", Order=0)]
    public ackMessageType[] message { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class ackMessageType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string packageId { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public statusType status { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
public partial class ESMVFault {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string errorcode { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string errortext { get; set; }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class getMessagesRequest {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="getMessagesRequest", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types", Order=0)]
    public getMessagesRequestType getMessagesRequest1;
    
    public getMessagesRequest() {
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class getMessagesResponse {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types", Order=0)]
    public transferDocumentRequests transferDocumentRequests;
    
    public getMessagesResponse() {
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ackMessagesRequest {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="ackMessagesRequest", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types", Order=0)]
    public ackMessagesRequestType ackMessagesRequest1;
    
    public ackMessagesRequest() {
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ackMessagesResponse {
    
    public ackMessagesResponse() {
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class transferDocumentRequest {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="transferDocumentRequest", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types", Order=0)]
    public transferDocumentRequestType transferDocumentRequest1;
    
    public transferDocumentRequest() {
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class transferDocumentResponse {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="transferDocumentResponse", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types", Order=0)]
    public transferDocumentReceiptType transferDocumentResponse1;
    
    public transferDocumentResponse() {
    }
}
