/*
 * Mirrors the Win32 ABC glyph widths; C# structs default to sequential layout, so keep the field
 * order.
 */
using System.Security;
using System.Runtime.CompilerServices;
namespace CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe
{
    internal struct ABC
    {
        public int abcA;
        public uint abcB;
        public int abcC;
    }
}
