/*
 * Provides design-time access to a root look-and-feel. LookAndFeelService keeps a private
 * UserLookAndFeel whose ParentLookAndFeel is the root, set by InitializeRootLookAndFeel. The
 * extension methods read that parent: a non-null parent counts as initialized, and a look-and-feel
 * equal to it counts as the root. LookAndFeelProviderHelper assigns a control's ParentLookAndFeel
 * either from an explicit parent or from a service provider, and a null provider falls back to
 * UserLookAndFeel.Default.
 */
using System;
using System.ComponentModel.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;

namespace CYMENEX.LookAndFeel.DesignService {
    public static class LookAndFeelServiceExtensions {
        public static bool IsInitialized(this ILookAndFeelService serv) {
            // Stays false until InitializeRootLookAndFeel has been called with a non-null value.
            return serv.LookAndFeel.ParentLookAndFeel != null; 
        }
        public static bool IsRootLookAndFeel(this ILookAndFeelService serv, UserLookAndFeel lookAndFeel) {
            // While the service is uninitialized, a null argument also returns true, because null
            // equals the unset parent.
            return lookAndFeel == serv.LookAndFeel.ParentLookAndFeel;
        }
    }

    public class LookAndFeelService : ILookAndFeelService {
        UserLookAndFeel userLookAndFeel;
        public LookAndFeelService() {
            // The owner is a fresh plain object, so this look-and-feel is tied to no control.
            userLookAndFeel = new UserLookAndFeel(new object());
        }
        public UserLookAndFeel LookAndFeel {
            get { return userLookAndFeel; }
        }
        /// <summary>
        /// Does nothing here; the hook exists for subclasses to override.
        /// </summary>
        public virtual void UpdateRootLookAndFeel() {
        }
        public virtual void InitializeRootLookAndFeel(UserLookAndFeel lookAndFeel) {
            userLookAndFeel.ParentLookAndFeel = lookAndFeel;
        }
    }
}

namespace CYMENEX.LookAndFeel.DesignService {
    public static class LookAndFeelProviderHelper {
        public static void SetParentLookAndFeel(ISupportLookAndFeel control, IServiceProvider provider) {
            if(control == null)
                return;
            UserLookAndFeel lookAndFeel = GetLookAndFeel(provider);
            // When the lookup yields null, the control keeps whatever parent it already had.
            if(lookAndFeel != null)
                control.LookAndFeel.ParentLookAndFeel = lookAndFeel;
        }

        public static void SetParentLookAndFeel(ISupportLookAndFeel control, UserLookAndFeel parentLookAndFeel) {
            if(control == null || parentLookAndFeel == null) return;
            control.LookAndFeel.ParentLookAndFeel = parentLookAndFeel;
        }

        public static UserLookAndFeel GetLookAndFeel(IServiceProvider provider) {
            // Only a null provider falls back to the global default; otherwise the result comes
            // from the provider's GetLookAndFeel extension and may itself be null.
            if(provider == null) return UserLookAndFeel.Default;
            return provider.GetLookAndFeel();
        }
    }
}
