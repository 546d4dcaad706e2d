// Example host for 032_AllabexEsmvClient: registers the puller, the transmitter and the health
// check with options pointing at the exchange-service stand-in, sends one document to its own
// system id and lets the puller receive and ack it. Start the stand-in first:
//   dotnet run --project stubs/EsmvService -- --urls http://127.0.0.1:5090
//   dotnet run --project examples/EsmvPuller [-- --Esmv:Paths:BaseUrl=http://127.0.0.1:5090]
// Stop with Ctrl+C. The database check runs against SQLite (ConnectionStrings:Default).
using Allabex.DbClient.Configuration;
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Adapters;
using Allabex.Esmv.Client.Clients;
using Allabex.Esmv.Client.Configuration;
using Allabex.Esmv.Client.HealthChecks;
using Allabex.Esmv.Client.Services;
using Allabex.Services.Common.Proxy;
using Allabex.Webservice.Lib;
using EsmvPuller;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

HostApplicationBuilder builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { Args = args, ContentRootPath = AppContext.BaseDirectory });
builder.Services.Configure<EsmvConfiguration>(builder.Configuration.GetSection(EsmvConfiguration.NAME));
builder.Services.AddHttpClient();
builder.Services.AddSingleton(new ProxyProvider(builder.Configuration["Proxy"]));
builder.Services.AddSingleton<EsmvHttpClient>();
builder.Services.AddSingleton<EsmvDocumentTransferService>();
builder.Services.AddSingleton<IRequestTransmitter, EsmvRequestTransmitter>();
builder.Services.AddSingleton<IMessagesRequestResolver, LoggingMessagesRequestResolver>();
builder.Services.AddSingleton<EsmvPullerHealthCheck>();
builder.Services.AddHealthChecks().AddCheck<EsmvPullerHealthCheck>(EsmvPullerHealthCheck.HEALTHCHECK_NAME);
builder.Services.AddTransient<Puller>();
builder.Services.AddSingleton<Func<Puller>>(sp => () => sp.GetRequiredService<Puller>());
builder.Services.AddSingleton(new DbAdapter(SqliteFactory.Instance));
builder.Services.AddSingleton<Func<string, SqlClientSettings>>(_ => name => new SqlClientSettings
{
    ConnectionSettings = builder.Configuration.GetConnectionString(string.IsNullOrEmpty(name) ? "Default" : name)!
});
builder.Services.AddHostedService<PullerBackgroundService>();

using IHost host = builder.Build();

string systemId = host.Services.GetRequiredService<IOptions<EsmvConfiguration>>().Value.SystemId;
IRequestTransmitter transmitter = host.Services.GetRequiredService<IRequestTransmitter>();
TransferRequest document = new TransferRequest
{
    HeaderInfo = new HeaderInfo
    {
        PackageId = Guid.NewGuid().ToString(),
        TargetId = systemId,
        DocumentType = "example",
        CreationDateTime = DateTime.Now,
    },
    Document = "<Example xmlns=\"urn:example\"><Text>Hello</Text></Example>",
};
StatusResult sent = await transmitter.SendRequestAsync(document, transmitter.GetTargetIdInfo(systemId), CancellationToken.None);
host.Services.GetRequiredService<ILogger<Program>>().LogInformation("Sent package {packageId}: {code} {message}", document.HeaderInfo.PackageId, sent.StatusCode, sent.StatusMessage);

await host.RunAsync();
