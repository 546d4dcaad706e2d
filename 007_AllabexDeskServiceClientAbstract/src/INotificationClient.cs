/*
 * Declares notification settings, push registration, push state control, push history and
 * unread-count reads, and marking pushes as read. Each method returns a Task and takes an optional
 * cancellation token.
 */
using Allabex.DeskService.Common.Dto.Notification;
using Allabex.DeskService.Common.Requests;
using Allabex.DeskService.Common.Requests.Appeals;
using Allabex.DeskService.Common.Requests.Notification;
using Allabex.DeskService.Common.Responses;
using Allabex.DeskService.Common.Responses.Notification;

namespace Allabex.DeskService.Client.Abstract;

public interface INotificationClient : IEntityClient
{
    Task<BoolResponse> SetNotificationSettingsAsync(NotificationSettingsRequest request, CancellationToken cancellationToken = default);
    Task<NotificationSettingsResponse> GetNotificationSettingsAsync(BaseUserRequest request, CancellationToken cancellationToken = default);
    Task<DeviceRegistrationResponse> PushRegistrationAsync(PushRegistrationRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Reading, enabling and disabling push all take the same PushRequest; enabling and disabling
    /// answer with a BoolResponse.
    /// </summary>
    Task<PushStatusResponse> GetPushStateAsync(PushRequest request, CancellationToken cancellationToken = default);
    Task<BoolResponse> EnablePushAsync(PushRequest request, CancellationToken cancellationToken = default);
    Task<BoolResponse> DisablePushAsync(PushRequest request, CancellationToken cancellationToken = default);
    Task<PagedResponse<PushHistoryDto>> GetPushHistoryAsync(PagingRequest request, CancellationToken cancellationToken = default);
    Task<IntResponse> GetUnreadCountAsync(BaseUserRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// The push to mark is passed as a separate id next to the user request, while ReadAllPushAsync
    /// needs only the user request.
    /// </summary>
    Task<BoolResponse> ReadPushAsync(BaseUserRequest request, long id, CancellationToken cancellationToken = default);
    Task<BoolResponse> ReadAllPushAsync(BaseUserRequest request, CancellationToken cancellationToken = default);
}
