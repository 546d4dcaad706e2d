/*
 * Reads a pointer-sized 16.16 fixed-point value as float; 98304 gives 1.5.
 */
using System;

namespace CYMENEX.Drawing.Internal.Fonts.Interop;

public struct FT_Fixed
{
	private readonly IntPtr value;

	public float GetValue()
	{
		float num = (float)value / 65536f;
		return num;
	}
}
