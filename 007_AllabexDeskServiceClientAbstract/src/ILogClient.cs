using Allabex.DeskService.Common.Requests;
using Allabex.DeskService.Common.Responses;

namespace Allabex.DeskService.Client.Abstract;

/// <summary>
/// Клиент для отправки логов в центр логирования.
/// </summary>
public interface ILogClient : IEntityClient
{
    /// <summary>
    /// Отправляет логи принятые от приложения.
    /// </summary>
    /// <param name="request">Запрос.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Результат операции.</returns>
    Task<BoolResponse> PostClientLogAsync(LogRequest request, CancellationToken cancellationToken = default);
}
