/*
 * Unit tests for managed parts of the bindings that need no native archive library: the
 * multi-volume input stream, the last-error helpers, the update table builder and the output file
 * class. The file tests create their own temporary files and remove them.
 */
using System.Runtime.InteropServices;
using P7ZipSharp;
using P7ZipSharp.NWindows.NFile.NIO;
using SevenZip;
using Xunit;

namespace P7ZipSharp.Tests;

public class SevenZipManagedTests
{
    [Fact]
    public void MultiVolumeStreamReadsAcrossVolumesAndSeeks()
    {
        var dir = Directory.CreateTempSubdirectory("p7zip").FullName;
        File.WriteAllText(Path.Combine(dir, "v.7z.001"), "abc");
        File.WriteAllText(Path.Combine(dir, "v.7z.002"), "defg");
        // Only the first volume is named; the wrapper must find .002 beside it. The volumes hold 3
        // and 4 bytes.
        var stream = new InMultiStreamWrapper(Path.Combine(dir, "v.7z.001"), true);
        var buffer = Marshal.AllocHGlobal(16);
        try
        {
            // A 7-byte read spans both volumes: "abc" from .001, then "defg" from .002.
            Assert.Equal(HRESULT.S_OK, stream.Read(buffer, 7, out var read));
            Assert.Equal("abcdefg", Marshal.PtrToStringAnsi(buffer, (int)read));
            // Seeking to absolute offset 2 lands on 'c' in the first volume, so the 3-byte read
            // again crosses into .002 and yields "cde". The null pointer means the new position is
            // not returned.
            Assert.Equal(HRESULT.S_OK, stream.Seek(2, (uint)STREAM_SEEK.STREAM_SEEK_SET, IntPtr.Zero));
            Assert.Equal(HRESULT.S_OK, stream.Read(buffer, 3, out read));
            Assert.Equal("cde", Marshal.PtrToStringAnsi(buffer, (int)read));
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
            stream.Dispose();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void LastErrorSetThroughMonoPosixHelperReadsBack()
    {
        MyWindows.SetLastError(MyWindows.ERROR_DISK_FULL);
        Assert.Equal(MyWindows.ERROR_DISK_FULL, MyWindows.GetLastError());
    }

    [Fact]
    public void UpdateRewritesNewerEntriesCopiesTheRestAndAppendsNewPaths()
    {
        // Every time is relative to t, so only the comparisons between times matter.
        var t = new DateTime(2024, 1, 1, 10, 0, 0);
        var existing = new[]
        {
            new ArchiveFileInfo { Index = 0, FileName = "a.txt", LastWriteTime = t },
            new ArchiveFileInfo { Index = 1, FileName = "b.txt", LastWriteTime = t },
        };
        var incoming = new[]
        {
            new IncomingEntry { SourceIndex = 0, ArchivePath = "a.txt", LastWriteTime = t.AddMinutes(1) },
            new IncomingEntry { SourceIndex = 1, ArchivePath = "b.txt", LastWriteTime = t },
            new IncomingEntry { SourceIndex = 2, ArchivePath = "c.txt", LastWriteTime = t },
        };

        // Traced: incoming a.txt is one minute newer than the archived copy, so it gives Write 0.
        // b.txt has the same time, so it gives Copy 1. c.txt has no archived entry, so it is
        // appended as Write 2. Only the written items appear in writes.
        UpdateTableBuilder.Build(CompressionMode.Update, existing, incoming, out var table, out var writes);

        Assert.Equal(new[] { "Write 0", "Copy 1", "Write 2" }, table.Select(d => $"{d.Action} {d.SourceIndex}"));
        Assert.Equal(new Dictionary<int, int> { [0] = 0, [2] = 2 }, writes);
    }

    [Fact]
    public void CreateAlwaysReplacesTheWholeOldContent()
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "old contents");
        var file = new COutFile();
        var data = Marshal.StringToHGlobalAnsi("new");
        // The true argument asks for the file to be replaced. The 12-byte old text must not
        // survive past the 3 new bytes, so the file has to be truncated and not just overwritten
        // from the start.
        Assert.True(file.Create(path, true));
        Assert.True(file.Write(data, 3, out _));
        file.Close();
        Marshal.FreeHGlobal(data);
        Assert.Equal("new", File.ReadAllText(path));
        File.Delete(path);
    }
}
