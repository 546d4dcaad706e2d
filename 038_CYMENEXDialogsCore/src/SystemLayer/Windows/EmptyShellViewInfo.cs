/*
 * Serves as a column view when there is no native shell view: it reports Details mode and icon
 * size 16, ignores writes, saves nothing and offers no context menu.
 */
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal sealed class EmptyShellViewInfo : IColumnView
    {
        public void Destroy() { }
        public IContextMenu QueryContextMenu() => null;

        public ViewMode? ViewMode { get => CYMENEX.Dialogs.Core.View.ViewMode.Details; set { } }
        public int? IconSize { get => 16; set { } }
        public void SaveState() { }
        public IColumnInfoProvider ColumnInfoProvider { get; } = Layer.CreateDefaultListColumnInfoProvider();
    }
}
