/*
 * Loads two embedded bitmaps from the executing assembly on first access and caches them in
 * thread-static fields, so each thread builds and holds its own Image instances.
 */
using System;
using System.Drawing;
using System.Reflection;
using CYMENEX.Utils;

namespace CYMENEX.XtraDataLayout {
    public class IconsHelper {
        [ThreadStaticAttribute]
        static Image bindingIcon;
        [ThreadStaticAttribute]
        static Image checkIcon;
        public static Image BindingIcon {
            get {
                // If loading yields null, the field stays null and the next access on this thread
                // tries the load again.
                if (bindingIcon == null) {
                    bindingIcon = ResourceImageHelperCore.CreateBitmapFromResources("CYMENEX.XtraLayout.Images.binding.png", Assembly.GetExecutingAssembly());
                }
                return bindingIcon;
            }
        }
        public static Image CheckIcon {
            get {
                if (checkIcon == null) {
                    checkIcon = ResourceImageHelperCore.CreateBitmapFromResources("CYMENEX.XtraLayout.Images.checked.png", Assembly.GetExecutingAssembly());
                }
                return checkIcon;
            }
        }
    }
}
