/*
 * Shows the on or off state of one lock key as text on a behavior source. The sealed class stores
 * the chosen key and the two optional texts in its properties. The generic base subscribes to the
 * WinForms Application.Idle event while a source is attached. On each idle pass it reads the key
 * state with Control.IsKeyLocked and writes the resulting text to the source's Text property.
 */
using System.ComponentModel;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    [DisplayName("Keyboard Indicator Behavior")]
    public sealed class KeyboardIndicatorBehavior : KeyboardIndicatorBehaviorBase<IKeyboardIndicatorBehaviorSource, KeyboardIndicatorBehaviorProperties> {
        public KeyboardIndicatorBehavior(System.Type keyboardIndicatorBehaviorSourceType, LockedKey key = LockedKey.CapsLock, string lockedText = "", string unlockedText = "")
            : base(keyboardIndicatorBehaviorSourceType) {
            // The constructor assigns the three values between BeginUpdate and CancelUpdate, the
            // same pattern every behavior constructor in these files uses.
            Properties.BeginUpdate();
            Properties.Key = key;
            Properties.LockedText = lockedText;
            Properties.UnlockedText = unlockedText;
            Properties.CancelUpdate();
        }
        protected sealed override Behavior Clone() {
            // The clone is built from the default arguments (CapsLock and two empty texts), not
            // from this instance's current property values.
            return new KeyboardIndicatorBehavior(BehaviorSourceType, LockedKey.CapsLock, "", "");
        }
        protected sealed override BehaviorProperties CreateProperties() {
            return new KeyboardIndicatorBehaviorProperties();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static KeyboardIndicatorBehavior Create(System.Type keyboardIndicatorBehaviorSourceType, LockedKey key = LockedKey.CapsLock, string lockedText = "", string unlockedText = "") {
            // The array holds the constructor arguments after the source type, in constructor
            // order: key, locked text, unlocked text.
            return (KeyboardIndicatorBehavior)Create(typeof(KeyboardIndicatorBehavior), keyboardIndicatorBehaviorSourceType, new object[] { key, lockedText, unlockedText });
        }
    }

    public abstract class KeyboardIndicatorBehaviorBase<TKeyboardIndicatorBehaviorSource, TKeyboardIndicatorBehaviorProperties> : Behavior<TKeyboardIndicatorBehaviorSource>
        where TKeyboardIndicatorBehaviorSource : class, IKeyboardIndicatorBehaviorSource
        where TKeyboardIndicatorBehaviorProperties : class, IKeyboardIndicatorBehaviorProperties {
        protected KeyboardIndicatorBehaviorBase(System.Type KeyboardIndicatorBehaviorSourceType)
            : base(KeyboardIndicatorBehaviorSourceType) {
        }
        private void Application_Idle(object sender, System.EventArgs e) {
            // Polling on every idle event keeps the text current without any key event from the
            // source.
            InvalidateLockedKeys(BehaviorSource);
        }
        protected override void AttachBehaviorSource(TKeyboardIndicatorBehaviorSource source) {
            // Application.Idle is a static event, so the subscription keeps this behavior
            // reachable until the matching removal on detach.
            System.Windows.Forms.Application.Idle += Application_Idle;
        }
        protected override void DetachBehaviorSource(TKeyboardIndicatorBehaviorSource source) {
            System.Windows.Forms.Application.Idle -= Application_Idle;
        }
        protected virtual void InvalidateLockedKeys(TKeyboardIndicatorBehaviorSource source) {
            // If Key is none of the three handled values, text stays empty and the source's text
            // is cleared.
            string text = string.Empty;
            switch(Properties.Key) {
                case LockedKey.NumLock:
                    // An empty or null custom text falls back to a built-in string; for example,
                    // NumLock on with LockedText "" yields "NumLock is on".
                    text = System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.NumLock) ? (string.IsNullOrEmpty(Properties.LockedText) ? "NumLock is on" : Properties.LockedText) : (string.IsNullOrEmpty(Properties.UnlockedText) ? "NumLock is off" : Properties.UnlockedText);
                    break;
                case LockedKey.CapsLock:
                    text = System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.CapsLock) ? (string.IsNullOrEmpty(Properties.LockedText) ? "CapsLock is on" : Properties.LockedText) : (string.IsNullOrEmpty(Properties.UnlockedText) ? "CapsLock is off" : Properties.UnlockedText);
                    break;
                case LockedKey.Scroll:
                    text = System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Scroll) ? (string.IsNullOrEmpty(Properties.LockedText) ? "Scroll is on" : Properties.LockedText) : (string.IsNullOrEmpty(Properties.UnlockedText) ? "Scroll is off" : Properties.UnlockedText);
                    break;
            }
            source.Text = text;
        }
        /// <summary>
        /// The as-cast returns null if the base properties object is not of
        /// TKeyboardIndicatorBehaviorProperties.
        /// </summary>
        public new TKeyboardIndicatorBehaviorProperties Properties { get { return base.Properties as TKeyboardIndicatorBehaviorProperties; } }
    }
}
