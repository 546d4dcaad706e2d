/*
 * Adapts ApplicationOptions, read once from IOptions at construction, to the
 * IConfigurationSettings contract and passes through the integrated client-side resources flag.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Options;
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore.Internal {
    public class AspNetCoreConfigurationSettings : IConfigurationSettings {
        public AspNetCoreConfigurationSettings(IOptions<ApplicationOptions> option) {
            ConfigurationOwner = option.Value;
        }
        ApplicationOptions ConfigurationOwner { get; set; }
        public IEnumerable<CYMENEX.Web.ResourcesType> Resources {
            get {
                // An iterator that yields nothing, so the resource list is always empty.
                yield break;
            }
        }
        public bool UseIntegratedClientSideResources => ConfigurationOwner.UseIntegratedClientSideResources;
    }
}
