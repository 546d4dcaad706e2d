using System;
using Microsoft.Extensions.DependencyInjection;

namespace LorroNex.Gui;

/// <summary>
/// The application's root service provider, published by App once the container is built, so
/// windows and pages can resolve services without a container of their own.
/// </summary>
public static class AppServices
{
    public static IServiceProvider? Root { get; set; }

    public static T? Get<T>() where T : class => Root?.GetService<T>();
}
