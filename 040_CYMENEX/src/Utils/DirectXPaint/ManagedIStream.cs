/*
 * Exposes a .NET Stream as a COM IStream, passing reads, writes, seeks, resizing and status
 * queries through to it. Cloning, copying, commit, revert and region locking throw
 * NotSupportedException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	internal class ManagedIStream : IStream
	{
		private readonly Stream coreStream;

		internal ManagedIStream(Stream stream)
		{
			Guard.ArgumentNotNull(stream, "stream");
			coreStream = stream;
		}

		[SecuritySafeCritical]
		void IStream.Read(byte[] buffer, int bufferSize, IntPtr bytesReadPtr)
		{
			int bytesRead = coreStream.Read(buffer, 0, bufferSize);
			if (bytesReadPtr != IntPtr.Zero)
			{
				Marshal.WriteInt32(bytesReadPtr, bytesRead);
			}
		}

		void IStream.Write(byte[] buffer, int bufferSize, IntPtr bytesWrittenPtr)
		{
			coreStream.Write(buffer, 0, bufferSize);
			if (bytesWrittenPtr != IntPtr.Zero)
			{
				Marshal.WriteInt32(bytesWrittenPtr, bufferSize);
			}
		}

		[SecuritySafeCritical]
		void IStream.Seek(long offset, int origin, IntPtr newPositionPtr)
		{
			SeekOrigin seekOrigin;
			switch (origin)
			{
			case 0:
				seekOrigin = SeekOrigin.Begin;
				break;
			case 1:
				seekOrigin = SeekOrigin.Current;
				break;
			case 2:
				seekOrigin = SeekOrigin.End;
				break;
			default:
				throw new ArgumentOutOfRangeException("origin");
			}
			long newPosition = coreStream.Seek(offset, seekOrigin);
			if (newPositionPtr != IntPtr.Zero)
			{
				Marshal.WriteInt64(newPositionPtr, newPosition);
			}
		}

		void IStream.SetSize(long libNewSize)
		{
			coreStream.SetLength(libNewSize);
		}

		[SecuritySafeCritical]
		void IStream.Stat(out System.Runtime.InteropServices.ComTypes.STATSTG streamStats, int grfStatFlag)
		{
			streamStats = default(System.Runtime.InteropServices.ComTypes.STATSTG);
			streamStats.type = 2;
			streamStats.cbSize = coreStream.Length;
			streamStats.grfMode = 0;
			if (coreStream.CanRead && coreStream.CanWrite)
			{
				streamStats.grfMode |= 2;
			}
			else if (coreStream.CanRead)
			{
				streamStats.grfMode |= 0;
			}
			else
			{
				if (!coreStream.CanWrite)
				{
					throw new IOException();
				}
				streamStats.grfMode |= 1;
			}
		}

		void IStream.Clone(out IStream streamCopy)
		{
			streamCopy = null;
			throw new NotSupportedException();
		}

		void IStream.CopyTo(IStream targetStream, long bufferSize, IntPtr buffer, IntPtr bytesWrittenPtr)
		{
			throw new NotSupportedException();
		}

		void IStream.Commit(int flags)
		{
			throw new NotSupportedException();
		}

		void IStream.LockRegion(long offset, long byteCount, int lockType)
		{
			throw new NotSupportedException();
		}

		void IStream.Revert()
		{
			throw new NotSupportedException();
		}

		void IStream.UnlockRegion(long offset, long byteCount, int lockType)
		{
			throw new NotSupportedException();
		}
	}
}
