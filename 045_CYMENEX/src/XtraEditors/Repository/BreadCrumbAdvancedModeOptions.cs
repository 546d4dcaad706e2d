/*
 * Re-exposes the label members of the text-edit advanced-mode options for the bread crumb editor.
 * Each read or write is forwarded to the base class, and the attributes hide these members from
 * the property grid, IntelliSense and designer serialization.
 */
namespace CYMENEX.XtraEditors.Repository {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Localization;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Controls.Sync;
    using System.ComponentModel;
    
    public class BreadCrumbAdvancedModeOptions : TextEditAdvancedModeOptions {
        public BreadCrumbAdvancedModeOptions(RepositoryItemTextEdit owner) : base(owner) {
        }
        
        /// <summary>
        /// Get and set pass straight through to the base Label, so the value is stored only in the
        /// base options; Hidden serialization keeps designer code from writing it.
        /// </summary>
        [Description(""), DXCategory("Appearance"), DefaultValue(""), Localizable(true), DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Label {
            get { return base.Label; }
            set { 
                base.Label = value;
            }
        }
        
        /// <summary>
        /// Read-only forward of the base appearance object, so callers change the returned object
        /// in place.
        /// </summary>
        [Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public CYMENEX.Utils.AppearanceObject LabelAppearance {
            get { return base.LabelAppearance; }
        }
        
        [Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public CYMENEX.Utils.AppearanceObject ShiftedLabelAppearance {
            get { return base.ShiftedLabelAppearance; }
        }
    }
}
