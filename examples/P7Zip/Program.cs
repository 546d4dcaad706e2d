// Example of P7ZipSharp on Linux: loads 7-Zip's 7z.so (Debian: apt-get install p7zip-full),
// lists the formats and methods it offers, opens the archive given as argument and prints its items.
//   dotnet run --project examples/P7Zip -- ARCHIVE [PATH/TO/7z.so]
using System.Runtime.InteropServices;
using P7ZipSharp;
using SevenZip;

const uint kHandlerName = 0, kHandlerClassID = 1, kHandlerExtension = 2, kHandlerAddExtension = 3;
const uint kpidPath = 3, kpidIsDir = 6, kpidSize = 7;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: P7Zip ARCHIVE [PATH/TO/7z.so]");
    return 2;
}
var archivePath = Path.GetFullPath(args[0]);
var libraryPath = args.Length > 1 ? args[1] : "/usr/lib/p7zip/7z.so";

var lib = new CCodecLib { Path = libraryPath };
if (!lib.LoadLibrary(libraryPath))
{
    Console.Error.WriteLine($"cannot load {libraryPath}");
    return 1;
}
lib.CreateObject = lib.GetDelegate<Func_CreateObject>("CreateObject");
lib.GetMethodProperty = lib.GetDelegate<Func_GetMethodProperty>("GetMethodProperty");
var getNumberOfFormats = lib.GetDelegate<Func_GetNumberOfFormats>("GetNumberOfFormats");
var getHandlerProperty2 = lib.GetDelegate<Func_GetHandlerProperty2>("GetHandlerProperty2");
var getNumberOfMethods = lib.GetDelegate<Func_GetNumberOfMethods>("GetNumberOfMethods");

// Formats
var formats = new List<CArcInfoEx>();
getNumberOfFormats(out var numFormats);
for (uint i = 0; i < numFormats; i++)
{
    var info = new CArcInfoEx { FormatIndex = i, LibIndex = 0 };
    getHandlerProperty2(i, kHandlerName, out var prop);
    info.Name = TakeString(ref prop);
    getHandlerProperty2(i, kHandlerClassID, out prop);
    info.ClassID = TakeGuid(ref prop);
    getHandlerProperty2(i, kHandlerExtension, out prop);
    var ext = TakeString(ref prop);
    getHandlerProperty2(i, kHandlerAddExtension, out prop);
    info.AddExts(ext, TakeString(ref prop));
    formats.Add(info);
}
Console.WriteLine($"{formats.Count} formats: {string.Join(", ", formats.Select(f => f.Name))}");

// Methods
var methods = new List<string>();
getNumberOfMethods(out var numMethods);
for (uint i = 0; i < numMethods; i++)
{
    lib.GetMethodProperty(i, NMethodPropID.kName, out var prop);
    methods.Add(TakeString(ref prop));
}
Console.WriteLine($"{methods.Count} methods: {string.Join(", ", methods)}");

// The archive: formats that claim its extension first, then all the others. A missing file leaves
// InMultiStreamWrapper without a stream to read, so it is reported before any handler opens it.
if (!File.Exists(archivePath))
{
    Console.Error.WriteLine($"{archivePath}: no such file");
    return 1;
}
var extension = Path.GetExtension(archivePath).TrimStart('.');
foreach (var format in formats.OrderBy(f => f.FindExtension(extension) >= 0 ? 0 : 1))
{
    var clsid = format.ClassID;
    var iid = typeof(IInArchive).GUID;
    if (lib.CreateObject(ref clsid, ref iid, out var archivePtr) != 0 || archivePtr == IntPtr.Zero)
        continue;
    var archive = new IInArchive_Wrapper(archivePtr);
    var stream = new InMultiStreamWrapper(archivePath, true);
    var streamPtr = stream.ToIntPtr<InMultiStreamWrapper, IInStream>();
    // Some handlers call the open callback without checking it for null.
    var openCallback = new OpenCallback();
    var openCallbackPtr = openCallback.ToIntPtr<OpenCallback, IArchiveOpenCallback>();
    var opened = archive.Open(streamPtr, IntPtr.Zero, openCallbackPtr) == HRESULT.S_OK;
    GC.KeepAlive(openCallback);
    if (!opened)
    {
        archive.Release();
        stream.Dispose();
        continue;
    }
    archive.GetNumberOfItems(out var numItems);
    Console.WriteLine($"{archivePath}: {format.Name}, {numItems} items");
    for (uint i = 0; i < numItems; i++)
    {
        archive.GetProperty(i, kpidPath, out var prop);
        var path = TakeString(ref prop);
        archive.GetProperty(i, kpidIsDir, out prop);
        var isDir = prop.vt == VARTYPE.VT_BOOL && prop.boolVal != 0;
        archive.GetProperty(i, kpidSize, out prop);
        var size = prop.vt == VARTYPE.VT_UI8 ? prop.uhVal.QuadPart : 0;
        Console.WriteLine(isDir ? $"{"<DIR>",12}  {path}" : $"{size,12}  {path}");
    }
    archive.Close();
    archive.Release();
    stream.Dispose();
    return 0;
}
Console.Error.WriteLine($"{archivePath}: no format of {libraryPath} opens it");
return 1;

// Reads a VT_BSTR variant filled by 7z.so and frees its string. The variant goes back empty:
// 7z.so clears what an out variant holds before it fills it.
static string TakeString(ref U2M_PROPVARIANT prop)
{
    if (prop.vt != VARTYPE.VT_BSTR)
        return string.Empty;
    var s = MyWindows.GetUnicodeString(prop.bstrVal);
    MyWindows.SysFreeBSTR(prop.bstrVal);
    prop.Clear();
    return s;
}

// A class id comes as a BSTR holding the 16 bytes of the GUID.
static Guid TakeGuid(ref U2M_PROPVARIANT prop)
{
    if (prop.vt != VARTYPE.VT_BSTR)
        return Guid.Empty;
    var bytes = new byte[16];
    Marshal.Copy(prop.bstrVal, bytes, 0, 16);
    MyWindows.SysFreeBSTR(prop.bstrVal);
    prop.Clear();
    return new Guid(bytes);
}

// Takes the progress reports of Open; the part's IArchiveOpenCallback_Callback hands it to 7z.so.
sealed class OpenCallback : CUnknown<IArchiveOpenCallback>, IArchiveOpenCallback, IInterfaceCallbackOwner
{
    private readonly InterfaceCallbackOwner _callbacks = new();

    public void AddInterfaceCallback(IUnknown_Callback unknownCallback) => _callbacks.AddInterfaceCallback(unknownCallback);

    public HRESULT SetTotal(IntPtr files, IntPtr bytes) => HRESULT.S_OK;

    public HRESULT SetCompleted(IntPtr files, IntPtr bytes) => HRESULT.S_OK;
}
