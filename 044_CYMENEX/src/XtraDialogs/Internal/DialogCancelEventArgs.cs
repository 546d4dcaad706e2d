/*
 * Cancelable event arguments that report the chosen filter index and the resulting file name or
 * names; these cannot be reassigned after construction, while Cancel stays writable.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraDialogs.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DialogCancelEventArgs : CancelEventArgs
    {
        public DialogCancelEventArgs(int filterIndex, string resultFileName, string[] resultFileNames)
        { 
            FilterIndex = filterIndex;
            ResultFileName = resultFileName;
            // The array is stored as given, not copied.
            ResultFileNames = resultFileNames;
        }

        public int FilterIndex
        { get; private set; }

        public string ResultFileName
        { get; private set; }

        public string[] ResultFileNames
        { get; private set; }
    }
}
