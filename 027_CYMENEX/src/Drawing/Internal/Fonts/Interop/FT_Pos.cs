/*
 * Wraps a pointer-sized signed integer, read back as a 64-bit long.
 */
using System;

namespace CYMENEX.Drawing.Internal.Fonts.Interop;

public struct FT_Pos
{
	private readonly IntPtr value;

	public long AsInt()
	{
		return value.ToInt64();
	}
}
