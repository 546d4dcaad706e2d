namespace LorroNex.Client.Services;

/// <summary>
/// 密钥管理器接口
/// </summary>
public interface IKeyManager
{
    /// <summary>
    /// 生成或加载密钥对
    /// </summary>
    Task<NodeIdentity> GenerateOrLoadKeysAsync();

    /// <summary>
    /// 从私钥推导公钥
    /// </summary>
    string DerivePublicKey(string privateKeyBase64);

    /// <summary>
    /// 删除密钥
    /// </summary>
    Task<bool> DeleteKeysAsync(string nodeId);
}
