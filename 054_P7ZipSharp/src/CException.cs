/*
 * Carries either a message or a numeric code; built from a message, Number stays 0.
 */
namespace P7ZipSharp
{
    public class CException : System.ApplicationException
    {
        public int Number { get; private set; }

        public CException(string msg) : base(msg)
        {
        }

        public CException(int number)
        {
            this.Number = number;
        }
    }
}
