/*
 * Defines the contract for a container item: its shape, its header, its collapse state and button,
 * and a group of Items flags that all default to true. It combines IDiagramContainerBase,
 * IDiagramItem and IDiagramShapeBase, so an implementation must satisfy all three. Shape, Header,
 * ShowHeader and HeaderPadding share AffectsActualPaddingAction, and IsCollapsed carries its own
 * collapse action. The attributes only declare these links; acting on them is left to whatever
 * code reads them. UpdateContainerCollapseButtonBounds is the call for refreshing the collapse
 * button's bounds.
 */
namespace CYMENEX.Diagram.Core {
    using CYMENEX.Diagram.Core.Attributes;
    using CYMENEX.Diagram.Core.CustomActions;
    using CYMENEX.Diagram.Core.Localization;
    using CYMENEX.Diagram.Core.Native;
    using CYMENEX.Utils.Serializing;
    using System.ComponentModel;
    using System.Windows;
    public interface IDiagramContainer : IDiagramContainerBase, IDiagramItem, IDiagramShapeBase {
        /// <summary>
        /// Shape declares no DefaultValue, so there is no default for the panel or serializer to
        /// compare it against.
        /// </summary>
        [XtraSerializableProperty, DiagramCategory(DiagramCategory.Appearance), CustomAction(typeof(AffectsActualPaddingAction))]
        ContainerShapeDescription Shape { get; set; }
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common), CustomAction(typeof(AffectsActualPaddingAction)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_Header)]
        string Header { get; set; }
        [XtraSerializableProperty, DefaultValue(false), DiagramCategory(DiagramCategory.Common), CustomAction(typeof(AffectsActualPaddingAction)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_ShowHeader)]
        bool ShowHeader { get; set; }
        /// <summary>
        /// IsCollapsed and CanCollapse both default to false.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(false), DiagramCategory(DiagramCategory.Common), CustomAction(typeof(AffectsCollapseContainer))]
        bool IsCollapsed { get; set; }
        /// <summary>
        /// ActualIsContainerCollapseButtonVisible is not marked for serialization and has no
        /// category, so it holds runtime state that is not persisted.
        /// </summary>
        [DefaultValue(false)]
        bool ActualIsContainerCollapseButtonVisible { get; set; }
        /// <summary>
        /// The nullable type keeps "not set" apart from every real size, and null is the declared
        /// default. CollapseContainerButtonPadding follows the same pattern.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common)]
        Size? CollapseContainerButtonSize { get; set; }
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common)]
        ThicknessInfo? CollapseContainerButtonPadding { get; set; }
        /// <summary>
        /// Unlike the connector's ContentBackground, this one declares no DefaultValue and no
        /// category.
        /// </summary>
        [XtraSerializableProperty]
        BrushInfo ContentBackground { get; set; }
        /// <summary>
        /// "0" is converted by ThicknessInfo's converter when the attribute is built, giving a zero
        /// header padding by default.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(typeof(ThicknessInfo), "0"), DiagramCategory(DiagramCategory.Layout), CustomAction(typeof(AffectsActualPaddingAction)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_HeaderPadding)]
        ThicknessInfo HeaderPadding { get; set; }
        /// <summary>
        /// The default of ByHeaderAndBounds is a member of ContainerDragMode, and DragMode sits
        /// with the other behavior settings.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(ContainerDragMode.ByHeaderAndBounds), DiagramCategory(DiagramCategory.Behavior)]
        ContainerDragMode DragMode { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool CanAddItems { get; set; }
        [XtraSerializableProperty, DefaultValue(false), DiagramCategory(DiagramCategory.Behavior)]
        bool CanCollapse { get; set; }
        /// <summary>
        /// Every Items flag from here down defaults to true, so a restriction only takes effect
        /// when a flag is set to false.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanAttachConnectorBeginPoint { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanAttachConnectorEndPoint { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanSelect { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanEdit { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanMove { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanResize { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanRotate { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanSnapToOtherItems { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanSnapToThisItem { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanChangeParent { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanCopyWithoutParent { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool ItemsCanDeleteWithoutParent { get; set; }
        /// <summary>
        /// UpdateContainerCollapseButtonBounds takes no arguments and returns nothing, so an
        /// implementation must read whatever state it needs from the container itself.
        /// </summary>
        void UpdateContainerCollapseButtonBounds();
    }
}
