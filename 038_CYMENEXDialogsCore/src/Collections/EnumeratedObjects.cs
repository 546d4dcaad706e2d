/*
 * Choose what to enumerate by combining bits: Folders | Items | Hidden = 7.
 */
using System;

namespace CYMENEX.Dialogs.Core.Collections
{
    [Flags]
	public enum EnumeratedObjects
	{
        Folders = 1,
        Items = 2,
        Hidden = 4,
    }
}
