/*
 * Wraps a pointer-sized signed integer, read back as a 32-bit int.
 */
using System;

namespace CYMENEX.Drawing.Internal.Fonts.Interop;

public struct FT_Long
{
	private readonly IntPtr value;

	public int ToInt32()
	{
		return value.ToInt32();
	}
}
