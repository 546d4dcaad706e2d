/*
 * Declares asynchronous traffic rule management: paged listing with keyword and network filters,
 * lookup by id, create, update, delete, and enable or disable.
 */
namespace LorroNex.Service.Core.Services;

using LorroNex.Service.Core.Models;

public interface ITrafficRuleApiService
{
    /// <summary>
    /// Paging starts at page 1 with 20 rules per page by default.
    /// </summary>
    Task<List<TrafficRuleModel>> GetTrafficRulesAsync(int page = 1, int pageSize = 20, string? keyword = null, Guid? networkId = null);
    Task<TrafficRuleModel?> GetTrafficRuleByIdAsync(Guid id);
    Task<TrafficRuleModel?> CreateTrafficRuleAsync(TrafficRuleCreateRequest request);
    Task<TrafficRuleModel?> UpdateTrafficRuleAsync(Guid id, TrafficRuleUpdateRequest request);
    Task<bool> DeleteTrafficRuleAsync(Guid id);
    Task<bool> EnableTrafficRuleAsync(Guid id);
    Task<bool> DisableTrafficRuleAsync(Guid id);
}
