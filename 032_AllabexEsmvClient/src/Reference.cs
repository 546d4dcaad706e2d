/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types", IncludeInSchema=false)]
public enum ItemsChoiceType {
    
    /// <remarks/>
    documentType,
    
    /// <remarks/>
    queueName,
    
    /// <remarks/>
    senderSystemId,
    
    /// <remarks/>
    targetSystemId,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService", ConfigurationName="MessageDeliveryServicePttBindingQSServicePortType")]
public interface MessageDeliveryServicePttBindingQSServicePortType {
    
    // CODEGEN: Generating message contract since the wrapper namespace (http://www.roskazna.ru/eb/services/transferDocumentService/types) of message getMessagesRequest does not match the default value (http://www.roskazna.ru/eb/services/transferDocumentService)
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="getMessages", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="getMessages", Name="ValidationError", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="getMessages", Name="SignatureVerificationError", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="getMessages", Name="SignatureGenerationError", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="getMessages", Name="ESMVException", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    System.Threading.Tasks.Task<getMessagesResponse> getMessagesAsync(getMessagesRequest request);
    
    // CODEGEN: Generating message contract since the wrapper namespace (http://www.roskazna.ru/eb/services/transferDocumentService/types) of message ackMessagesRequest does not match the default value (http://www.roskazna.ru/eb/services/transferDocumentService)
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="ackMessages", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="ackMessages", Name="ValidationError", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="ackMessages", Name="SignatureVerificationError", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="ackMessages", Name="SignatureGenerationError", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.FaultContractAttribute(typeof(ESMVFault), Action="ackMessages", Name="ESMVException", Namespace="http://www.roskazna.ru/eb/services/transferDocumentService/types")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    System.Threading.Tasks.Task<ackMessagesResponse> ackMessagesAsync(ackMessagesRequest request);
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.roskazna.ru/eb/services/transferDocumentService", ConfigurationName="transferDocumentService_ptt")]
public interface transferDocumentService_ptt {
    
    // CODEGEN: Generating message contract since the wrapper namespace (http://www.roskazna.ru/eb/services/transferDocumentService/types) of message transferDocumentRequest does not match the default value (http://www.roskazna.ru/eb/services/transferDocumentService)
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="transferDocument", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    System.Threading.Tasks.Task<transferDocumentResponse> transferDocumentAsync(transferDocumentRequest request);
}
