using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using P7ZipSharp;

namespace SevenZip
{
    /// <summary>
    /// Joins the volumes of a multi-volume archive into one stream that native code can seek.
    /// T1 and T2 are the interfaces it answers to in QueryInterface.
    /// </summary>
    internal abstract class MultiStreamWrapper<T1, T2> : CUnknown<T1, T2>, IInterfaceCallbackOwner
        where T1 : IUnknown
        where T2 : IUnknown
    {
        /// <summary>
        /// Keeps the callback tables handed to native code alive as long as this object.
        /// </summary>
        private readonly InterfaceCallbackOwner _callbackOwner = new();

        private readonly bool _dispose;

        /// <summary>The volumes, in order.</summary>
        protected readonly List<Stream> Streams = new();

        /// <summary>Volume number to its [start, end) range in the joined stream.</summary>
        protected readonly Dictionary<int, KeyValuePair<long, long>> StreamOffsets = new();

        /// <summary>Length of the joined stream.</summary>
        protected long StreamLength;

        /// <summary>Position in the joined stream.</summary>
        protected long Position;

        /// <summary>The volume that holds Position.</summary>
        protected int CurrentStream;

        /// <param name="dispose">If true, disposing this object disposes the volumes.</param>
        protected MultiStreamWrapper(bool dispose)
        {
            _dispose = dispose;
        }

        public void AddInterfaceCallback(IUnknown_Callback unknownCallback)
        {
            _callbackOwner.AddInterfaceCallback(unknownCallback);
        }

        /// <summary>
        /// The extension of volume number: 2 gives ".002".
        /// </summary>
        protected static string VolumeNumber(int number)
        {
            return "." + number.ToString("000");
        }

        /// <summary>
        /// Moves to a position of the joined stream; newPosition, if not null, receives it.
        /// </summary>
        public HRESULT Seek(long offset, uint seekOrigin, IntPtr newPosition)
        {
            long position;
            switch ((STREAM_SEEK)seekOrigin)
            {
                case STREAM_SEEK.STREAM_SEEK_SET:
                    position = offset;
                    break;
                case STREAM_SEEK.STREAM_SEEK_CUR:
                    position = Position + offset;
                    break;
                case STREAM_SEEK.STREAM_SEEK_END:
                    position = StreamLength + offset;
                    break;
                default:
                    return HRESULT.STG_E_INVALIDFUNCTION;
            }
            if (position < 0)
                return HRESULT.E_INVALIDARG;

            // The volume whose range holds the position; past the end, the last volume.
            var index = Streams.Count - 1;
            for (var i = 0; i < Streams.Count; i++)
            {
                if (position < StreamOffsets[i].Value)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                CurrentStream = index;
                Streams[index].Seek(position - StreamOffsets[index].Key, SeekOrigin.Begin);
            }
            Position = position;
            if (newPosition != IntPtr.Zero)
                Marshal.WriteInt64(newPosition, position);
            return HRESULT.S_OK;
        }

        protected override void CleanUpManagedResources()
        {
            if (_dispose)
            {
                foreach (var stream in Streams)
                    stream.Dispose();
            }
            base.CleanUpManagedResources();
        }
    }
}
