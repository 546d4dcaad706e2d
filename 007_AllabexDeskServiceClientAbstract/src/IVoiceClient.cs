/*
 * Declares a check of whether voice service is enabled for a user request, and a speech
 * recognition call that returns VoiceResponse.
 */
using Allabex.DeskService.Common.Requests.Appeals;
using Allabex.DeskService.Common.Requests.Voice;
using Allabex.DeskService.Common.Responses;

namespace Allabex.DeskService.Client.Abstract;

public interface IVoiceClient : IEntityClient
{
	Task<BoolResponse> IsVoiceServiceEnabledAsync(BaseUserRequest request, CancellationToken cancellationToken = default);
	Task<VoiceResponse> RecognizeSpeechAsync(VoiceRequest request, CancellationToken cancellationToken = default);
}
