using Allabex.DeskService.Common.Requests;
using Allabex.DeskService.Common.Responses.Client;

namespace Allabex.DeskService.Client.Abstract;

/// <summary>
/// Клиент для работы с метриками.
/// </summary>
public interface IMetricClient : IEntityClient
{
    /// <summary>
    /// Получает информацию о количестве подключенных клиентов.
    /// </summary>
    /// <param name="request">Запрос.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Количество подключенных клиентов.</returns>
    Task<ClientInfoResponse> GetConnectedClientsAsync(BaseRequest request, CancellationToken cancellationToken = default);
}
