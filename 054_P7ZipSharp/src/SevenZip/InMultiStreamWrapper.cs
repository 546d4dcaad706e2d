using P7ZipSharp;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SevenZip
{
    /// <summary>
    /// Input multi stream wrapper. Provides a methods for reading and seeking.
    /// Used to read a multi volume archive.
    /// </summary>
    internal sealed class InMultiStreamWrapper : MultiStreamWrapper<ISequentialInStream, IInStream>, ISequentialInStream, IInStream
    {
        /// <summary>
        /// Creates a new instance of InMultiStreamWrapper class.
        /// </summary>
        /// <param name="fileName">The name of the first volume file of the archive with an extension.</param>
        /// <param name="dispose">If set to 'true' then the OnDisposing method will be called.</param>
        public InMultiStreamWrapper(string fileName, bool dispose)
            : base(dispose)
        {
            // Drops the last four characters, which must be a ".001"-style volume suffix; a name
            // shorter than four characters throws.
            var archiveNameWithoutExt = fileName.Substring(0, fileName.Length - 4); //deletes .001 extension
            var number = 0;
            // Volumes are opened until the first missing file, so a gap ends the archive there; a
            // missing first volume leaves no streams.
            while (File.Exists(fileName))
            {
                Streams.Add(new PosixFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4096));
                var len = Streams[number].Length;
                // Each volume's [start, end) range in the joined stream. For volumes of 100 and 50
                // bytes: 0 -> (0, 100), 1 -> (100, 150), total 150.
                StreamOffsets.Add(number++, new KeyValuePair<long, long>(StreamLength, StreamLength + len));
                StreamLength += len;
                // number already counts the opened volumes and names are numbered from 1, so the
                // next name uses number + 1.
                fileName = archiveNameWithoutExt + VolumeNumber(number + 1);
            }
        }

        #region ISequentialInStream Members

        /// <summary>
        /// Reads a sequence of bytes, moving on to the next volume when the current one is exhausted.
        /// </summary>
        /// <param name="data">Pointer to the buffer that receives the read bytes.</param>
        /// <param name="size">Number of bytes to read.</param>
        /// <param name="processedSize">Returns the number of actually read bytes.</param>
        /// <returns>Returns result of the operation.</returns>
        public HRESULT Read(nint data, uint size, out uint processedSize)
        {
            var bytesLeft = (int)size;
            var buffer = new byte[bytesLeft];
            var dataOffs = 0;
            // Reads at most size bytes from the current volume; fewer come back when it ends.
            processedSize = (uint)Streams[CurrentStream].Read(buffer, 0, bytesLeft);
            Marshal.Copy(buffer, 0, IntPtr.Add(data, dataOffs), (int)processedSize);
            bytesLeft -= (int)processedSize;
            Position += processedSize;
            // A short read means the volume ran out, so the rest is taken from the following
            // volumes.
            while (processedSize < size)
            { // jump across multi volume boundaries..
                // Later bytes go right after those already copied into data.
                dataOffs = (int)processedSize;
                if (CurrentStream == Streams.Count - 1)
                {
                    // A count below size tells the caller the last volume has ended.
                    return HRESULT.S_OK; //last stream and found EOF already
                }
                CurrentStream++;
                // Reading starts at the first byte of the next volume, wherever it was left.
                Streams[CurrentStream].Seek(0, SeekOrigin.Begin);
                buffer = new byte[bytesLeft];
                var read = Streams[CurrentStream].Read(buffer, 0, bytesLeft);
                Marshal.Copy(buffer, 0, IntPtr.Add(data, dataOffs), read);
                processedSize += (uint)read;
                bytesLeft -= read;
                Position += read;
            }
            return HRESULT.S_OK;
        }

        #endregion ISequentialInStream Members
    }
}
