/*
 * Makes a ButtonEdit usable as an open-folder behavior source by reusing the file dialog adapter
 * from its base class. Register and Suppress hide the base versions with new, so calls through
 * this type register or suppress only this adapter type.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Behaviors {
    using System;
    using System.ComponentModel;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class OpenFolderBehaviorSourceForButtonEdit : FileDialogBehaviorSourceForButtonEdit, IOpenFolderBehaviorSource {
        public static new void Register() {
            BehaviorManager.Register<ButtonEdit, OpenFolderBehavior, OpenFolderBehaviorSourceForButtonEdit>(source => new OpenFolderBehaviorSourceForButtonEdit(source));
        }
        public static new void Suppress(Type componentType) {
            BehaviorManager.Suppress(componentType, typeof(OpenFolderBehaviorSourceForButtonEdit));
        }

        public OpenFolderBehaviorSourceForButtonEdit(ButtonEdit source)
            : base(source) {
        }
    }
}
