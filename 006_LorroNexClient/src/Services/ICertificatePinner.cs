using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Logging;

namespace LorroNex.Client.Services;

/// <summary>
/// 证书钉扎服务接口
/// </summary>
public interface ICertificatePinner
{
    /// <summary>验证证书是否匹配主机的钉扎配置</summary>
    PinningValidationResult Validate(X509Certificate certificate, string hostname);

    /// <summary>添加钉扎配置</summary>
    void AddPin(CertificatePin pin);

    /// <summary>移除主机的钉扎配置</summary>
    bool RemovePin(string hostname);

    /// <summary>获取证书验证回调</summary>
    RemoteCertificateValidationCallback GetValidationCallback();

    /// <summary>钉扎验证失败事件</summary>
    event EventHandler<PinningValidationFailedEventArgs> ValidationFailed;
}
