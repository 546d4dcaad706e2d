// A plain stand-in for the document-exchange SOAP service (transferDocument, getMessages,
// ackMessages) that 032_AllabexEsmvClient talks to, which is not part of this code base. It keeps
// transferred documents in memory and hands them out through getMessages until they are acked.
// Start: dotnet run --project stubs/EsmvService -- --urls http://127.0.0.1:5090
// Client paths: GetMessagesPath "MessageDeliveryService", TransferDocumentPath "transferDocumentService".
await EsmvService.EsmvServiceApp.Build(args).RunAsync();
