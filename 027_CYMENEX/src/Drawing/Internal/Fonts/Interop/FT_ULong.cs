/*
 * Wraps a pointer-sized unsigned integer, read internally as a 32-bit uint.
 */
using System;

namespace CYMENEX.Drawing.Internal.Fonts.Interop;

public struct FT_ULong
{
	private readonly UIntPtr value;

	internal uint GetValue()
	{
		return value.ToUInt32();
	}
}
