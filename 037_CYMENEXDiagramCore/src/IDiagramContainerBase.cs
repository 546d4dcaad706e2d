/*
 * Declares the persisted behavior settings shared by containers: IsSnapScope, AdjustBoundsBehavior
 * and Layout, which default to false, AutoAdjust and Container.
 */
namespace CYMENEX.Diagram.Core {
    using CYMENEX.Diagram.Core.Native;
    using CYMENEX.Utils.Serializing;
    using System.ComponentModel;
    public interface IDiagramContainerBase : IDiagramItem {
        [XtraSerializableProperty, DefaultValue(false), DiagramCategory(DiagramCategory.Behavior)]
        bool IsSnapScope { get; set; }
        [XtraSerializableProperty, DefaultValue(AdjustBoundaryBehavior.AutoAdjust), DiagramCategory(DiagramCategory.Behavior)]
        AdjustBoundaryBehavior AdjustBoundsBehavior { get; set; }
        [XtraSerializableProperty, DefaultValue(ContainerLayout.Container), DiagramCategory(DiagramCategory.Behavior)]
        ContainerLayout Layout { get; set; }

    }
}
