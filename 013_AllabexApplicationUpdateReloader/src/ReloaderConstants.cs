// The reloader's working folders, set once LoadInputParams has read the parameters.
using System.IO;
using Allabex.ApplicationUpdate.Core;

namespace Allabex.ApplicationUpdate.Reloader
{
    public static class ReloaderConstants
    {
        private static string s_archive;

        public static ReloaderParams ReloaderParams { get; set; }
        public static string AppAlias { get; set; }
        /// <summary>Версия базы, для которой ищется архив отката.</summary>
        public static string Namebase { get; set; }

        /// <summary>Каталог обновления внутри каталога приложения (архивы, бекап).</summary>
        public static string AppPathUpdate => Path.Combine(ReloaderParams.AppInfo.AppPath, "update");

        /// <summary>Каталог с файлами новой версии.</summary>
        public static string AppPathUpdateTemp => ReloaderParams.UpdateFilesDir;

        /// <summary>Архив версии: задается именем (версией), читается полным путем в папке архивов.</summary>
        public static string Archive
        {
            get => Path.Combine(AppPathUpdate, AppUpdateConstants.ArchiveName, s_archive);
            set => s_archive = value;
        }

        /// <summary>Файлы, удаляемые или заменяемые на время обновления, для отката.</summary>
        public static string Backup => Path.Combine(AppPathUpdate, "backup");
    }
}
