/*
 * Holds the lock-key behavior's settings: the key and the texts for its locked and unlocked
 * states. Each value is stored and read under a string name through GetValue and SetValueCore.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    public class KeyboardIndicatorBehaviorProperties : BehaviorProperties, IKeyboardIndicatorBehaviorProperties {
        public KeyboardIndicatorBehaviorProperties() {
        }
        [DXCategory("Behavior")]
        [Description("")]
        [DefaultValue(LockedKey.CapsLock)]
        public LockedKey Key {
            get { return GetValue<LockedKey>("Key"); }
            set { SetValueCore("Key", value); }
        }
        [DXCategory("Behavior")]
        [Description("")]
        [DefaultValue("")]
        public string LockedText {
            get { return GetValue<string>("LockedText"); }
            set { SetValueCore("LockedText", value); }
        }
        [DXCategory("Behavior")]
        [Description("")]
        [DefaultValue("")]
        public string UnlockedText {
            get { return GetValue<string>("UnlockedText"); }
            set { SetValueCore("UnlockedText", value); }
        }
        protected override IBaseProperties CloneCore() {
            // The clone is a new instance with default values; no current values are carried over.
            return new KeyboardIndicatorBehaviorProperties();
        }
        protected internal override object[] GetSerializerParameters() {
            // The order must match the constructor parameters after the source type: key, locked
            // text, unlocked text.
            return new object[] { Key, LockedText, UnlockedText };
        }
    }
}
