/*
 * A remoting object that turns on skin hit testing in its own application domain, installs a
 * SkinHitTestMessageFilter and forwards that filter's events to its own subscribers.
 */
using System;
using System.Windows.Forms;

namespace CYMENEX.Skins {
    public class SkinProxy : MarshalByRefObject {
        public event SkinHitTestElementChangedEventHandler SkinHitTestElementChanged;
        /// <summary>
        /// Each call adds a separate filter to the application.
        /// </summary>
        public void EnableRemoteSkinHitTesting() {
            SkinManager.EnableSkinHitTesting();
            SkinHitTestMessageFilter filter = new SkinHitTestMessageFilter();
            filter.SkinHitTestElementChanged += OnSkinHitTestElementChanged;
            Application.AddMessageFilter(filter);
        }
        void OnSkinHitTestElementChanged(SkinHitTestEventArgs e) {
            if(SkinHitTestElementChanged != null)
                SkinHitTestElementChanged(e);
        }
        [System.Security.SecurityCritical]
        public override object InitializeLifetimeService() {
            return null;
        }
    }
}
