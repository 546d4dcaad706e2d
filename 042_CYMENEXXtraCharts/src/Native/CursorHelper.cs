/*
 * Loads eight custom mouse cursors from embedded .cur resources once, in the static constructor.
 * Each resource stream is copied to a temporary file named after the resource, loaded through the
 * Win32 LoadCursorFromFile call, and the file is deleted afterwards. The resulting Cursor is then
 * marked through reflection as owning its native handle. Any failure while loading a resource
 * leaves Cursors.Default in that field.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Helpers;
namespace CYMENEX.XtraCharts.Native
{
    public static class CursorHelper
    {
        /// <summary>
        /// Cached reflection handle to the private Cursor field set in LoadCustomCursor; looked up
        /// on first use and reused by the later cursor loads.
        /// </summary>
        private static FieldInfo fOwnHandle;

        public static readonly Cursor MoveCursor;

        public static readonly Cursor HandCursor;

        public static readonly Cursor HandDragCursor;

        public static readonly Cursor ZoomInCursor;

        public static readonly Cursor ZoomOutCursor;

        public static readonly Cursor ZoomLimitCursor;

        public static readonly Cursor RotateCursor;

        public static readonly Cursor RotateDragCursor;

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadCursorFromFile(string path);

        static CursorHelper()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            MoveCursor = LoadFromResource(assembly, "Move");
            HandCursor = LoadFromResource(assembly, "Hand");
            HandDragCursor = LoadFromResource(assembly, "HandDrag");
            ZoomInCursor = LoadFromResource(assembly, "ZoomIn");
            ZoomOutCursor = LoadFromResource(assembly, "ZoomOut");
            ZoomLimitCursor = LoadFromResource(assembly, "ZoomLimit");
            RotateCursor = LoadFromResource(assembly, "Rotate");
            RotateDragCursor = LoadFromResource(assembly, "RotateDrag");
        }

        private static string GetFullName(string shortName)
        {
            return "CYMENEX.XtraCharts.Wizard.Resources." + shortName + ".cur";
        }

        private static Cursor CreateCursorFromStreamByPtr(Stream cursorStream, string name)
        {
            // Stays Cursors.Default only if the copy or the load throws, and in that case the
            // exception still propagates to LoadFromResource.
            Cursor result = Cursors.Default;
            try
            {
                using (BinaryReader reader = new BinaryReader(cursorStream))
                {
                    using (FileStream file = new FileStream(name, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // Copies in 4096-byte blocks. A 5000-byte stream writes 4096, the next
                        // Read returns 904 and ends the loop, then 904 is written after it. An
                        // exactly 4096-byte stream ends with a final write of 0 bytes.
                        byte[] bytes = reader.ReadBytes(4096);
                        int num = bytes.Length;
                        while (num >= 4096)
                        {
                            file.Write(bytes, 0, 4096);
                            num = reader.Read(bytes, 0, 4096);
                        }
                        file.Write(bytes, 0, num);
                    }
                }
                result = LoadCustomCursor(name);
            }
            finally
            {
                // Runs even when writing or loading fails, so the temporary file is removed
                // whichever way the method exits.
                File.Delete(name);
            }
            return result;
        }

        [SecuritySafeCritical]
        private static Cursor LoadCustomCursor(string path)
        {
            IntPtr hCur = LoadCursorFromFile(path);
            // SetLastError = true on the import lets the parameterless Win32Exception pick up the
            // native error code from this failed call.
            if (hCur == IntPtr.Zero)
            {
                throw new Win32Exception();
            }
            Cursor customCursor = new Cursor(hCur);
            // The private field and its value type depend on the runtime. A bool field is used
            // before .NET 8 and from .NET 9 on, and an int flags field set to 1 is used on .NET 8.
            if (!PlatformHelpers.IsNet8OrGreater)
            {
                fOwnHandle = fOwnHandle ?? NativeField<Cursor>.Ensure("ownHandle");
                fOwnHandle.SetValue(customCursor, true);
            }
            else if (!PlatformHelpers.IsNet9OrGreater)
            {
                fOwnHandle = fOwnHandle ?? NativeField<Cursor>.Ensure("_flags");
                fOwnHandle.SetValue(customCursor, 1);
            }
            else
            {
                fOwnHandle = fOwnHandle ?? NativeField<Cursor>.Ensure("_freeHandle");
                fOwnHandle.SetValue(customCursor, true);
            }
            return customCursor;
        }

        private static Cursor LoadFromResource(Assembly assembly, string shortName)
        {
            string fullName = GetFullName(shortName);
            using (Stream stream = assembly.GetManifestResourceStream(fullName))
            {
                // A missing resource gives a null stream, and the BinaryReader constructor then
                // throws. The catch turns that, or any load error, into Cursors.Default, so the
                // static constructor never fails.
                try
                {
                    return CreateCursorFromStreamByPtr(stream, fullName);
                }
                catch
                {
                    return Cursors.Default;
                }
            }
        }
    }
}
