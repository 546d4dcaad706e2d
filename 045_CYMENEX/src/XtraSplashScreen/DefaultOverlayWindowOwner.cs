/*
 * Captures a snapshot of a control's overlay-related state and exposes it read-only through
 * IOverlayWindowOwner. The state covers screen bounds, skin and palette names, DPI, cursor, and
 * the window handles of the control, its owner form and the current top window. The constructor
 * only stores the control and options; nothing else is captured until Initialize runs, so before
 * that call every property except Owner and Options returns a default value. Bounds come from an
 * overlay container found through the control's parent, either directly or through the MDI
 * client's subclasser, and fall back to the control's window rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Skins.XtraForm;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils.Mdi;
using CYMENEX.Utils.UI;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Design.ThemeGallery;

namespace CYMENEX.XtraSplashScreen {
    [System.ComponentModel.Browsable(false), System.ComponentModel.DXHelpExclude(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DefaultOverlayWindowOwner : IOverlayWindowOwner {
        readonly Control owner;
        /// <summary>
        /// These fields from bounds through cursor are assigned only in Initialize, so they keep
        /// the values captured at that moment even if the control later moves, reskins or changes
        /// cursor.
        /// </summary>
        Rectangle bounds;
        string skinName;
        string paletteName;
        int dpi;
        IntPtr ownerHwnd;
        IntPtr controlHwnd;
        IntPtr topWindowHwnd;
        Cursor cursor;
        readonly OverlayWindowOptions options;

        public DefaultOverlayWindowOwner(Control owner, OverlayWindowOptions options) {
            Guard.ArgumentNotNull(owner, "owner");
            Guard.ArgumentNotNull(options, nameof(options));
            this.owner = owner;
            this.options = options;
        }

        void IOverlayWindowOwner.Initialize() {
            this.bounds = GetOverlayBounds(owner);
            UserLookAndFeel lookAndFeel = owner.GetLookAndFeel();
            // A null or empty skin name in the options falls back to the control's look-and-feel
            // skin, while the palette name always comes from the look and feel.
            this.skinName = !string.IsNullOrEmpty(options.SkinName) ? options.SkinName : lookAndFeel.SkinName;
            this.paletteName = lookAndFeel.ActiveSvgPaletteName;
            this.controlHwnd = owner.Handle;
            Form ownerForm = owner.GetOwnerForm();
            this.cursor = owner.Cursor;
            // ownerHwnd has to be assigned before GetTopWindowHwnd runs, because that method reads
            // it and returns zero when no owner form was found.
            this.ownerHwnd = ownerForm != null ? ownerForm.Handle : IntPtr.Zero;
            this.topWindowHwnd = GetTopWindowHwnd();
            this.dpi = DpiUtilities.Default.GetDpi(owner);
        }

        /// <summary>
        /// An empty container rectangle is treated as if no container existed. If the control's
        /// window rectangle is also unavailable (null), the method throws instead of returning an
        /// empty rectangle.
        /// </summary>
        internal static Rectangle GetOverlayBounds(Control owner) {
            IOverlayWindowContainer container = GetOverlayContainer(owner);
            if(container != null) {
                Rectangle bounds = container.Bounds;
                if(!bounds.IsEmpty)
                    return bounds;
            }
            Rectangle? rect = owner.GetWindowRect();
            if(rect == null)
                throw new InvalidOperationException("The Overlay Form cannot be shown if an object passed to the ShowOverlayForm method as a parameter is not yet visible.");
            return rect.Value;
        }
        /// <summary>
        /// Lookup order: the parent itself if it is a container; otherwise, for an MdiClient
        /// parent, the subclasser registered for that client if it is a container; failing that, a
        /// per-control container from the subclasser when it acts as a container manager. Returns
        /// null when none of these applies.
        /// </summary>
        static IOverlayWindowContainer GetOverlayContainer(Control owner) {
            var container = owner.Parent as IOverlayWindowContainer;
            if(container == null) {
                var mdiClient = owner.Parent as MdiClient;
                if(mdiClient != null) {
                    NativeWindow clientSubclasser = MdiClientSubclasserService.FromMdiClient(mdiClient);
                    container = clientSubclasser as IOverlayWindowContainer;
                    var containerManager = clientSubclasser as IOverlayWindowContainerManager;
                    if(containerManager != null && container == null) {
                        container = containerManager.GetOverlayWindowContainer(owner);
                    }
                }   
            }
            return container;
        }
        Control IOverlayWindowOwner.Owner { get { return owner; } }
        int IOverlayWindowOwner.DPI { get { return dpi; } }
        Rectangle IOverlayWindowOwner.Bounds { get { return bounds; } }
        string IOverlayWindowOwner.SkinName { get { return skinName; } }
        string IOverlayWindowOwner.PaletteName { get { return paletteName; } }
        IntPtr IOverlayWindowOwner.ControlHwnd { get { return controlHwnd; } }
        IntPtr IOverlayWindowOwner.OwnerHwnd { get { return ownerHwnd; } }
        IntPtr IOverlayWindowOwner.TopWindowHwnd { get { return topWindowHwnd; } }
        Cursor IOverlayWindowOwner.Cursor { get { return cursor; } }
        IOverlayWindowOptions IOverlayWindowOwner.Options { get { return options; } }

        /// <summary>
        /// Returns zero when there is no owner form, or when the top window is the owner form
        /// itself, so a non-zero result always means some other window is on top.
        /// </summary>
        IntPtr GetTopWindowHwnd() {
            if(ownerHwnd == IntPtr.Zero)
                return IntPtr.Zero;
            IntPtr topWindow = GetTopWindow();
            if (topWindow == ownerHwnd) return IntPtr.Zero;
            return topWindow;
        }

        /// <summary>
        /// Virtual so a subclass can supply the top window handle instead of OverlayHelper;
        /// GetTopWindowHwnd compares the result against the owner form handle.
        /// </summary>
        protected virtual IntPtr GetTopWindow() {
            return OverlayHelper.GetTopWindow();
        }
    }
}
