/*
 * Imports a COM automation interface for an embedded document viewer, so managed code can load a
 * file, move between pages and set the zoom, view and layout. It can also print and pass messages
 * to the viewer. No member has a managed body: each is marked as an internal call with a
 * runtime-supplied implementation, and COM interop routes the call to the object by its DispId. An
 * instance is obtained by casting a COM object that implements the interface with this Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.XtraEditors.Base.Controls.Preview
{
    /// <summary>
    /// ComImport with this Guid binds the interface to the existing COM interface of that identity;
    /// a different Guid makes the cast fail.
    /// </summary>
    [ComImport]
    [TypeLibType((short)4288)]
    [Guid("3B813CE7-7C10-4F84-AD06-9DF76D97A9AA")]
    internal interface IAcroAXDocShim
    {
        /// <summary>
        /// Both accessors share DispId 1; a dispatch call tells them apart by its get or put flag,
        /// not by a separate ID.
        /// </summary>
        [DispId(1)]
        string src
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// This object-typed property is readable and writable on DispId 30 and crosses the
        /// boundary as a COM VARIANT.
        /// </summary>
        [DispId(30)]
        object messageHandler
        {
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }


        /// <summary>
        /// A BStr string is sent as a COM BSTR; the bool result is the server's reply, marshaled by
        /// default as a VARIANT_BOOL.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool LoadFile([MarshalAs(UnmanagedType.BStr), In] string fileName);

        /// <summary>
        /// A bool parameter with no MarshalAs uses COM interop's default VARIANT_BOOL form.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setShowToolbar([In] bool on);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void gotoFirstPage();

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void gotoLastPage();

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void gotoNextPage();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void gotoPreviousPage();

        /// <summary>
        /// The page number is sent as a 32-bit integer (I4); the server, not this interface,
        /// decides which values it accepts.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setCurrentPage([MarshalAs(UnmanagedType.I4), In] int n);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void goForwardStack();

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void goBackwardStack();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setPageMode([MarshalAs(UnmanagedType.BStr), In] string pageMode);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setLayoutMode([MarshalAs(UnmanagedType.BStr), In] string layoutMode);

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setNamedDest([MarshalAs(UnmanagedType.BStr), In] string namedDest);

        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Print();

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void printWithDialog();

        /// <summary>
        /// Zoom and view values marshal as 32-bit floats (R4), so a C# double must be cast to float
        /// before the call.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setZoom([MarshalAs(UnmanagedType.R4), In] float percent);

        /// <summary>
        /// The arguments are a zoom percent followed by left and top, all R4, and must be passed in
        /// that order.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setZoomScroll([MarshalAs(UnmanagedType.R4), In] float percent, [MarshalAs(UnmanagedType.R4), In] float left, [MarshalAs(UnmanagedType.R4), In] float top);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setView([MarshalAs(UnmanagedType.BStr), In] string viewMode);

        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setViewScroll([MarshalAs(UnmanagedType.BStr), In] string viewMode, [MarshalAs(UnmanagedType.R4), In] float offset);

        /// <summary>
        /// Four R4 floats in the order left, top, width and height.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setViewRect([MarshalAs(UnmanagedType.R4), In] float left, [MarshalAs(UnmanagedType.R4), In] float top, [MarshalAs(UnmanagedType.R4), In] float width, [MarshalAs(UnmanagedType.R4), In] float height);

        /// <summary>
        /// The from and to pages are I4 integers passed in that order; printPagesFit adds a
        /// shrinkToFit flag as its third argument.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void printPages([MarshalAs(UnmanagedType.I4), In] int from, [MarshalAs(UnmanagedType.I4), In] int to);

        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void printPagesFit([MarshalAs(UnmanagedType.I4), In] int from, [MarshalAs(UnmanagedType.I4), In] int to, [In] bool shrinkToFit);

        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void printAll();

        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void printAllFit([In] bool shrinkToFit);

        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setShowScrollbars([In] bool on);

        /// <summary>
        /// The result comes back as a VARIANT (MarshalAs Struct), so callers get a plain object and
        /// must check its runtime type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        object GetVersions();

        /// <summary>
        /// DispIds 27 and 28 have identical four-integer signatures and differ only in name and
        /// dispatch ID; each call reaches the server member with its own ID.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setCurrentHightlight([MarshalAs(UnmanagedType.I4), In] int a, [MarshalAs(UnmanagedType.I4), In] int b, [MarshalAs(UnmanagedType.I4), In] int c, [MarshalAs(UnmanagedType.I4), In] int d);

        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void setCurrentHighlight([MarshalAs(UnmanagedType.I4), In] int a, [MarshalAs(UnmanagedType.I4), In] int b, [MarshalAs(UnmanagedType.I4), In] int c, [MarshalAs(UnmanagedType.I4), In] int d);

        /// <summary>
        /// postMessage and execCommand each take one object marshaled as a VARIANT; the runtime
        /// type of the caller's value decides the variant type sent.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void postMessage([MarshalAs(UnmanagedType.Struct), In] object strArray);

        /// <summary>
        /// DispId 31 follows 30, which messageHandler holds; every ID here must stay unique and
        /// match the COM server's IDs.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void execCommand([MarshalAs(UnmanagedType.Struct), In] object strArray);
    }
}
