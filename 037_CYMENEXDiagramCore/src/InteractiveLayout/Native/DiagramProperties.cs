/*
 * Holds shared PropertyDescriptors for page and line-jump settings, each looked up by name on
 * IDiagramControl once, at class initialization.
 */
using System.ComponentModel;
using CYMENEX.Diagram.Core.Native;



namespace CYMENEX.Diagram.Core.InteractiveLayout.Native
{
    public static class DiagramProperties
    {
        /// <summary>
        /// Only PageSize goes through ProxyPropertyDescriptor.Create, with a selector from an
        /// IDiagramRoot to its Diagram.
        /// </summary>
        public static readonly PropertyDescriptor PageSizeProperty = ProxyPropertyDescriptor.Create(TypeDescriptor.GetProperties(typeof(IDiagramControl))["PageSize"], (IDiagramRoot x) => x.Diagram);
        /// <summary>
        /// A name missing from the collection gives null, so renaming an interface property leaves
        /// a null field.
        /// </summary>
        public static readonly PropertyDescriptor LineJumpProperty = TypeDescriptor.GetProperties(typeof(IDiagramControl))["LineJumpStyle"];
        public static readonly PropertyDescriptor LineJumpPlacementProperty = TypeDescriptor.GetProperties(typeof(IDiagramControl))["LineJumpPlacement"];
        public static readonly PropertyDescriptor LineJumpSizeProperty = TypeDescriptor.GetProperties(typeof(IDiagramControl))["LineJumpSize"];
        public static readonly PropertyDescriptor PageMarginProperty = TypeDescriptor.GetProperties(typeof(IDiagramControl))["PageMargin"];

    }


}
