/*
 * Detects a large-page size from the filesystem named by HUGETLB_PATH and wraps unmanaged
 * allocation; g_LargePageSize stays zero until SetLargePageSize accepts a value.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp;

public static class Alloc
{
    public static long g_LargePageSize;
    public static string? g_HugetlbPath;

    public static void SetLargePageSize()
    {
        long size = largePageMinimum();
        if (size == 0)
            return;

        // Only powers of two are kept: 2097152 & 2097151 is 0, so that size is stored, but 3000 &
        // 2999 is not.
        if ((size & (size - 1)) != 0)
            return;

        g_LargePageSize = size;
    }

    private static long largePageMinimum()
    {
        g_HugetlbPath = Mono.Unix.Native.Stdlib.getenv("HUGETLB_PATH");

        var path = g_HugetlbPath;
        long val;
        // Yields 0 when the variable is unset or empty, or when the path's minimum transfer size
        // is not above the normal page size.
        if (string.IsNullOrEmpty(path) || (val = Mono.Unix.Native.Syscall.pathconf(path, Mono.Unix.Native.PathconfName._PC_REC_MIN_XFER_SIZE)) <= Mono.Unix.Native.Syscall.sysconf(Mono.Unix.Native.SysconfName._SC_PAGESIZE))
            return 0;

        return val;
    }

    // Allocates memory and returns pointer
    public static IntPtr MidAlloc(uint size)
    {
        if (size == 0)
            return IntPtr.Zero;

        return Marshal.AllocHGlobal((int)size);
    }

    // Frees memory at the given pointer
    public static void MidFree(IntPtr address)
    {
        if (address == IntPtr.Zero)
            return;

        Marshal.FreeHGlobal(address);
    }
}
