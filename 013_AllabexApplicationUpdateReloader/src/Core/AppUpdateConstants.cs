// Names shared by the main application and the reloader.
namespace Allabex.ApplicationUpdate.Core
{
    public static class AppUpdateConstants
    {
        /// <summary>Имя канала, по которому приложение передает ReloaderParams.</summary>
        public const string NamedPipe = "Allabex.ApplicationUpdate.Reloader";
        /// <summary>Файл-метка незавершенного обновления в каталоге приложения.</summary>
        public const string ErrorUpdate = "ErrorUpdate";
        /// <summary>Папка архивов версий в каталоге обновления.</summary>
        public const string ArchiveName = "archive";
        public const string DefaultUpdateSettingsFileName = "update.config";
        public const string RegDllFileName = "regdll.bat";
        public const string UpdateDescriptionFileName = "UpdateDescription.json";
        public const string AppCommandLineArgName_NotUpdateOnStartUp = "/NotUpdateOnStartUp";
        public const string AppCommandLineArgName_KillReloader = "/KillReloader";
    }
}
