/*
 * Implements a .NET Stream over a POSIX file descriptor held by CFileBase, using Mono.Posix calls
 * to read, write, flush and truncate. The constructor opens the file for reading only or writing
 * only, and CanRead and CanWrite follow that choice. Read and Write pass data through buffers from
 * malloc and retry calls interrupted by a signal. Failures show up as return values or the
 * last-error code rather than exceptions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Mono.Unix.Native;
using P7ZipSharp;
using P7ZipSharp.NWindows.NFile.NIO;

namespace SevenZip
{
    /// <summary>
    /// FileStream implementation using Mono.Posix.NETStandard to provide a Stream interface to NFile.NIO.CFileBase.
    /// This is expected to work on all supported POSIX platforms.
    /// </summary>
    public class PosixFileStream : Stream
    {
        private const uint GenericRead = 0x80000000;
        private const uint GenericWrite = 0x40000000;
        private const uint FileShareRead = 1;
        private const uint CreateNew = 1;
        private const uint OpenExisting = 3;
        private const uint FileAttributeNormal = 128;

        private readonly CFileBase _file;
        private readonly FileAccess _access;

        public PosixFileStream(
            string path,
            FileMode mode,
            FileAccess access,
            FileShare share,
            int bufferSize = 4096)
        {
            _access = access;
            _file = new CFileBase();

            // Only Read and Write open a file; mode, share and bufferSize go unused, and ReadWrite
            // opens nothing.
            if (access == FileAccess.Read)
            {
                _file.Create(path, GenericRead, FileShareRead, OpenExisting, FileAttributeNormal, false);
            }
            else if (access == FileAccess.Write)
            {
                _file.Create(path, GenericWrite, FileShareRead, CreateNew, FileAttributeNormal, false);
            }
        }

        ~PosixFileStream() => Dispose(false);

        /// <summary>
        /// The base Dispose sits in finally so it still runs if releasing the file throws; the
        /// finalizer takes this same path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                _file.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        public override bool CanRead => _access == FileAccess.Read;

        public override bool CanSeek => true;

        public override bool CanWrite => _access == FileAccess.Write;

        public override long Length
        {
            get
            {
                _file.GetLength(out var result);
                return (long)result;
            }
        }

        public override long Position
        {
            get
            {
                // Seeking by 0 from the current point reads the position without moving it; a
                // failed seek reports 0 instead of throwing.
                if (!_file.Seek(0, SeekFlags.SEEK_CUR, out var result))
                {
                    return 0;
                }

                return (long)result;
            }
            set
            {
                _file.Seek(value, out _);
            }
        }

        public override void Flush()
        {
            // Flush, Read, SetLength and Write treat descriptor -1 as closed, setting EBADF as the
            // last error and returning without an exception.
            if (_file._fd == -1)
            {
                MyWindows.SetLastError((uint)Errno.EBADF);
                return;
            }

            Syscall.fsync(_file._fd);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (_file._fd == -1)
            {
                MyWindows.SetLastError((uint)Errno.EBADF);
                return 0;
            }

            if (count == 0)
            {
                return 0;
            }

            long result = 0;
            // Bytes are copied into buffer at offset only when some arrived, and the native block
            // is freed in every case.
            var nativeBuffer = Stdlib.malloc((ulong)count);

            try
            {
                do
                {
                    // A read interrupted by EINTR is retried; one successful call per Read can
                    // return fewer than count bytes.
                    result = Syscall.read(_file._fd, nativeBuffer, (ulong)count);
                }
                while (result < 0 && Stdlib.GetLastError() == Errno.EINTR);
            }
            finally
            {
                if (result > 0)
                {
                    Marshal.Copy(nativeBuffer, buffer, offset, (int)result);
                }

                Stdlib.free(nativeBuffer);
            }

            // An error returns 0, the same value as end of file.
            if (result == -1)
            {
                return 0;
            }

            return (int)result;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            // The cast depends on Begin, Current and End being numbered 0, 1, 2 in both enums.
            _file.Seek(offset, (SeekFlags)origin, out var result);
            return (long)result;
        }

        public override void SetLength(long value)
        {
            if (_file._fd == -1)
            {
                MyWindows.SetLastError((uint)Errno.EBADF);
                return;
            }

            if (_access == FileAccess.Write)
            {
                Syscall.ftruncate(_file._fd, value);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (_file._fd == -1)
            {
                MyWindows.SetLastError((uint)Errno.EBADF);
                return;
            }

            // The whole range is copied to native memory once, and each write resumes from the
            // offset already written.
            var nativeBuffer = Stdlib.malloc((ulong)count);
            Marshal.Copy(buffer, offset, nativeBuffer, count);

            try
            {
                long result;
                long written = 0;
                // Writes repeat until count bytes are written; a call interrupted by a signal is retried,
                // any other error ends the loop.
                while (written < count)
                {
                    do
                    {
                        result = Syscall.write(_file._fd, IntPtr.Add(nativeBuffer, (int)written), (ulong)(count - written));
                    }
                    while (result < 0 && Stdlib.GetLastError() == Errno.EINTR);

                    // A zero result also ends the loop, and no exception reports bytes that were
                    // left unwritten.
                    if (result <= 0)
                    {
                        break;
                    }

                    // Example: with count 10 and a first write of 6, the next call starts at
                    // nativeBuffer + 6 with 4 left.
                    written += result;
                }
            }
            finally
            {
                Stdlib.free(nativeBuffer);
            }
        }
    }
}
