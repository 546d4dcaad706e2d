namespace CYMENEX.UIAutomation
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    ///	Defines values that specify a method of navigating elements by
    /// using tree structure relationships.
    /// </summary>
    [ComVisible(true)]
	[Guid("670c3006-bf4c-428b-8534-e1848f645122")]
	public enum NavigateDirection
	{
        /// <summary>
        ///	Next level up.
        /// </summary>
        Parent,

        /// <summary>
        ///	Next node at the same relative level in the logical tree.
        /// </summary>
        /// <remarks>
        ///	If the next node is a peer, the provider should return that
        /// element directly. If the node is an embedded HWND, then the
        /// provider should return a fragment that references the provider
        /// that represents that fragment. The provider representing the
        /// embedded HWND should return <see langword="Null"/> to indicate that it does
        /// not implement the next sibling relationship. This will cause
        /// UI Automation to perform a normal walk of HWND objects to
        /// find the next peer.
        /// </remarks>
        NextSibling,

        /// <summary>
        ///	Previous node at the same relative level in the logical tree.
        /// </summary>
        /// <remarks>
        ///	If the previous node is a peer, the provider should return that
        /// element directly. If the node is an embedded HWND, then the
        /// provider should return a fragment that references the provider
        /// that represents that fragment. The provider representing the
        /// embedded HWND should return <see langword="Null"/> to indicate that it does not
        /// implement the previous sibling relationship. This will cause
        /// UI Automation to perform a normal walk of HWND objects to
        /// find the next peer.
        /// </remarks>
        PreviousSibling,

        /// <summary>
        ///	Next level down to the first node.
        /// </summary>
        FirstChild,

        /// <summary>
        ///	Next level down directly to the last node.
        /// </summary>
        /// <remarks>
        ///	Can be used by client code to avoid caching a large number
        /// of elements unnecessarily.
        /// </remarks>
        LastChild
    }
}
