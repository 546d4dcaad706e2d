/*
 * Records a codec's library and index, plus encoder and decoder IDs and whether each is set.
 */
using System;

namespace P7ZipSharp
{
    public class CDllCodecInfo
    {
        public int LibIndex;
        public uint CodecIndex;
        public bool EncoderIsAssigned;
        public bool DecoderIsAssigned;
        public Guid Encoder;
        public Guid Decoder;
    }
}
