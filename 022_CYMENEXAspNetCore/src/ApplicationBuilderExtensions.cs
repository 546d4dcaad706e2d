/*
 * Wires CYMENEX into the ASP.NET Core request pipeline. UseCYMENEXControls first checks that
 * AddCYMENEXControls registered IConfigurationSettings. It then adds ResourceManagerMiddleware
 * when integrated client-side resources are on, and hands the builder to each optional module
 * configurator. Configurators come from a fixed list of assembly and type names resolved by
 * reflection, and a module whose assembly or type cannot be found is skipped.
 */
#nullable disable

using System;
using Microsoft.AspNetCore.Builder;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reflection;
using CYMENEX.AspNetCore.Internal;
using CYMENEX.Data.Internal;
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore {
    public static class ApplicationBuilderExtensions {
        /// <summary>
        /// Pairs of assembly name and full type name for optional modules; because this is a
        /// HashSet, an identical pair added twice is kept once.
        /// </summary>
        private static readonly IEnumerable<KeyValuePair<string, string>> KnownApplicationBuilderConfiguratorTypes = new HashSet<KeyValuePair<string, string>> {
            new KeyValuePair<string, string>("CYMENEX.AspNetCore.Reporting", "CYMENEX.AspNetCore.Reporting.Native.ReportingConfigurator"),
            new KeyValuePair<string, string>("CYMENEX.Dashboard.AspNetCore", "CYMENEX.DashboardAspNetCore.Native.AspNetCoreDashboardConfigurator"),
        };
        /// <summary>
        /// Stores the iterator, not its results: nothing is loaded here, and every enumeration in
        /// UseCYMENEXControls resolves the assemblies and creates new configurator instances again.
        /// </summary>
        static ApplicationBuilderExtensions() {
            KnownApplicationConfigurators = GetKnownServiceConfigurators();
        }

        static IEnumerable<IApplicationConfigurator> KnownApplicationConfigurators { get; }

        /// <summary>
        /// Must run after AddCYMENEXControls; if IConfigurationSettings is missing, this throws
        /// InvalidOperationException rather than silently doing nothing.
        /// </summary>
        public static IApplicationBuilder UseCYMENEXControls(this IApplicationBuilder appBuilder) {
            if(appBuilder == null) throw new ArgumentNullException(nameof(appBuilder));

            var serviceResult = appBuilder.ApplicationServices.GetService(typeof(IConfigurationSettings));
            if(serviceResult == null) throw new InvalidOperationException($"Unable to find the required services. Please add all the required services by calling 'IServiceCollection.AddCYMENEXControls' inside the call to 'ConfigureServices(...)' in the application startup code.");
            // The middleware is added before the module configurators run, so it sits earlier in
            // the pipeline than anything they add.
            if(serviceResult is IConfigurationSettings settings && settings.UseIntegratedClientSideResources) {
                appBuilder.UseMiddleware<ResourceManagerMiddleware>();
            }

            foreach(IApplicationConfigurator configurator in KnownApplicationConfigurators) {
                configurator.Configure(appBuilder);
            }

            return appBuilder;
        }
        private static IEnumerable<IApplicationConfigurator> GetKnownServiceConfigurators() {
            foreach (KeyValuePair<string, string> nameTypePair in KnownApplicationBuilderConfiguratorTypes) {
                // A null assembly or type means the module is not available, and it is skipped
                // without error.
                Assembly assembly = SafeTypeResolver.GetOrLoadAssembly(nameTypePair.Key, nameTypePair.Key + ", Culture=neutral");
                if (assembly == null)
                    continue;
                Type type = SafeTypeResolver.GetKnownType(assembly, nameTypePair.Value);
                if (type == null)
                    continue;
                // A type that resolves but does not implement the interface throws on enumeration,
                // which aborts UseCYMENEXControls.
                if (!(Activator.CreateInstance(type) is IApplicationConfigurator configurator))
                    throw new Exception($"The '{type.FullName}' type not implemented the '{nameof(IApplicationConfigurator)}' interface.");
                yield return configurator;
            }
        }
    }
}
