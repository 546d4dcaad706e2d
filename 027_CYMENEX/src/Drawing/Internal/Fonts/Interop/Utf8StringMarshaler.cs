/*
 * Encodes a string as zero-terminated UTF-8 in a pinned array and gives its address to the base
 * marshaler; FreePointer releases the pin.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using CYMENEX.DirectX.Common;

namespace CYMENEX.Drawing.Internal.Fonts.Interop;

public class Utf8StringMarshaler : Marshaler
{
	private readonly GCHandle handle;

	[SecuritySafeCritical]
	public Utf8StringMarshaler(string value)
	{
		int byteCount = Encoding.UTF8.GetByteCount(value);
		// The extra byte stays zero after GetBytes and terminates the string.
		byte[] array = new byte[byteCount + 1];
		Encoding.UTF8.GetBytes(value, 0, value.Length, array, 0);
		handle = GCHandle.Alloc(array, GCHandleType.Pinned);
		base.Pointer = handle.AddrOfPinnedObject();
	}

	[SecuritySafeCritical]
	protected override void FreePointer()
	{
		handle.Free();
	}
}
