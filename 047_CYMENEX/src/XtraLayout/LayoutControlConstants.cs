/*
 * Holds the designer type names for the layout controls as strings in "namespace.type, assembly"
 * form, not as type references, so each type is resolved by name when one is looked up.
 */
namespace CYMENEX.XtraLayout {
    /// <summary>
    /// Because these are public const fields, each value is copied into any assembly that uses it
    /// at compile time, so a changed name takes effect there only after that assembly is rebuilt.
    /// </summary>
    public class LayoutControlConstants {
        public const string LayoutControlDesignerName = "CYMENEX.XtraLayout.DesignTime.LayoutControlDesigner, CYMENEX.XtraLayout.Design";
        /// <summary>
        /// Only this name adds Culture=neutral; the others give just the type and assembly name.
        /// </summary>
        public const string LayoutConverterDesignerName = "CYMENEX.XtraLayout.DesignTime.LayoutConverterDesigner, CYMENEX.XtraLayout.Design, Culture=neutral";
        public const string LayoutControlItemDesignerName = "CYMENEX.XtraLayout.DesignTime.LayoutControlItemDesigner, CYMENEX.XtraLayout.Design";
        public const string LayoutEditItemDesignerName = "CYMENEX.XtraLayout.DesignTime.LayoutEditItemDesigner, CYMENEX.XtraLayout.Design";
        public const string LayoutControlGroupDesignerName = "CYMENEX.XtraLayout.DesignTime.LayoutControlGroupDesigner, CYMENEX.XtraLayout.Design";
        public const string TabbedGroupDesignerName = "CYMENEX.XtraLayout.DesignTime.TabbedGroupDesigner, CYMENEX.XtraLayout.Design";
        /// <summary>
        /// The namespace here is CYMENEX.XtraDataLayout, unlike the rest, though the assembly is
        /// still CYMENEX.XtraLayout.Design.
        /// </summary>
        public const string DataLayoutControlDesignerName = "CYMENEX.XtraDataLayout.DesignTime.DataLayoutDesigner, CYMENEX.XtraLayout.Design";
        /// <summary>
        /// From here on the namespace has no DesignTime segment, so these names resolve only if the
        /// types sit directly in CYMENEX.XtraLayout.
        /// </summary>
        public const string HiddenItemsListDesignerName = "CYMENEX.XtraLayout.HiddenItemsListDesigner, CYMENEX.XtraLayout.Design";
        public const string LayoutTreeViewDesignerName = "CYMENEX.XtraLayout.LayoutTreeViewDesigner, CYMENEX.XtraLayout.Design";
        public const string CustomizationPropertyGridDesignerName = "CYMENEX.XtraLayout.CustomizationPropertyGridDesigner, CYMENEX.XtraLayout.Design";
        public const string ButtonsPanelDesignerName = "CYMENEX.XtraLayout.ButtonsPanelDesigner, CYMENEX.XtraLayout.Design";
    }
}
