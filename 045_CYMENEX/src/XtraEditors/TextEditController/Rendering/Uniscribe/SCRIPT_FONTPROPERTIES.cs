/*
 * Mirrors the Uniscribe font properties; set cBytes to the struct size before the call fills in
 * the other fields.
 */
using System.Security;
using System.Runtime.CompilerServices;
namespace CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe
{
    internal struct SCRIPT_FONTPROPERTIES
    {
        public int cBytes;
        public short wgBlank;
        public short wgDefault;
        public short wgInvalid;
        public short wgKashida;
        public int iKashidaWidth;
    }
}
