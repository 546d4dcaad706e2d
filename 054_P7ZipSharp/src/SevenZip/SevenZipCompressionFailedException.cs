using System;

namespace SevenZip
{
    /// <summary>
    /// A compression run cannot be carried out.
    /// </summary>
    public class SevenZipCompressionFailedException : Exception
    {
        public SevenZipCompressionFailedException(string message) : base(message)
        {
        }
    }
}
