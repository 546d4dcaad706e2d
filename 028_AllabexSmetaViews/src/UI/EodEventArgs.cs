/*
 * Hands a Path string and an integer CodePage to handlers; both are fixed at construction and
 * read-only afterwards.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;

    public class EodEventArgs : EventArgs
    {
        public EodEventArgs(string path, int codePage)
        {
            this.Path = path;
            this.CodePage = codePage;
        }

        public string Path { get; private set; }

        public int CodePage { get; private set; }
    }
}
