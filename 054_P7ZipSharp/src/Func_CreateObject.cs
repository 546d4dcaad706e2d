/*
 * Signature taking two GUIDs by reference and returning an object pointer plus int result.
 */
using System;

namespace P7ZipSharp
{
    public delegate int Func_CreateObject(ref Guid clsID, ref Guid iid, out IntPtr outObject);

}
