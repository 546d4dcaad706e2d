/*
 * Contract for a component that adds services to a service collection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace CYMENEX.AspNetCore.Internal {
    public interface IServiceRegistrator {
        void Register(IServiceCollection services);
    }

}
