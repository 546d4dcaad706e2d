/*
 * Adapts a TextEdit to IFileIconBehaviorSource. The editor text serves as the path, edit-value
 * changes signal a new path, and the supplied icon becomes the editor's context image. The
 * reference to the wrapped editor is cleared on disposal.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils.Behaviors.Common;
    using System;
    using System.Drawing;

    public abstract class FileIconBehaviorSourceForTextEditBase : IFileIconBehaviorSource {
        protected TextEdit source;
        protected FileIconBehaviorSourceForTextEditBase(TextEdit source) {
            this.source = source;
        }
        void IDisposable.Dispose() {
            // OnDisposing runs only while the editor is still attached, so a repeated Dispose
            // skips the hook.
            if(this.source != null) {
                OnDisposing();
            }
            this.source = null;
            GC.SuppressFinalize(this);
        }
        protected virtual void OnDisposing() { }
        Image IFileIconBehaviorSource.Image {
            set {
                if(source == null || source.Properties == null) return;
                source.Properties.ContextImage = value;
            }
        }
        string IFileIconBehaviorSource.Path { get { return source.Text; } }
        event EventHandler IFileIconBehaviorSource.PathChanged {
            add { source.EditValueChanged += value; }
            remove { source.EditValueChanged -= value; }
        }
    }
}
