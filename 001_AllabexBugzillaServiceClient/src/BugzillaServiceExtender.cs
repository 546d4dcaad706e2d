/*
 * Registers a typed HttpClient for HttpBugzillaServiceClient from the BugzillaService
 * configuration section. The section is registered as options and also bound once into a snapshot
 * that the client callback reads for the base address, timeout and trusted certificate. The
 * primary handler passes server certificate checks to the registered validator and takes its proxy
 * from ProxyProvider. Both services must be registered, because their results are used without
 * null checks.
 */
using System;
using System.Net.Http;
using Allabex.BugzillaService.Client;
using Allabex.BugzillaService.Common;
using Allabex.Services.Common.Proxy;
using Allabex.Services.Common.SslPolicy;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Allabex.BugzillaService.Client
{
    public static class BugzillaServiceExtender
    {
        public static IServiceCollection AddHttpBugzillaServiceClient(this IServiceCollection services, IConfiguration configuration)
        {
            var sectionConfigInstance = configuration.GetSection("BugzillaService");
            services.Configure<BugzillaServiceSettings>(sectionConfigInstance);
            // A missing section still yields a settings object, so the lambdas below never see
            // null settings.
            var configInstance = sectionConfigInstance.Get<BugzillaServiceSettings>() ?? new BugzillaServiceSettings();
            services.AddHttpClient<HttpBugzillaServiceClient>(
                    (sp, client) =>
                    {
                        // Trailing slashes are trimmed and exactly one is added, so the last path
                        // segment is kept when relative paths resolve against it; for example, a
                        // URL ending in /bugzilla becomes /bugzilla/.
                        client.BaseAddress = !string.IsNullOrEmpty(configInstance.Url)
                            ? new Uri(configInstance.Url.TrimEnd('/') + "/")
                            : new Uri("https://service.example:5445/bugzilla/");
                        // Zero or negative values keep the HttpClient default timeout; positive
                        // values are read as seconds.
                        if (configInstance.Timeout > 0)
                        {
                            client.Timeout = TimeSpan.FromSeconds(configInstance.Timeout);
                        }

                        var sslPolicyValidator = sp.GetService<IServerCertificateValidator>();
                        sslPolicyValidator.AddTrustServerCertificates(configInstance.Url);
                    })
                .ConfigurePrimaryHttpMessageHandler(sp =>
                {
                    var sslPolicyValidator = sp.GetService<IServerCertificateValidator>();
                    var handler = new HttpClientHandler
                    {
                        ClientCertificateOptions = System.Net.Http.ClientCertificateOption.Manual,
                        ServerCertificateCustomValidationCallback = sslPolicyValidator.ServerCertificateValidationCallback
                    };
                    var proxyDefManager = sp.GetService<ProxyProvider>();
                    var proxy = proxyDefManager.DefineProxy();
                    // When there is no proxy, UseProxy is set to false, so the handler also
                    // ignores any system proxy.
                    if (proxy != null)
                    {
                        handler.UseProxy = true;
                        handler.Proxy = proxy;
                    }
                    else
                    {
                        handler.UseProxy = false;
                    }

                    return handler;
                });
            return services;
        }
    }
}
