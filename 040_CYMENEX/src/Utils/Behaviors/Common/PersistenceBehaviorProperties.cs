/*
 * Stores the persistence behavior's settings: a path, a storage kind and a child-layout option.
 * Each is kept under a string name through GetValue and SetValueCore. It also lists the three
 * values in constructor order for serialization.
 */
using CYMENEX.XtraEditors;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    public class PersistenceBehaviorProperties : BehaviorProperties, IPersistenceBehaviorProperties {
        public PersistenceBehaviorProperties() {
            // Only StoreChildLayouts gets an explicit default here; Path and Storage rely on the
            // store and their DefaultValue attributes.
            SetDefaultValueCore("StoreChildLayouts", DefaultBoolean.Default);
        }
        /// <summary>
        /// The designer editor is named by an assembly-qualified string, so this code needs no
        /// compile-time reference to the design assembly.
        /// </summary>
        [DXCategory("Behavior")]
        [Description("")]
        [DefaultValue(null)]
        [Editor("CYMENEX.Utils.Behavior.Design.PersistencePathUITypeEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
        public string Path {
            get { return GetValue<string>("Path"); }
            set { SetValueCore("Path", value); }
        }
        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this value
        /// changes.
        /// </summary>
        [DXCategory("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("")]
        [DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean StoreChildLayouts {
            get { return GetValue<DefaultBoolean>("StoreChildLayouts"); }
            set { SetValueCore("StoreChildLayouts", value); }
        }
        [DXCategory("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("")]
        [DefaultValue(Storage.File)]
        public Storage Storage {
            get { return GetValue<Storage>("Storage"); }
            set { SetValueCore("Storage", value); }
        }
        protected override CYMENEX.Utils.Base.IBaseProperties CloneCore() {
            // Returns a new instance with defaults only.
            return new PersistenceBehaviorProperties();
        }
        protected internal override object[] GetSerializerParameters() {
            // The order must match the PersistenceBehavior constructor after the source type:
            // path, storage, child layouts.
            return new object[] { Path, Storage, StoreChildLayouts };
        }
    }
}
