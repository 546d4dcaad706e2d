// The small enums and event args the worker uses.
namespace Allabex.ApplicationUpdate.Core
{
    /// <summary>Тип элемента файловой системы (см. Copy.GetFileAttribute).</summary>
    public enum FileAttribute
    {
        File,
        Directory,
        HiddenDirectory
    }

    public static class AdminToolsEnum
    {
        /// <summary>Что обновляется/запускается: основное приложение или его архивная версия.</summary>
        public enum StartApp
        {
            MainApp,
            Archive
        }
    }

    public enum UpdateStageEnum
    {
        Archive,
        Update,
        UpdateCompleted,
        CreateImage,
        AppRun
    }

    public class UpdateStageArgs
    {
        public UpdateStageArgs(UpdateStageEnum stage)
        {
            Stage = stage;
        }

        public UpdateStageEnum Stage { get; }
        public string Message { get; set; }
    }
}
