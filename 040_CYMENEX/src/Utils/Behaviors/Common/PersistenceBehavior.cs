/*
 * Ties a source's layout persistence to three settings: a path, a storage kind and whether child
 * layouts are stored. The constructor writes them into PersistenceBehaviorProperties. A static
 * helper switches serialization on or off for a component through WorkspaceManager.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraEditors;
using System.ComponentModel.Design;
using System;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    [DisplayName("Persistence Behavior")]
    public sealed class PersistenceBehavior : PersistenceBehaviorBase<IPersistenceBehaviorSource, PersistenceBehaviorProperties> {
        public PersistenceBehavior(System.Type PersistenceBehaviorSourceType, string path = null, Storage storage = Storage.File, DefaultBoolean storeChildLayouts = DefaultBoolean.Default)
            : base(PersistenceBehaviorSourceType) {
            // Storage is set after StoreChildLayouts; the three values are still assigned between
            // BeginUpdate and CancelUpdate like the other behaviors.
            Properties.BeginUpdate();
            Properties.Path = path;
            Properties.StoreChildLayouts = storeChildLayouts;
            Properties.Storage = storage;
            Properties.CancelUpdate();
        }
        protected sealed override Behavior Clone() {
            // The clone uses default arguments rather than this instance's current path and
            // options.
            return new PersistenceBehavior(BehaviorSourceType, null, Storage.File, DefaultBoolean.Default);
        }
        protected sealed override BehaviorProperties CreateProperties() {
            return new PersistenceBehaviorProperties();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static PersistenceBehavior Create(System.Type PersistenceBehaviorSourceType, string path = null, Storage storage = Storage.File, DefaultBoolean storeChildLayouts = DefaultBoolean.Default) {
            // The array order (path, storage, child layouts) matches the constructor and
            // GetSerializerParameters.
            return (PersistenceBehavior)Create(typeof(PersistenceBehavior), PersistenceBehaviorSourceType, new object[] { path, storage, storeChildLayouts });
        }
        public static void SetSerializationEnabled(System.ComponentModel.Component component, bool enabled) {
            // Forwards to WorkspaceManager and always passes false as its third argument.
            WorkspaceManager.SetSerializationEnabled(component, enabled, false);
        }
    }
}
