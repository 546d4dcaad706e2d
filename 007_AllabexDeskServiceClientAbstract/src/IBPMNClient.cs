/*
 * Declares route lookup and route navigation; both results are nullable, and SendToRouteAsync
 * requires an explicit cancellation token.
 */
using Allabex.DeskService.Common.Responses.BPMN;
using Allabex.DeskService.Common.Requests.Bpmn;

namespace Allabex.DeskService.Client.Abstract;

public interface IBPMNClient : IEntityClient
{
    Task<GetRoutesResponse?> GetRoutesAsync(GetRoutesRequest request, CancellationToken cancellationToken = default);
    Task<RouteNavigationResponse?> SendToRouteAsync(RouteNavigationRequest request, CancellationToken cancellationToken);
}
