// The parameters the main application hands the reloader (BinaryFormatter over the named or
// anonymous pipe, see Copy.LoadInputParams; only the types below are read back, see ReloaderParamsBinder).
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.Win32;
using Allabex.WCF.Common;
using Allabex.WCF.UpdateService.Common;

namespace Allabex.ApplicationUpdate.Core
{
    [Serializable]
    public class ReloaderParams
    {
        public AppInfo AppInfo { get; set; } = new AppInfo();
        /// <summary>Каталог, в котором лежат файлы обновления (образ новой версии).</summary>
        public string UpdateFilesDir { get; set; }
        public string UpdateConfigFile { get; set; }
        /// <summary>Подкаталог архива с настройками обновления (пусто - корень архива).</summary>
        public string ArchiveConfigDir { get; set; }
        public string UpdateVersion { get; set; }
        public string UpdateMode { get; set; }
        public bool UseOutsideAccount { get; set; }
        /// <summary>Пересобирать образ NGen (только Windows).</summary>
        public bool UseShellExecute { get; set; }
        public UpdateSourceType UpdateSourceType { get; set; }
        public UpdateServerInfo UpdateServer { get; set; }
        public string PathFileServer { get; set; }
    }

    [Serializable]
    public class AppInfo
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public string PreviousVersion { get; set; }
        public string Version { get; set; }
        public string BaseVersion { get; set; }
        /// <summary>Стартовый каталог приложения.</summary>
        public string AppPath { get; set; }
        public string CommonSettingsPath { get; set; }
        public string AppConfigFilePath { get; set; }
        public string ExecutableFileName { get; set; }
        public string CommandLineArgs { get; set; } = string.Empty;
        public int ProcessId { get; set; }

        public string ExecutablePath => Path.Combine(AppPath, ExecutableFileName);

        /// <summary>
        /// Установлен ли .NET Framework 4.7.2 или новее (release 461808 в реестре).
        /// Off Windows there is no such registry key: the Mono runtime serves the 4.x profile, so the
        /// answer is true.
        /// </summary>
        public static bool IsFramework472()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return true;
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                return key?.GetValue("Release") is int release && release >= 461808;
            }
        }
    }

    [Serializable]
    public class UpdateServerInfo
    {
        public ServiceAddress Address { get; set; }
        /// <summary>Таймаут обращения к серверу обновлений, с.</summary>
        public int Timeout { get; set; }
    }

    /// <summary>
    /// Допускает при чтении входных параметров только типы, из которых состоит ReloaderParams.
    /// </summary>
    public sealed class ReloaderParamsBinder : SerializationBinder
    {
        private static readonly Type[] s_types =
            { typeof(ReloaderParams), typeof(AppInfo), typeof(UpdateServerInfo), typeof(ServiceAddress), typeof(UpdateSourceType), typeof(Uri) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            return s_types.FirstOrDefault(t => t.FullName == typeName)
                ?? throw new SerializationException($"Недопустимый тип во входных параметрах: {typeName}");
        }
    }
}
