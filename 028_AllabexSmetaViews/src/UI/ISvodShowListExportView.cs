/*
 * Declares an export list view with read-only path, file name, version and archive flag. It raises
 * Export and ExportFormat and takes an export format string to configure.
 */
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    public interface ISvodShowListExportView : IView
    {
        event ViewEventHandler<ISvodShowListExportView, ExportEventArgs> Export;

        event ViewEventHandler<ISvodShowListExportView, ExportFormatEventArgs> ExportFormat;

        string Path { get; }

        string FileName { get; }

        int Version { get; }

        bool IsArchive { get; }

        void ConfigureExportFormat(string exportFormat);
    }
}
