using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;
using LorroNex.Service.Core.Services;

namespace LorroNex.Service.Core.Contracts;

/// <summary>
/// What every start attempt of the local API adds to its web app's container.
/// </summary>
public static class ApiStartupConfigurator
{
    public static void ConfigureSharedBuilder(WebApplicationBuilder builder)
    {
        // The controllers live in this assembly, which is not the entry assembly of the process.
        // They check their request bodies themselves, so a non-nullable string left empty is not
        // turned into a "required" error before they run.
        builder.Services.AddControllers(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true)
            .AddApplicationPart(typeof(AclController).Assembly);
        builder.Services.AddSingleton<AclRuleStore>();
        // The web app logs through the service's Serilog logger, without ASP.NET Core's per-request lines.
        builder.Logging.ClearProviders().AddSerilog();
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
    }
}

/// <summary>
/// Middleware the local API runs before its Host/Origin and token gates.
/// </summary>
public static class ApiRequestPipeline
{
    public static void Configure(WebApplication app)
    {
        // Routing runs first, so the gates see the request before any endpoint does.
        app.UseRouting();
    }
}
