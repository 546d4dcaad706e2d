/*
 * Registers CYMENEX services in the dependency-injection container. AddCYMENEXControls adds the
 * configuration singletons and applies the optional ApplicationOptions callback through the
 * options system. It then lets each optional module registrator add its own services. Registrators
 * are found by loading the assemblies and types named in a fixed list and creating instances by
 * reflection, and modules whose assembly or type is absent are skipped. It must run before
 * UseCYMENEXControls, which looks up IConfigurationSettings.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reflection;
using CYMENEX.AspNetCore.Internal;
using CYMENEX.Data.Internal;
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore {
    public static class MvcServiceCollectionExtensions {
        /// <summary>
        /// Same pairs as the configurator list in ApplicationBuilderExtensions; each list creates
        /// its own instance of a type, so registrator and configurator objects are not shared.
        /// </summary>
        private static readonly IEnumerable<KeyValuePair<string, string>> KnownServiceRegistratorsTypes = new HashSet<KeyValuePair<string, string>> {
            new KeyValuePair<string, string>("CYMENEX.AspNetCore.Reporting", "CYMENEX.AspNetCore.Reporting.Native.ReportingConfigurator"),
            new KeyValuePair<string, string>("CYMENEX.Dashboard.AspNetCore", "CYMENEX.DashboardAspNetCore.Native.AspNetCoreDashboardConfigurator"),
        };
        static MvcServiceCollectionExtensions() {
            KnownServiceRegistrators = GetKnownServiceRegistrators();
        }

        /// <summary>
        /// This holds a lazy iterator. Each AddCYMENEXControls call loads and creates the
        /// registrators again.
        /// </summary>
        static IEnumerable<IServiceRegistrator> KnownServiceRegistrators { get; }

        public static IServiceCollection AddCYMENEXControls(this IServiceCollection services) {
            return AddCYMENEXControls(services, null);
        }
        public static IServiceCollection AddCYMENEXControls(this IServiceCollection services, Action<ApplicationOptions> setupAction) {
            if(services == null) throw new ArgumentNullException(nameof(services));

            RegisterConfigurations(services, setupAction);

            foreach(IServiceRegistrator registrator in KnownServiceRegistrators) {
                registrator.Register(services);
            }

            return services;
        }
        static void RegisterConfigurations(IServiceCollection services, Action<ApplicationOptions> setupAction) {
            // AddSingleton appends a descriptor on each call, so calling AddCYMENEXControls twice
            // registers these twice, and single-service resolution returns the last one.
            services.AddSingleton<IConfigurationSettings, AspNetCoreConfigurationSettings>();
            // As an IStartupFilter, ConfigurationSettings is invoked by the host while the request
            // pipeline is being built.
            services.AddSingleton<IStartupFilter, ConfigurationSettings>();
            services.AddSingleton<IActionContextAccessor, ActionContextAccessor>();
            // Without a callback, ApplicationOptions keeps its property defaults.
            if(setupAction != null)
                services.Configure(setupAction);
        }
        static IEnumerable<IServiceRegistrator> GetKnownServiceRegistrators() {
            foreach (KeyValuePair<string, string> nameTypePair in KnownServiceRegistratorsTypes) {
                // A missing assembly or type yields null, and the module is skipped silently.
                Assembly assembly = SafeTypeResolver.GetOrLoadAssembly(nameTypePair.Key, nameTypePair.Key + ", Culture=neutral");
                if (assembly == null)
                    continue;
                Type type = SafeTypeResolver.GetKnownType(assembly, nameTypePair.Value);
                if (type == null)
                    continue;
                // A module type that does not implement IServiceRegistrator throws on enumeration,
                // which aborts AddCYMENEXControls.
                if (!(Activator.CreateInstance(type) is IServiceRegistrator registrator))
                    throw new Exception($"The '{type.FullName}' type not implemented the '{nameof(IServiceRegistrator)}' interface.");
                yield return registrator;
            }
        }
    }
}
