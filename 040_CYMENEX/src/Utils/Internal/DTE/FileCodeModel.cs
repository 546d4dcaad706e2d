using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CYMENEX.Utils.Internal.DTE
{
	/// <summary>
	/// Provides access to the underlying object model behind a source file.
	/// </summary>
	[TypeIdentifier, ComImport, CLSCompliant(false), Guid("ED1A3F99-4477-11D3-89BF-00C04F688DDE")]
	public interface FileCodeModel
	{
		/// <summary>
		/// Reserves the first three vtable slots so CodeElements binds to the right COM slot;
		/// removing or reordering members shifts every call.
		/// </summary>
		[SpecialName]
		void _VtblGap1_3();

		/// <summary>
		/// Gets a collection of all code elements.
		/// </summary>
		[DispId(4)]
		CodeElements CodeElements
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
