// The few update-service types the reloader's parameters carry. No service is called from the
// reloader.
using System;

namespace Allabex.WCF.Common
{
    /// <summary>Ход чтения потока (загрузки).</summary>
    public class StreamProgressEventArgs : EventArgs
    {
    }

    [Serializable]
    public class ServiceAddress
    {
        public Uri Uri { get; set; }
    }
}

namespace Allabex.WCF.UpdateService.Common
{
    /// <summary>Откуда берутся обновления: сервер обновлений или общий каталог.</summary>
    public enum UpdateSourceType
    {
        Uri,
        RootDir
    }
}
