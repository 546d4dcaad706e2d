/*
 * Extends the TextEdit file-icon source with path completion, so one adapter serves
 * FilePathBehavior. Query-completion events are forwarded to the editor, and a chosen completion
 * is written into the editor text.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using System;
    using System.ComponentModel;

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class FilePathBehaviorSourceForTextEdit : FileIconBehaviorSourceForTextEditBase, IFilePathBehaviorSource {
        public static void Register() {
            BehaviorManager.Register<TextEdit, FilePathBehavior, FilePathBehaviorSourceForTextEdit>((TextEdit source) => {
                return new FilePathBehaviorSourceForTextEdit(source);
            });
        }
        public static void Suppress(Type componentType) {
            BehaviorManager.Suppress(componentType, typeof(FilePathBehaviorSourceForTextEdit));
        }
        public FilePathBehaviorSourceForTextEdit(TextEdit source) : base(source) { }
        event EventHandler<QueryCompletionEventArgs> IPathCompletionBehaviorSource.QueryCompletion {
            add { source.QueryCompletion += value; }
            remove { source.QueryCompletion -= value; }
        }
        void IPathCompletionBehaviorSource.CompletePath(string path, string completion) {
            // The completion is appended and then selected so further typing replaces it. For path
            // "ab" and completion "cd" the text becomes "abcd", and Select(2, 2) highlights "cd".
            source.Text = path + completion;
            source.Select(path.Length, completion.Length);
        }
    }
}
