/*
 * Contract for a step that configures the ASP.NET Core pipeline.
 */
using Microsoft.AspNetCore.Builder;

namespace CYMENEX.AspNetCore.Internal {
    public interface IApplicationConfigurator {
        void Configure(IApplicationBuilder applicationBuilder);
    }
}
