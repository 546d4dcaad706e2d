using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CYMENEX.Utils.Internal.DTE
{
	/// <summary>
	/// Provides access to the elements of a project.
	/// </summary>
	[TypeIdentifier, ComImport, DefaultMember("Name"), CLSCompliant(false), Guid("0B48100A-473E-433C-AB8F-66B9739AB620")]
	public interface ProjectItem
	{
		/// <summary>
		/// Fills five vtable slots ahead of Name; the count must match the COM interface layout or
		/// calls land on the wrong method.
		/// </summary>
		[SpecialName]
		void _VtblGap1_5();

		/// <summary>
		/// Gets or sets the name of the project item.
		/// </summary>
		/// <exception cref="COMException">Unable to get the name of the project item.</exception>
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Skips sixteen slots between Name and FileCodeModel; changing this count misroutes the
		/// FileCodeModel getter.
		/// </summary>
		[SpecialName]
		void _VtblGap2_16();

		/// <summary>
		/// Gets the underlying code model object for the source file, if supported.
		/// </summary>
		[DispId(117)]
		FileCodeModel FileCodeModel
		{
			// May be null for items that have no code model, such as non-source files.
			[DispId(117)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
