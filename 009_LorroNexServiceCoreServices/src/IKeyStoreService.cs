namespace LorroNex.Service.Core.Services;

/// <summary>
/// 密钥存储服务接口
/// </summary>
public interface IKeyStoreService
{
    /// <summary>
    /// 获取私钥
    /// </summary>
    /// <returns>Base64 编码的私钥，如果不存在返回 null</returns>
    Task<string?> GetPrivateKeyAsync();

    /// <summary>
    /// 保存私钥（安全存储）
    /// </summary>
    /// <param name="privateKey">Base64 编码的私钥</param>
    Task SavePrivateKeyAsync(string privateKey);

    /// <summary>
    /// 删除私钥
    /// </summary>
    Task DeletePrivateKeyAsync();

    /// <summary>
    /// 检查是否存在私钥
    /// </summary>
    bool HasPrivateKey();
}
