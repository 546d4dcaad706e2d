/*
 * What the preview area shows: no file selected, no preview available, or a preview.
 */
namespace CYMENEX.Dialogs.Core.Preview
{
    public enum PreviewState
    {
        FileNotSelected,

        NoPreviewAvailable,

        PreviewAvailable,
    }
}
