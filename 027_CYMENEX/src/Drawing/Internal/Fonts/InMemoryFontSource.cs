/*
 * Keeps font data as a byte array, either read in full from a stream or stored as given, and hands
 * it to a font provider's AddFontSource.
 */
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.Drawing.Internal.Fonts {
    class InMemoryFontSource : IFontSource {
        readonly byte[] fontData;
        public InMemoryFontSource(Stream fontStream) {
            if(!fontStream.CanRead) 
                throw new ArgumentException(null, "fontStream");
            // A stream that cannot seek is accepted only while still at position zero; any other
            // stream is rewound to the start below.
            if(!fontStream.CanSeek && fontStream.Position != 0)
                throw new ArgumentException(null, "fontStream");
            fontStream.Seek(0, SeekOrigin.Begin);
            // The buffer takes the whole stream length, so the stored data runs from byte zero to
            // the end whatever position the stream had.
            fontData = new byte[fontStream.Length];
            StreamHelper.FillBuffer(fontStream, fontData, 0, fontData.Length);
        }
        public InMemoryFontSource(byte[] fontData) {
            // The array reference is stored as passed, without copying.
            this.fontData = fontData;
        }
        public void AddToProvider(IFontProvider fontProvider) {
            fontProvider.AddFontSource(fontData);
        }
    }
}
