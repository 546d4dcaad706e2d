/*
 * Declares asynchronous exit-node operations, from querying, testing and recommending nodes to
 * switching them on or off and assigning one to a client node.
 */
namespace LorroNex.Service.Core.Services;

using LorroNex.Service.Core.Models;

public interface IExitNodeApiService
{
    Task<List<ExitNodeModel>> GetExitNodesAsync(Guid? networkId = null, bool includeOffline = false);
    Task<ExitNodeDetailsModel?> GetExitNodeDetailsAsync(Guid id);
    /// <summary>
    /// Enabling reports its outcome as a Success flag and Message plus optional Data, while
    /// disabling returns only the flag and message.
    /// </summary>
    Task<(bool Success, string Message, object? Data)> EnableExitNodeAsync(Guid id);
    Task<(bool Success, string Message)> DisableExitNodeAsync(Guid id);
    Task<ExitNodeTestResultModel?> TestExitNodeAsync(Guid id);
    Task<object?> GetExitNodeStatsAsync(Guid? id = null, string period = "day");
    Task<List<ExitNodeRecommendationModel>> RecommendExitNodesAsync(string? clientIp = null, bool preferLowLatency = true);
    /// <summary>
    /// The exit node is passed as a string here, while the client node uses a Guid.
    /// </summary>
    Task<(bool Success, string Message)> SetExitNodeUsageAsync(Guid clientNodeId, string exitNodeId);
    Task<(bool Success, string Message)> ClearExitNodeUsageAsync(Guid clientNodeId);
}
