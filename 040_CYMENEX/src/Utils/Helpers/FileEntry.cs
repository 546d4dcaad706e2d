/*
 * Defines the two kinds of file-system entry and the action each performs when chosen. A file
 * opens itself through SafeProcess. A directory makes its owner navigate into it, and keeps its
 * full name as the short name instead of dropping an extension.
 */
using CYMENEX.Utils;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Data.Utils;

namespace CYMENEX.Utils.Helpers {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FileEntry : FileSystemEntry {
        public FileEntry(string text, string description, Image image) : base(text, description, image) { }

        public override void DoAction(IFileSystemNavigationSupports owner) {
            // Opens the entry's Path, so the owner argument and its current path play no part for
            // files.
            SafeProcess.Open(Path);
        }
        public override string GetShortName(string name) {
            return System.IO.Path.GetFileNameWithoutExtension(name);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DirectoryEntry : FileSystemEntry {
        public DirectoryEntry(string text, string description, Image image)
            : base(text, description, image) {
        }
        public override void DoAction(IFileSystemNavigationSupports owner) {
            // An entry without a name would combine to the owner's own path, so no navigation
            // happens.
            if(string.IsNullOrEmpty(this.Name))
                return;
            // The new path is built from the owner's current path plus this entry's Name, not from
            // the entry's own Path.
            string path = System.IO.Path.Combine(owner.CurrentPath, this.Name);
            owner.UpdatePath(path);
        }
        public override string GetShortName(string name) {
            return name;
        }
    }
}
