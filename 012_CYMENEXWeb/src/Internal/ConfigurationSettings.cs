/*
 * Copies the registered IConfigurationSettings service into a static property while the
 * application pipeline is built, so static code can read resource settings without dependency
 * injection.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using System;
using System.Collections.Generic;

namespace CYMENEX.Web.Internal {
    public class ConfigurationSettings : IStartupFilter {
        internal static IConfigurationSettings Configuration { get; set; }

        public static IEnumerable<ResourcesType> Resources => Configuration.Resources;
        public static bool UseIntegratedClientSideResources => Configuration.UseIntegratedClientSideResources;

        /// <summary>
        /// The service is stored before next runs, so middleware configured later already sees it.
        /// If it is not registered, GetService returns null.
        /// </summary>
        public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) {
            return builder => {
                ConfigurationSettings.Configuration = GetConfiguration(builder.ApplicationServices);
                next(builder);
            };
        }
        IConfigurationSettings GetConfiguration(IServiceProvider serviceProvider)
            => (IConfigurationSettings)serviceProvider.GetService(typeof(IConfigurationSettings));
    }
}
