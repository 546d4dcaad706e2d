/*
 * Tests the managed bindings against the native 7z.so library. The first test loads the library
 * and reads the name of each format handler it exports. The second test builds a .7z archive with
 * the 7z command, creates an archive object through CreateObject, and lists the archive's entries
 * through the IInArchive wrapper and the stream wrapper. Formats maps handler names to their
 * indexes. TakeString reads each string variant, frees it and clears it.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using P7ZipSharp;
using SevenZip;
using Xunit;

namespace P7ZipSharp.Tests;

// Needs Debian's p7zip-full (/usr/lib/p7zip/7z.so and the 7z command).
public class SevenZipLibraryTests
{
    private const string LibraryPath = "/usr/lib/p7zip/7z.so";
    /// <summary>
    /// Two handler property ids for GetHandlerProperty2 and one item property id for the archive's
    /// GetProperty.
    /// </summary>
    private const uint kHandlerName = 0, kHandlerClassID = 1, kpidPath = 3;

    private static CCodecLib Load()
    {
        // The message is the install hint shown when the library file is absent.
        Assert.True(File.Exists(LibraryPath), "apt-get install p7zip-full");
        var lib = new CCodecLib();
        Assert.True(lib.LoadLibrary(LibraryPath));
        return lib;
    }

    // The variant goes back empty: 7z.so clears what an out variant holds before it fills it.
    private static string TakeString(ref U2M_PROPVARIANT prop)
    {
        // Only BSTR variants are accepted; anything else fails before the pointer is read.
        Assert.Equal(VARTYPE.VT_BSTR, prop.vt);
        var s = MyWindows.GetUnicodeString(prop.bstrVal);
        // The caller owns the returned BSTR, so it is freed here. Clear then resets the variant so
        // the freed pointer does not stay in it.
        MyWindows.SysFreeBSTR(prop.bstrVal);
        prop.Clear();
        return s;
    }

    private static Dictionary<string, uint> Formats(CCodecLib lib)
    {
        var getNumberOfFormats = lib.GetDelegate<Func_GetNumberOfFormats>("GetNumberOfFormats");
        var getHandlerProperty2 = lib.GetDelegate<Func_GetHandlerProperty2>("GetHandlerProperty2");
        // 0 is S_OK; the count is read only after success.
        Assert.Equal(0, getNumberOfFormats(out var count));
        var formats = new Dictionary<string, uint>();
        for (uint i = 0; i < count; i++)
        {
            Assert.Equal(0, getHandlerProperty2(i, kHandlerName, out var prop));
            // Keyed by name so later lookups like ["7z"] return the handler index. A repeated name
            // keeps the last index.
            formats[TakeString(ref prop)] = i;
        }
        return formats;
    }

    [Fact]
    public void LoadsTheLibraryAndReportsItsFormats()
    {
        var formats = Formats(Load());
        Assert.Contains("7z", formats.Keys);
        Assert.Contains("zip", formats.Keys);
        Assert.Contains("tar", formats.Keys);
    }

    [Fact]
    public void OpensAnArchiveMadeBy7zThroughTheWrapperAndListsItsFiles()
    {
        var dir = Directory.CreateTempSubdirectory("p7zip").FullName;
        File.WriteAllText(Path.Combine(dir, "a.txt"), "hello");
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "world");
        var sevenZip = Process.Start(new ProcessStartInfo("7z", "a -bd test.7z a.txt sub") { WorkingDirectory = dir, RedirectStandardOutput = true })!;
        sevenZip.StandardOutput.ReadToEnd();
        sevenZip.WaitForExit();
        Assert.Equal(0, sevenZip.ExitCode);

        var lib = Load();
        var getHandlerProperty2 = lib.GetDelegate<Func_GetHandlerProperty2>("GetHandlerProperty2");
        // The class ID comes back in bstrVal as 16 raw GUID bytes rather than text, so it is
        // copied out as bytes and not passed to TakeString.
        getHandlerProperty2(Formats(lib)["7z"], kHandlerClassID, out var prop);
        var bytes = new byte[16];
        Marshal.Copy(prop.bstrVal, bytes, 0, 16);
        var clsid = new Guid(bytes);
        var iid = typeof(IInArchive).GUID;
        // Asks the handler with that class ID for an object implementing IInArchive; the returned
        // pointer is wrapped and released below.
        Assert.Equal(0, lib.GetDelegate<Func_CreateObject>("CreateObject")(ref clsid, ref iid, out var archivePtr));

        var archive = new IInArchive_Wrapper(archivePtr);
        var stream = new InMultiStreamWrapper(Path.Combine(dir, "test.7z"), true);
        // The managed stream is handed over as a native IInStream pointer; the other two arguments
        // are passed as null pointers.
        Assert.Equal(HRESULT.S_OK, archive.Open(stream.ToIntPtr<InMultiStreamWrapper, IInStream>(), IntPtr.Zero, IntPtr.Zero));
        archive.GetNumberOfItems(out var count);
        var paths = new List<string>();
        for (uint i = 0; i < count; i++)
        {
            Assert.Equal(HRESULT.S_OK, archive.GetProperty(i, kpidPath, out var item));
            paths.Add(TakeString(ref item));
        }
        // The archive is closed and released before the stream it reads from is disposed.
        archive.Close();
        archive.Release();
        stream.Dispose();
        Directory.Delete(dir, true);

        // Order() sorts the paths, so the check does not depend on the order of entries in the
        // archive. The directory "sub" is listed as an entry of its own.
        Assert.Equal(new[] { "a.txt", "sub", "sub/b.txt" }, paths.Order());
    }
}
