namespace LorroNex.Client.Services;

/// <summary>
/// 指纹固定模式
/// </summary>
public enum PinningMode
{
    /// <summary>
    /// 公钥固定
    /// </summary>
    PublicKey = 0,

    /// <summary>
    /// 证书固定
    /// </summary>
    Certificate = 1,

    /// <summary>
    /// 公钥信息（SubjectPublicKeyInfo）固定
    /// </summary>
    SubjectPublicKeyInfo = 2,

    /// <summary>
    /// 证书指纹固定
    /// </summary>
    CertificateFingerprint = 3
}
