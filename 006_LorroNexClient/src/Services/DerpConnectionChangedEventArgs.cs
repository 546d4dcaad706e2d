using System;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// DERP 연결 상태 변경 이벤트 인자
    /// </summary>
    public class DerpConnectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 연결 여부 (true: 연결됨, false: 연결 끊김)
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// 서버 ID
        /// </summary>
        public string? ServerId { get; set; }

        /// <summary>
        /// 서버 호스트명
        /// </summary>
        public string? ServerHostname { get; set; }

        /// <summary>
        /// 이벤트 발생 시간
        /// </summary>
        public DateTime ChangedAt { get; set; } = DateTime.UtcNow;
    }
}
