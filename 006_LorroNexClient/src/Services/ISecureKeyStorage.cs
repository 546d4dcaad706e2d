namespace LorroNex.Client.Services;

/// <summary>
/// 安全密钥存储接口
/// 负责WireGuard私钥的安全存储和检索
/// </summary>
public interface ISecureKeyStorage
{
    /// <summary>
    /// 存储私钥到安全存储
    /// </summary>
    /// <param name="nodeId">节点唯一标识</param>
    /// <param name="key">要存储的私钥字节数组</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>存储完成的任务</returns>
    Task StorePrivateKeyAsync(string nodeId, byte[] key, CancellationToken cancellationToken = default);

    /// <summary>
    /// 从安全存储检索私钥
    /// </summary>
    /// <param name="nodeId">节点唯一标识</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>检索到的私钥，如果不存在则返回null</returns>
    Task<byte[]?> RetrievePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default);

    /// <summary>
    /// 从安全存储中删除私钥
    /// </summary>
    /// <param name="nodeId">节点唯一标识</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>删除操作是否成功</returns>
    Task<bool> DeletePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default);

    /// <summary>
    /// 检查是否存储了指定节点的私钥
    /// </summary>
    /// <param name="nodeId">节点唯一标识</param>
    /// <returns>是否存在私钥</returns>
    Task<bool> HasPrivateKeyAsync(string nodeId);

    /// <summary>
    /// 获取存储类型标识
    /// </summary>
    string StorageType { get; }
}
