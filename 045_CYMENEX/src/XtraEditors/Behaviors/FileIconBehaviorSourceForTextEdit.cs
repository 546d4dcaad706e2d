/*
 * Connects TextEdit editors to FileIconBehavior: Register gives the behavior manager a factory
 * that wraps each editor in this source, and Suppress turns this source off for a given component
 * type. All of the editor plumbing comes from the shared base class.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using System;
    using System.ComponentModel;

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class FileIconBehaviorSourceForTextEdit : FileIconBehaviorSourceForTextEditBase {
        public static void Register() {
            BehaviorManager.Register<TextEdit, FileIconBehavior, FileIconBehaviorSourceForTextEdit>((TextEdit source) => {
                return new FileIconBehaviorSourceForTextEdit(source);
            });
        }
        public static void Suppress(Type componentType) {
            BehaviorManager.Suppress(componentType, typeof(FileIconBehaviorSourceForTextEdit));
        }
        public FileIconBehaviorSourceForTextEdit(TextEdit source) : base(source) { }
    }
}
