/*
 * Manages the application-wide default look-and-feel as a designer component. Constructing it
 * passes itself to UserLookAndFeel.DefaultInitialize, and disposing it calls
 * UserLookAndFeel.DefaultResetOwner. Its LookAndFeel property returns the shared
 * UserLookAndFeel.Default, so edits made through it change static state rather than anything
 * stored in the component. Turning EnableBonusSkins on at run time calls
 * DesignTimeTools.EnsureBonusSkins.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors;

namespace CYMENEX.LookAndFeel {
    [
    DesignerAttribute("CYMENEX.LookAndFeel.Design.DefaultLookAndFeelDesigner, CYMENEX.Design, Culture=neutral", typeof(IDesigner)),
    ToolboxTabName("CYLEREL.24.1: Components"),
    Description("Manipulates default look and feel settings used by all controls in an application."),
    ToolboxBitmap(typeof(ToolBoxIcons.ToolboxIconsRootNS), "DefaultLookAndFeel.bmp"),
    DXToolboxItem(DXToolboxItemKind.None)
    ]
    public class DefaultLookAndFeel : Component {
        /// <summary>
        /// Chains to the parameterless constructor first, so DefaultInitialize runs before the
        /// component joins the container. A null container is accepted and simply skips the Add.
        /// </summary>
        public DefaultLookAndFeel(IContainer container) : this() {
            enableBonusSkins = false;
            if(container != null)
                container.Add(this);
        }
        private bool enableBonusSkins;
        [DefaultValue(false), Browsable(false), Description("Registers the Bonus Skins for runtime use.")]
        public bool EnableBonusSkins {
            get { return enableBonusSkins; }
            set {
                // Because of this guard, OnEnableBonusSkinsChanged runs only on a real change.
                // Setting true twice calls EnsureBonusSkins once.
                if(EnableBonusSkins == value)
                    return;
                enableBonusSkins = value;
                OnEnableBonusSkinsChanged(EnableBonusSkins);
            }
        }
        protected virtual void OnEnableBonusSkinsChanged(bool enabled) {
            // Setting the value to false, or setting it in design mode, calls nothing here.
            if(enabled && !DesignMode) DesignTimeTools.EnsureBonusSkins();
        }
        public DefaultLookAndFeel() {
            UserLookAndFeel.DefaultInitialize(this);
        }
        protected override void Dispose(bool disposing) {
            // Releases the default's owner before base disposal, so UserLookAndFeel.Default stops
            // pointing at a disposed component.
            UserLookAndFeel.DefaultResetOwner();
            base.Dispose(disposing);
        }
        [DXCategory("Appearance"), Description("Gets the UserLookAndFeel object defining Default LookAndFeel settings."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}
