namespace CYMENEX.UIAutomation
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Identifies the type of change in the Microsoft UI Automation tree structure.
	/// </summary>
    [ComVisibleAttribute(true), GuidAttribute("e4cfef41-071d-472c-a65c-c14f59ea81eb")]
    public enum StructureChangeType
    {
        /// <summary>
        /// A child element was added.
        /// </summary>
        ChildAdded = 0,

        /// <summary>
        /// A child element was removed.
        /// </summary>
        ChildRemoved = 1,

        /// <summary>
        /// The child tree of the specified element is invalidated.
        /// </summary>
        ChildrenInvalidated = 2,

        /// <summary>
        /// The child tree of the specified element has significantly changed.
        /// </summary>
        /// <remarks>
        /// Client applications can check the run-time ID of the parent element to
        /// retrieve the children. Used when a significant number of elements are added.
        /// </remarks>
        ChildrenBulkAdded = 3,

        /// <summary>
        /// The tree of the specified element has removed multiple child elements.
        /// </summary>
        ChildrenBulkRemoved = 4,

        /// <summary>
        /// The order of child elements has changed.
        /// </summary>
        ChildrenReordered = 5
    }
}
