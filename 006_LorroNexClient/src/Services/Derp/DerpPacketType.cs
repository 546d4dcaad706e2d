namespace LorroNex.Client.Services.Derp;

/// <summary>
/// DERP数据包类型
/// </summary>
public enum DerpPacketType
{
    /// <summary>数据包</summary>
    Data = 0,

    /// <summary>保活包</summary>
    KeepAlive = 1,

    /// <summary>在线通知包</summary>
    PeerPresent = 2,

    /// <summary>离线通知包</summary>
    PeerGone = 3,

    /// <summary>带签名的数据包</summary>
    SignedData = 4
}
