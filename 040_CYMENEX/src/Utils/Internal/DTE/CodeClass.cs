/*
 * Declares managed views of three COM automation interfaces, so the program can read the names,
 * kinds and children of code elements from COM objects it is handed. A CodeElements collection
 * yields CodeElement objects by enumeration or by index. Each CodeElement exposes its Children as
 * another CodeElements, which allows a recursive walk down the element tree. CodeClass exposes
 * only the short and full names of a class. Nothing here has a managed body: every call goes to
 * the underlying COM object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace CYMENEX.Utils.Internal.DTE
{
	/// <summary>
	/// ComImport with TypeIdentifier lets the runtime treat this interface as the same type as any
	/// other definition carrying this GUID, so the GUID must stay exact.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("B1F42514-91CD-4D3A-8B25-A317D8032B24")]
	[System.Reflection.DefaultMember("Name")]
	[System.Runtime.InteropServices.TypeIdentifier]
	[System.CLSCompliant(false)]
	public interface CodeClass
	{
        /// <summary>
        /// DispId 0 is the COM default value member, which matches DefaultMember("Name").
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        string Name
        {
            // InternalCall means there is no managed body: the runtime forwards the call to the
            // COM object and marshals the string as a BSTR.
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(0)]
            [param: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [System.Runtime.InteropServices.DispId(3)]
        string FullName
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
	/// <summary>
	/// The member order and DispIds decide which COM slot each call reaches, so reordering or
	/// renumbering members changes what is called.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("0CFBC2B6-0D4E-11D3-8997-00C04F688DDE")]
	[System.Reflection.DefaultMember("Name")]
	[System.Runtime.InteropServices.TypeIdentifier]
	[System.CLSCompliant(false)]
    public interface CodeElement
    {
        [System.Runtime.InteropServices.DispId(0)]
        string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(0)]
            [param: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Returned as vsCMElement, so callers can branch on the kind of element.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        vsCMElement Kind
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(5)]
            get;
        }
        /// <summary>
        /// Returned as an interface pointer, so each child collection can be walked the same way as
        /// its parent.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        CodeElements Children
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(8)]
            [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
	}
	/// <summary>
	/// Item takes its index as a VARIANT, so the COM side decides what kinds of key it accepts.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("0CFBC2B5-0D4E-11D3-8997-00C04F688DDE")]
	[System.Reflection.DefaultMember("Item")]
	[System.Runtime.InteropServices.TypeIdentifier]
	[System.CLSCompliant(false)]
    public interface CodeElements : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM enumerator id, which lets foreach iterate the collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-4)]
        IEnumerator GetEnumerator();

        //Methods
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CodeElement Item([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)] object index);
    }
}
