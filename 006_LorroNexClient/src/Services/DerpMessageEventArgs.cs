using System;

namespace LorroNex.Client.Services;

/// <summary>
/// DERP 메시지 이벤트 인자
/// </summary>
public class DerpMessageEventArgs : EventArgs
{
    /// <summary>
    /// 송신자 공개키
    /// </summary>
    public string SenderPublicKey { get; set; } = string.Empty;

    /// <summary>
    /// 메시지 페이로드
    /// </summary>
    public byte[] Payload { get; set; } = Array.Empty<byte>();

    /// <summary>
    /// 수신 시간
    /// </summary>
    public DateTime ReceivedAt { get; set; } = DateTime.UtcNow;
}
