/*
 * Converts a float to a pointer-sized 26.6 fixed-point value, truncating; 1.5 becomes 96.
 */
using System;

namespace CYMENEX.Drawing.Internal.Fonts.Interop;

public struct FT_F26Dot6
{
	private IntPtr value;

	public static implicit operator FT_F26Dot6(float v)
	{
		FT_F26Dot6 result;
		result.value = new IntPtr((int)(v * 64f));
		return result;
	}
}
