// The .NET Framework 4.0 check of Copy.CheckFramework40, which nothing calls. It downloads and
// installs nothing, on Windows or elsewhere: RequestUpdates40 always reports framework 4 as present
// (this process runs on the 4.x runtime, on Mono too), and UpdateFramework throws
// PlatformNotSupportedException, which Copy logs before it stops.
using System;
using Allabex.WCF.Common;
using Allabex.WCF.UpdateService.Common;

namespace Allabex.ApplicationUpdate.Core
{
    [Flags]
    public enum InstalledFramework4
    {
        NoIns_None = 0,
        NoNeed_Full = 1,
        NoNeed_Redist = 2,
        NoNeedIns_FullPlusRedist = NoNeed_Full | NoNeed_Redist
    }

    /// <summary>Устанавливаемый продукт; его файл, адрес и MD5 не читаются: ничего не загружается.</summary>
    public class ProductInfo
    {
        public ProductInfo(string fileName, string url, string md5)
        {
        }
    }

    public class CheckFrameworkArgs : EventArgs
    {
        private int m_index;

        public UpdateSourceType Source { get; set; }
        public string Address { get; set; }
        public string Dir { get; set; }
        public string RunUserName { get; set; }
        public string RunPassword { get; set; }
        public int TimeOut { get; set; }
        public string AppName { get; set; }
        public ProductInfo[] Products { get; set; }

        /// <summary>Переход к следующему продукту; false, если продуктов больше нет.</summary>
        public bool NextProduct() => ++m_index < Products.Length;
    }

    public class CheckFrameworkResult
    {
        public bool SuccesResult { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }

    public class CheckFramework
    {
        public CheckFramework(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public InstalledFramework4 IsInstalledFramework4 { get; private set; }

#pragma warning disable CS0067 // never raised: nothing is downloaded or installed
        public event EventHandler<StreamProgressEventArgs> DownloadProgress;
        public event EventHandler InstallStart;
        public event EventHandler<CheckFrameworkArgs> UpdateComplete;
#pragma warning restore CS0067

        /// <summary>Что из .NET Framework 4.0 уже установлено; false - пользователь отказался от установки.</summary>
        public bool RequestUpdates40(string appName, out InstalledFramework4 flags)
        {
            flags = IsInstalledFramework4 = InstalledFramework4.NoNeedIns_FullPlusRedist;
            return true;
        }

        public void UpdateFramework(CheckFrameworkArgs args)
        {
            throw new PlatformNotSupportedException($"{Name}: download and installation are not supported.");
        }

        public CheckFrameworkResult GetResult() => new CheckFrameworkResult();
    }
}
